using System;
using System.Windows.Forms;

namespace FSLib.Win32API
{
	/// <summary>
	/// 鼠标钩子传递的鼠标事件信息结构。
	/// </summary>
	public struct MOUSEHOOKSTRUCT
	{
		/// <summary> 鼠标位置的屏幕坐标 </summary>
		public POINT	pt;
		/// <summary> 接收光标的窗口句柄 </summary>
		public IntPtr	hwnd;
		/// <summary> 指定点击测试的代码。 </summary>
		public int		wHitTestCode;
		/// <summary> 通知任何关于消息的附加信息 </summary>
		public IntPtr	dwExtraInfo;
	}

	/// <summary>
	/// 位图信息结构
	/// </summary>
	public struct BITMAP
	{
		/// <summary> 位图类型 </summary>
		public int		bmType;
		/// <summary> 宽度 </summary>
		public int		bmWidth;
		/// <summary> 高度 </summary>
		public int		bmHeight;
		/// <summary> 每行扫描线的字节数 </summary>
		public int		bmWidthBytes;
		/// <summary> 颜色平面数 </summary>
		public short	bmPlanes;
		/// <summary> 每个像素的位数 </summary>
		public short	bmBitsPixel;
		/// <summary> 位图数据指针 </summary>
		public IntPtr	bmBits;
	}

	/// <summary>
	/// DLL 版本信息结构
	/// </summary>
	public struct DLLVERSIONINFO
	{
		/// <summary> 结构大小 </summary>
		public int		cbSize;
		/// <summary> 主版本号 </summary>
		public int		dwMajorVersion;
		/// <summary> 次版本号 </summary>
		public int		dwMinorVersion;
		/// <summary> 生成号 </summary>
		public int		dwBuildNumber;
		/// <summary> 平台标识 </summary>
		public int		dwPlatformID;
	}

	/// <summary>
	/// rebar 控件中的channon 事件结构
	/// </summary>
	public struct NMREBARCHEVRON
	{
		/// <summary>
		/// Members are read from native memory in declaration order. Reordering or resizing one
		/// field shifts every field after it.
		/// </summary>
		public NMHDR    hdr;
		public int      uBand;
		public int      wID;
		public int      lParam;
		public RECT     rc;
		public int      lParamNM;
	}
    
	/// <summary>
	/// header 控件点击测试结构
	/// </summary>
	public struct HD_HITTESTINFO 
	{
		/// <summary> 测试点，发送前设置 </summary>
		public POINT			pt;

		/// <summary> 测试结果 </summary>
		public uint				flags;

		/// <summary> 测试操作的项目索引 </summary>
		public int				iItem;
	}

	/// <summary>
	/// 消息传送的结构
	/// </summary> 
	public struct NMHDR
	{
		/// <summary> 窗口句柄 </summary>
		public IntPtr hwndFrom;
		/// <summary> 控件标识 </summary>
		public int idFrom;
		/// <summary> 通知控件码 </summary>
		public int code;
	}

	/// <summary>
	/// List View 自定义绘制结构
	/// </summary>
	/// <seealso cref="http://msdn.microsoft.com/library/default.asp?url=/library/en-us/shellcc/platform/commctls/listview/usinglistview/usinglistviewandcustomdrawcontrols.asp"/>
	public struct NMLVCUSTOMDRAW
	{
		/// <summary>
		/// nmcd must stay first. The same notification pointer is then readable as NMHDR,
		/// NMCUSTOMDRAW or this struct, because each one starts with the one before it.
		/// </summary>
		public NMCUSTOMDRAW nmcd;
		/// <summary>
		/// Colors are COLORREF values laid out as 0x00BBGGRR, so pure red is 0x000000FF.
		/// </summary>
		public uint clrText;
		public uint clrTextBk;
		/// <summary>
		/// Zero-based subitem index, where 0 is the item itself.
		/// </summary>
		public int iSubItem;
	}

	/// <summary>
	/// 用于响应工具栏中检索显示信息的通知代码(TBN_GETDISPINFO, TBN_GETDISPINFOW)。
	/// </summary>
	public struct NMTOOLBAR
	{
		/// <summary>
		/// 一个 NMHDR 结构，包含关于该通知消息的信息。此成员的 code 成员将是 TBN_GETDISPINFO 或 TBN_GETDISPINFOW。有关该结构成员的更多信息，请参阅 NMHDR。
		/// </summary>
		public NMHDR hdr;
		/// <summary>
		/// 从零开始的工具栏按钮项目的索引。
		/// </summary>
		public int iItem;
		/// <summary>
		/// 一个 TBBUTTON 结构，用在接收从工具栏中得到按钮信息。有关该结构成员的更多信息，请参阅 TBBUTTON。
		/// </summary>
		public TBBUTTON tbButton;
		/// <summary>
		/// 标识缓冲区大小（由 pszText 引用的缓冲区）。
		/// </summary>
		public int cchText;
		/// <summary>
		/// 标识一个得到工具栏按钮项目的字符串的缓冲区指针。指向的字符串可以是按钮在工具栏上出现的名称。该字符串不能超过 256 个字符长。字符串限制为 255 个字符，否则将被截短。
		/// </summary>
		public IntPtr pszText;
		/// <summary>
		/// 包括工具栏中按钮的 RECT。
		/// </summary>
		public RECT rcButton;
	}

	/// <summary>
	/// 树型视图自定义绘制结构
	/// </summary>
	public struct NMTVCUSTOMDRAW 
	{
		/// <summary>
		/// Must stay first for the same reason as in NMLVCUSTOMDRAW: the pointer is also read as
		/// NMCUSTOMDRAW.
		/// </summary>
		public NMCUSTOMDRAW nmcd;
		public uint clrText;
		public uint clrTextBk;
		/// <summary>
		/// Nesting depth of the item being drawn, with 0 for root items.
		/// </summary>
		public int iLevel;
	}

	/// <summary>
	/// Windows 消息传送
	/// </summary> 
	public struct NMCUSTOMDRAW 
	{
		/// <summary>
		/// 包含自定义绘制信息
		/// </summary>
		public NMHDR hdr;
		/// <summary>
		/// 在 Microsoft Windows 公用控件 5.0 版或更高版本中，该成员为控件的指定的绘图阶段。该成员可能为 CDDS_PREPAINT 或 CDDS_POSTPAINT。对于标准实现,该成员可能包含解释过的构成 CDDS_PREPAINT 的值。该值也可能作为位摸式组成其他值。
		/// </summary>
		public int dwDrawStage;
		/// <summary>
		/// 保存设备场景，以备自定义绘制操作。
		/// </summary>
		public IntPtr hdc;
		/// <summary>
		/// 保存定义客户矩形区域的RECT 结构。如果在预画阶段返回CDRF_NOTIFYITEMDRAW或CDRF_NOTIFYPOSTPAINT 绘制标志，则预画阶段必须填输充该结构。如果返回CDRF_NOTIFYSUBITEMDRAW，每个子项目在已选中预画阶段要求结构; 否则，在亚项目的每处理一次预或后阶段都要填充。填充不是在返回CDRF_NOTIFYSUBITEMDRAW的时候作的; 但是，这一标志要求在进行 CDDS_ITEMPREPAINT 预画阶段是再填充。子项也可以返回CDRF_NEWFONT,接着选入hdc重新混合.dwItemSpec和uItemState.
		/// </summary>
		public RECT rc;
		/// <summary>
		/// 在预画阶段包含一个项目的标识符。 </summary>
		public int dwItemSpec;
		/// <summary> 项目状态。 </summary>
		public int uItemState;
		/// <summary> 父控件设置的自定义数据 </summary> 
		public int lItemlParam;
	}

	/// <summary> 点的坐标 </summary>
	public struct POINT
	{
		public int x;
		public int y;
	}

	/// <summary> 矩形的左上角与右下角坐标 </summary>
	public struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	/// <summary> 工具栏按钮信息 </summary>
	public struct TBBUTTON
	{
		public int iBitmap;
		public int idCommand;
		public byte fsState;
		public byte fsStyle;
		public byte bReserved1;
		public byte bReserved2;
		public IntPtr dwData;
		public IntPtr iString;
	}
}
