using System.Web;

namespace FSLib.NET.Http
{
	/// <summary> HTTP方式 </summary>
	public enum HttpVerb
	{
		/// <summary> GET方式获取文件内容 </summary>
		GET = 0,

		/// <summary> POST方式获取文件内容 </summary>
		POST = 1,

		/// <summary> 获取HEAD内容 </summary>
		HEAD = 2,
	}

	/// <summary> 文件已存在的自动处理方式 </summary>
	public enum FileExistsAction
	{
		/// <summary> 替换旧文件 </summary>
		Overwrite = 0,

		/// <summary> 在旧文件后面附加新内容</summary>
		Append = 1,

		/// <summary> 取消 </summary>
		Cancel = 2,
	}
}
