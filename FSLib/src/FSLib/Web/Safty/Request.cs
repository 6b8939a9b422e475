/*
 * Provides request checks for ASP.NET pages: it compares the referrer's host with the server name,
 * issues and consumes one-time codes, limits which pages may refer to the current one, and runs
 * simple user-name and password checks. The one-time codes share a single session entry,
 * "ValidateKey", which holds codes separated by pipes. CreateHiddenCode appends codes to it, and
 * ValidateCheck finds a code there and removes it. The short ReferLimit overloads pass defaults to
 * the four-argument overload, which may call PostCheck(true) first. When the error flag is set, a
 * failure goes to GlobalConfig.ShowError instead of returning false at once.
 */
using System;
using System.Web;
namespace FSLib.Web.Safty {
	/// <summary>
	/// 提供对服务器端请求进行安全验证的方法
	/// </summary>
	public class Request {
		/// <summary>
		/// 验证是否存在提交来源伪造(参考、0默认参数)
		/// </summary>
		/// <returns>True安全 | False没有通过验证</returns>
		public static bool PostCheck() {
			// The short overload leaves the error flag off, so a failed check simply returns
			// false.
			return PostCheck( false );
		}
		/// <summary>
		/// 验证是否存在提交来源伪造(参考)
		/// </summary>
		/// <param name="ErrorAndTrem">验证出错时是否输出信息并终止程序</param>
		/// <returns>True安全 | False没有通过验证</returns>
		public static bool PostCheck( bool ErrorAndTrem ) {
			// The referrer and the server name come from the raw server variables; neither value
			// is trimmed.
			string From = HttpContext.Current.Request.ServerVariables["HTTP_REFERER"];
			string SN = HttpContext.Current.Request.ServerVariables["SERVER_NAME"];
			if ( From == null ) {
				if ( ErrorAndTrem )
					FSLib.Web.Config.GlobalConfig.ShowError( 9 );
				else
					return false;
				return false;
			}
			//取来源地址的主机名与服务器名对比
			Uri FromUri;
			// A relative or malformed referrer fails TryCreate. Otherwise only the host part is
			// compared, ignoring case, so a host "Shop" matches a server name "shop".
			if ( !Uri.TryCreate( From, UriKind.Absolute, out FromUri ) || string.Compare( FromUri.Host, SN, true ) != 0 ) {
				if ( ErrorAndTrem )
					FSLib.Web.Config.GlobalConfig.ShowError( 9 );
				else
					return false;
			} else
				return true;
			return true;
		}
		/// <summary>
		/// 验证验证码(参考、0默认参数)
		/// </summary>
		/// <param name="ValidateKey">用于服务器验证的码</param>
		/// <returns>True安全 | False没有通过验证</returns>
		public static bool ValidateCheck( string ValidateKey ) {
			return ValidateCheck( ValidateKey, false );
		}
		/// <summary>
		/// 验证验证码(参考)
		/// </summary>
		/// <param name="ValidateKey">用于服务器验证的码</param>
		/// <param name="ErrorTermimate">验证出错时是否输出信息并终止程序</param>
		/// <returns>True安全 | False没有通过验证</returns>
		public static bool ValidateCheck( string ValidateKey, bool ErrorTermimate ) {
			// The check needs both a stored code list and a non-empty key; if either is missing,
			// it is treated as a failure.
			if ( HttpContext.Current.Session["ValidateKey"] != null && !string.IsNullOrEmpty( ValidateKey ) ) {
				//忽略大小写进行对比
				ValidateKey = "|" + ValidateKey.ToUpper() + "|";
				// Both the stored list and the key are uppercased, so codes match regardless of
				// the case the user typed.
				string ServerVKey = ( HttpContext.Current.Session["ValidateKey"] as string ).ToUpper();
				// Because the key is wrapped in pipes, only a whole code matches: "AB" does not
				// match inside "|XABY|".
				if ( ServerVKey.IndexOf( ValidateKey ) == -1 ) {
					if ( ErrorTermimate )
						FSLib.Web.Config.GlobalConfig.ShowError( 10 );
					else
						return false;
				} else {
					//抹掉已验证过的key
					ServerVKey = ServerVKey.Replace( ValidateKey, "|" );
					// Replacing "|AB|" with "|" turns "|CD|AB|EF|" into "|CD|EF|", so each code
					// can be used only once.
					HttpContext.Current.Session["ValidateKey"] = ServerVKey;
					return true;
				}
			} else if ( ErrorTermimate )
				FSLib.Web.Config.GlobalConfig.ShowError( 10 );
			else
				return false;
			return true;
		}
		/// <summary>
		/// 防盗链
		/// </summary>
		/// <param name="ReferEnable">允许访问的前辙地址，多个页面用“|”分割，例如“Login.aspx|SendMail.aspx”。使用时大小写相关，只匹配页面地址，不包含域名</param>
		/// <returns>允许 | 禁止</returns>
		public static bool ReferLimit( string ReferEnable ) {
			// The defaults are: error flag on, referrer host checked, query stripped, and both
			// sides lowercased.
			return ReferLimit( ReferEnable, true, ReferLimitCheckOption.CheckReferWithLocalHostSplitParam, ReferLimitChrCase.Lower );
		}


		/// <summary>
		/// 防盗链
		/// </summary>
		/// <param name="ReferEnable">允许访问的前辙地址，多个页面用“|”分割，例如“Login.aspx|SendMail.aspx”。使用时大小写相关，只匹配页面地址，不包含域名。</param>
		/// <param name="ErrTer">验证失败时是否输出信息并终止程序</param>
		/// <returns>允许 | 禁止</returns>
		public static bool ReferLimit( string ReferEnable, bool ErrTer ) {
			return ReferLimit( ReferEnable, ErrTer, ReferLimitCheckOption.CheckReferWithLocalHostSplitParam, ReferLimitChrCase.Lower );
		}

		/// <summary>
		/// 防盗链
		/// </summary>
		/// <param name="ReferEnable">允许访问的前辙地址，多个页面用“|”分割，例如“Login.aspx|SendMail.aspx”。使用时大小写相关，只匹配页面地址，不包含域名。</param>
		/// <param name="ErrTer">验证失败时是否输出信息并终止程序</param>
		/// <param name="CheckOption">页面判断方式</param>
		/// <returns>允许 | 禁止</returns>
		public static bool ReferLimit( string ReferEnable, bool ErrTer, ReferLimitCheckOption CheckOption ) {
			return ReferLimit( ReferEnable, ErrTer, CheckOption, ReferLimitChrCase.Lower );
		}

		/// <summary>
		/// 防盗链
		/// </summary>
		/// <param name="ReferEnable">允许访问的前辙地址，多个页面用“|”分割，例如“Login.aspx|SendMail.aspx”。使用时大小写相关，只匹配页面地址，不包含域名。</param>
		/// <param name="ErrTer">验证失败时是否输出信息并终止程序</param>
		/// <param name="CheckOption">页面判断方式</param>
		/// <param name="CheckCase">大小写处理方式</param>
		/// <returns>允许 | 禁止</returns>
		public static bool ReferLimit( string ReferEnable, bool ErrTer, ReferLimitCheckOption CheckOption, ReferLimitChrCase CheckCase ) {
			string ReferPage = "";

			// A missing referrer, or one whose absolute URI has no slash, counts as a failure.
			if ( HttpContext.Current.Request.UrlReferrer == null || HttpContext.Current.Request.UrlReferrer.AbsoluteUri.IndexOf( "/" ) == -1 )
				if ( ErrTer )
					Config.GlobalConfig.ShowError( 36, false );
				else
					return false;
			ReferPage = HttpContext.Current.Request.UrlReferrer.AbsoluteUri;
			//检测提交页面是否合法
			if ( CheckOption == ReferLimitCheckOption.CheckReferWithLocalHost || CheckOption == ReferLimitCheckOption.CheckReferWithLocalHostSplitParam )
				PostCheck( true );
			//处理大小写
			if ( CheckCase == ReferLimitChrCase.Lower ) {
				// The same case change is applied to the allowed list and to the referrer, so the
				// comparison follows CheckCase. NoChange compares both exactly as given.
				ReferEnable = ReferEnable.ToLower();
				ReferPage = ReferPage.ToLower();
			} else if ( CheckCase == ReferLimitChrCase.Upper ) {
				ReferEnable = ReferEnable.ToUpper();
				ReferPage = ReferPage.ToUpper();
			}
			//截取页面名
			if ( ReferPage.IndexOf( "?" ) > 0 ) {
				// The query is cut off only for the two SplitParam options; the other options keep
				// it as part of the page name.
				if ( CheckOption == ReferLimitCheckOption.CheckReferJustPageSplitParam || CheckOption == ReferLimitCheckOption.CheckReferWithLocalHostSplitParam ) {
					ReferPage = ReferPage.Substring( 0, ReferPage.IndexOf( "?" ) );
				}
			}
			// Only the text after the last slash is kept. For example, ".../a/Login.aspx?x=1"
			// becomes "login.aspx" with SplitParam, and "login.aspx?x=1" without it.
			ReferPage = ReferPage.Substring( ReferPage.LastIndexOf( "/" ) + 1 );

			// Pipes are added around both the list and the page, so only whole entries match:
			// "|login.aspx|sendmail.aspx|" contains "|login.aspx|".
			if ( ( "|" + ReferEnable + "|" ).IndexOf( "|" + ReferPage + "|" ) != -1 ) {
				return true;
			} else {
				if ( ErrTer )
					Config.GlobalConfig.ShowError( 36, false );
				return false;
			}
		}

		/// <summary>
		/// 创建一个用于服务器验证的验证码
		/// </summary>
		/// <returns></returns>
		public static string CreateHiddenCode() {
			return CreateHiddenCode( 4 );
		}
		/// <summary>
		/// 创建一个用于服务器验证的验证码
		/// </summary>
		/// <param name="CodeLength">验证码长度</param>
		/// <returns></returns>
		public static string CreateHiddenCode( int CodeLength ) {
			// The new code comes from GetRandomString, which is given CodeLength and the content
			// and case options shown. The code is stored in the session and also returned to the
			// caller.
			string Key = Value.String.Other.GetRandomString( CodeLength, Value.String.Other.ContentType.CharactersOnly, Value.String.Other.OutType.UpperCase );
			string VKey;
			if ( HttpContext.Current.Session["ValidateKey"] == null ) {
				VKey = "|" + Key + "|";
				// The first code creates the list as "|KEY|", so every code sits between two
				// pipes, as ValidateCheck expects.
				HttpContext.Current.Session.Add( "ValidateKey", VKey );
			} else {
				VKey = Convert.ToString( HttpContext.Current.Session["ValidateKey"] );
				// The existing list is passed through Check.GetValue with (CodeLength + 1) * 10
				// before the new code is added; for the default length of 4, that value is 50.
				VKey = Value.String.Check.GetValue( VKey, ( CodeLength + 1 ) * 10 );
				// The trailing pipe is restored, so the code appended next is still delimited on
				// both sides.
				if ( !VKey.EndsWith( "|" ) )
					VKey += "|";
				VKey += Key + "|";
				HttpContext.Current.Session["ValidateKey"] = VKey;
			}
			return Key;
		}
		/// <summary>
		/// 检查用户名是否合法
		/// </summary>
		/// <param name="name">用户名</param>
		/// <returns>检测后返回一个值，安全或不安全</returns>
		public static bool IsSaftyUserName( string name ) {
			// A user name must be 1 to 16 characters long; null fails.
			if ( name == null || name.Length > 16 || name.Length < 1 )
				return false;
			//用户名中不能输入的字符
			char[] ErrorChar = new char[] {
				'$', '%', '#', '*', '@', '&', '=', '<', '>', '\'', ',', '.', 
				 '?', '/', '\\', '!', '~', ':', ';', '^', '(', ')', '_', '+', '-', '|', '[', ']'
			};
			// A name is rejected if it contains any listed character; every other character
			// passes.
			for ( int ErrorLoop = 0; ErrorLoop <= ErrorChar.Length - 1; ErrorLoop++ )
				if ( name.IndexOf( ErrorChar[ErrorLoop] ) != -1 )
					return false;
			return true;
		}
		/// <summary>
		/// 检查用户密码是否合法
		/// </summary>
		/// <param name="pass">用户输入的密码</param>
		/// <returns>检测后返回一个值，安全或不安全</returns>
		public static bool IsSaftyPassword( string pass ) {
			// Only the length is checked: any password of six or more characters passes.
			if ( pass.Length < 6 )
				return false;
			return true;
		}


		/// <summary>
		/// 防盗链验证选项
		/// </summary>
		public enum ReferLimitCheckOption {
			/// <summary>
			/// 将域名和页面名一起返回比较
			/// </summary>
			CheckReferWithLocalHost = 0,
			/// <summary>
			/// 将域名和页面名一起返回比较，并忽略后面的参数部分
			/// </summary>
			CheckReferWithLocalHostSplitParam = 2,
			/// <summary>
			/// 只返回页面名称比较
			/// </summary>
			CheckReferJustPage = 1,
			/// <summary>
			/// 只返回页面名称比较，并忽略后面的参数部分
			/// </summary>
			CheckReferJustPageSplitParam = 3,
		}
		/// <summary>
		/// 防盗链页面大小写选项
		/// </summary>
		public enum ReferLimitChrCase {
			/// <summary>
			/// 大写
			/// </summary>
			Upper = 0,
			/// <summary>
			/// 小写
			/// </summary>
			Lower = 1,
			/// <summary>
			/// 不做处理
			/// </summary>
			NoChange = 2
		}
	}
}
