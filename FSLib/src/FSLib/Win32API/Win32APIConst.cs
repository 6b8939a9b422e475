namespace FSLib.Win32API
{
	/// <summary>
	/// 用于指示要加载的共用控件的 CommonControlInit 结构成员。
	/// </summary>
	public enum CommonControlInitFlags
	{
		/// <summary> 加载列表视图},}头控制}和标记控制 </summary>
		ICC_LISTVIEW_CLASSES = 0x00000001,
		/// <summary> 加载树视图控制 </summary>
		ICC_TREEVIEW_CLASSES = 0x00000002,
		/// <summary> 加载工具条}状态栏},}跟踪条。和转换按钮控件 </summary>
		ICC_BAR_CLASSES      = 0x00000004,
		/// <summary> 加载页签控制 </summary>
		ICC_TAB_CLASSES      = 0x00000008,
		/// <summary> 加载上下控制 </summary>
		ICC_UPDOWN_CLASS     = 0x00000010,
		/// <summary> 加载进度条控制 </summary>
		ICC_PROGRESS_CLASS   = 0x00000020,
		/// <summary> 加载热键控制 </summary>
		ICC_HOTKEY_CLASS     = 0x00000040,
		/// <summary> 加载动画控制 </summary>
		ICC_ANIMATE_CLASS    = 0x00000080,
		/// <summary> 加载随 Win95/NT4.0 又 IE 提供的所有公共控件 </summary>
		ICC_WIN95_CLASSES    = 0x000000FF,
		/// <summary> 加载日期和时间选择控件 </summary>
		ICC_DATE_CLASSES     = 0x00000100,
		/// <summary> 加载 ComboBox EX 控件 </summary>
		ICC_USEREX_CLASSES   = 0x00000200,
		/// <summary> 加载冷却包装器控制 </summary>
		ICC_COOL_CLASSES     = 0x00000400,
		/// <summary> 加载英特网类控件 </summary>
		ICC_INTERNET_CLASSES = 0x00000800,
		/// <summary> 加载页卷座控件 </summary>
		ICC_PAGESCROLLER_CLASS = 0x00001000,
		/// <summary> 加载本地 FONT 控制 </summary>
		ICC_NATIVEFNTCTL_CLASS = 0x00002000,
	}

	/// <summary>
	/// The low two bits hold one position value, not independent flags. CCS_BOTTOM (3) equals
	/// CCS_TOP | CCS_NOMOVEY, so (style &amp; CCS_TOP) != 0 is also true for bottom; compare (style
	/// &amp; 3) instead. Adding CCS_VERT (0x80) turns the same codes into the vertical ones: LEFT =
	/// 0x81, NOMOVEX = 0x82, RIGHT = 0x83. The other members are single bits that can be ORed onto
	/// any of these, e.g. CCS_RIGHT | CCS_NODIVIDER = 0xC3.
	/// </summary>
	public enum CommonControlStyles
	{
		/// <summary>
		/// 同时将空间定位在父窗,南,北,东或西边缘
		/// </summary>
		CCS_TOP = 0x00000001,
		/// <summary>
		/// 将控件定位在父窗口的西边缘。[同时具有CCS_NOMOCEYV风格,垂直尺寸会被调整以便与父窗口的高度相匹配]
		/// </summary>
		CCS_NOMOVEY      = 0x00000002,
		/// <summary>
		/// 将控件定位与在父窗口的底部边缘。[与TOP风格相同,除了将空间定位在底部]
		/// </summary>
		CCS_BOTTOM       = 0x00000003,
		/// <summary>
		/// 设定控件的初始尺寸便其适合父窗口。[该风格必须与left或right以及top或bottom风格结合使用。它可以确保控件的尺寸是合适的,不管父窗口的尺寸是否有修改。当该风格发出一个伴侣时,自动定位部件将忽略宽度和高度而改变尺寸]
		/// </summary>
		CCS_NORESIZE     = 0x00000004,
		/// <summary>
		/// 将在顶部定位控件,不玩普通定位。与CCS_TOP结合使用的是一种特别的风格。如果没有该项设置,CCS_TOP风格将在父窗口的顶部放置控件,然后根据需要重新确定控件大小
		/// </summary>
		CCS_NOPARENTALIGN= 0x00000008,
		/// <summary>
		/// 如果设定,该风格允许用户拖拉工作条在其它位置停放})平铺方式等等.通常,该标志是在类中图象列表不为空时设定的。
		/// </summary>
		CCS_ADJUSTABLE   = 0x00000020,

		/// <summary>
		/// 不在控件的顶部绘制分隔线</summary>
		CCS_NODIVIDER    = 0x00000040,
		/// <summary>
		/// 描述子窗口垂直改变定位方式
		/// </summary>
		CCS_VERT         = 0x00000080,
		/// <summary>附加选项CCS_VERT风格产生一个垂直方式工作条。垂直方式工作条是一种与普通工作条一样的特殊窗口类型,但是它象一个分开的、沿垂直方向移动的工具条一样排列。如果垂直方式化工条位于父窗口的左右边缘,每个位置上只有一个按钮</summary>
		CCS_LEFT         = CCS_VERT | CCS_TOP,
		/// <summary>
		/// 附加以个选项
		/// </summary>
		CCS_RIGHT        = CCS_VERT | CCS_BOTTOM,
		/// <summary>
		/// 附加两个选项
		/// </summary>
		CCS_NOMOVEX      = CCS_VERT | CCS_NOMOVEY,
	}

	/// <summary>
	/// 窗口激活状态
	/// </summary>
	public enum ActivateState
	{
		/// <summary>
		/// 窗口由于激活而失活
		/// </summary>
		WA_INACTIVE	= 0,
		/// <summary>
		/// 窗口由于非激活而激活
		/// </summary>
		WA_ACTIVE	= 1,
		/// <summary>
		/// 窗口由于被鼠标单击而激活
		/// </summary>
		WA_CLICKACTIVE	= 2,
	}

	/// <summary>
	/// 透明混合标志
	/// </summary>
	public enum AlphaFlags : byte
	{
		/// <summary> 源图像覆盖目标图像 </summary>
		AC_SRC_OVER		= 0,
		/// <summary> 源图像带有 Alpha 通道 </summary>
		AC_SRC_ALPHA	= 1,
	}

	/// <summary>
	/// 窗口激活鼠标事件响应方式
	/// </summary>
	public enum MouseActivateFlags
	{
		/// <summary> 鼠标点击激活窗口，且Windows继续处理此消息 </summary>
		MA_ACTIVATE		= 1,
		/// <summary> 鼠标点击激活窗口，且Windows停止处理此消息 </summary>
		MA_ACTIVATEANDEAT	= 2,
		/// <summary> 鼠标点击非激活窗口，不激活窗口且Windows继续处理此消息 </summary>
		MA_NOACTIVATE		= 3,
		/// <summary> 鼠标点击非激活窗口，不激活窗口且Windows停止处理此消息 </summary>
		MA_NOACTIVATEANDEAT	= 4
	}

	/// <summary>
	/// BkMode
	/// </summary>
	public enum BackgroundMode
	{
		/// <summary>
		/// 透明
		/// </summary>
		TRANSPARENT	= 1,
		/// <summary>
		/// 实色
		/// </summary>
		OPAQUE		= 2
	}

	/// <summary>
	/// 系统光标类型
	/// </summary>
	public enum CursorType : uint
	{
		/// <summary> 标准箭头 </summary>
		IDC_ARROW		= 32512,
		/// <summary> 文本输入 </summary>
		IDC_IBEAM		= 32513,
		/// <summary> 等待 </summary>
		IDC_WAIT		= 32514,
		/// <summary> 十字 </summary>
		IDC_CROSS		= 32515,
		/// <summary> 向上箭头 </summary>
		IDC_UPARROW		= 32516,
		/// <summary> 尺寸 </summary>
		IDC_SIZE		= 32640,
		/// <summary> 图标 </summary>
		IDC_ICON		= 32641,
		/// <summary> 西北-东南方向调整 </summary>
		IDC_SIZENWSE	= 32642,
		/// <summary> 东北-西南方向调整 </summary>
		IDC_SIZENESW	= 32643,
		/// <summary> 水平调整 </summary>
		IDC_SIZEWE		= 32644,
		/// <summary> 垂直调整 </summary>
		IDC_SIZENS		= 32645,
		/// <summary> 四向移动 </summary>
		IDC_SIZEALL		= 32646,
		/// <summary> 禁止 </summary>
		IDC_NO			= 32648,
		/// <summary> 手形 </summary>
		IDC_HAND		= 32649,
		/// <summary> 后台运行 </summary>
		IDC_APPSTARTING	= 32650,
		/// <summary> 帮助 </summary>
		IDC_HELP		= 32651,
	}

	/// <summary>
	/// HooK Filter
	/// </summary>
	public enum MouseHookFilters
	{
		/// <summary>
		/// MessageBox
		/// </summary>
		MSGF_DIALOGBOX		= 0,
		/// <summary>
		/// Message Box
		/// </summary>
		MSGF_MESSAGEBOX		= 1,
		/// <summary>
		/// Menu
		/// </summary>
		MSGF_MENU			= 2,
		/// <summary>
		/// Scroll Bar
		/// </summary>
		MSGF_SCROLLBAR		= 5,
		/// <summary>
		/// 交换键
		/// <example>
		/// 由于许多应用程序使用Tab键将焦点在窗口间交换。当用户使用Tab键交换输入窗口(如EDIT)和一个对话框时,无论何时,当焦点交换至对话框时,Windows都发送这个消息。\r\n如果宏程序是一个Windows的对话框程序,可以使用这个消息确定对话框是应该使用箭头键、\\nTab键、Shift+Tab键还是其他一些键。
		/// </example>
		/// </summary>
		MSGF_NEXTWINDOW		= 6,
	}

	/// <summary>
	/// 菜单字符功能返回值
	/// </summary>
	public enum MenuCharReturnValues
	{
		/// <summary>
		/// 忽略
		/// </summary>
		MNC_IGNORE	= 0,
		/// <summary>
		/// 关闭菜单
		/// </summary>
		MNC_CLOSE	= 1,
		/// <summary>
		/// 执行命令
		/// </summary>
		MNC_EXECUTE	= 2,
		/// <summary>
		/// 选择
		/// </summary>
		MNC_SELECT	= 3
	}

	/// <summary>
	/// ListView消息常量
	/// </summary>
	public enum ListViewMessages
	{
		/// <summary>
		/// LISTVIEW 消息起始值
		/// </summary>
		LVM_FIRST = 0x1000,
		/// <summary>
		/// 获取项目文本
		/// </summary>
		LVM_GETITEMTEXTW = (ListViewMessages.LVM_FIRST + 115),
		/// <summary>
		/// 获取项目状态
		/// </summary>
		LVM_GETITEMSTATE = (ListViewMessages.LVM_FIRST + 44),
		/// <summary>
		/// 获取子项目位置
		/// </summary>
		LVM_GETSUBITEMRECT = (ListViewMessages.LVM_FIRST + 56),
	}

	/// <summary>
	/// ListView通知消息常量
	/// </summary>
	public enum ListViewNotifications
	{
		/// <summary> 起始 </summary>
		LVN_FIRST = -100,
		/// <summary> 获取绘制信息 </summary>
		LVN_GETDISPINFOW = (ListViewNotifications.LVN_FIRST - 77),
		/// <summary> 设置绘制信息 </summary>
		LVN_SETDISPINFOA = (ListViewNotifications.LVN_FIRST - 51),
	}

	/// <summary>
	/// ListView项目掩码
	/// </summary>
	public enum ListViewItemFlags
	{
		/// <summary> 文本 </summary>
		LVIF_TEXT = 0x0001,
		/// <summary> 图像 </summary>
		LVIF_IMAGE = 0x0002,
		/// <summary> 大小 </summary>
		LVIF_PARAM = 0x0004,
		/// <summary> 状态 </summary>
		LVIF_STATE = 0x0008,
		/// <summary> 缩进 </summary>
		LVIF_INDENT = 0x0010,
		/// <summary> 标准化 </summary>
		LVIF_NORECOMPUTE = 0x0800,
	}

	/// <summary>
	/// ComboBox 消息常量
	/// </summary>
	public enum ComboBoxMessages
	{
		/// <summary>
		/// 获取 ComboBox 下拉列表当前状态
		/// </summary>
		CB_GETDROPPEDSTATE = 0x0157,
	}

	/// <summary>
	/// header 消息常量
	/// </summary>
	public enum HeaderControlMessages
	{
		/// <summary> 给出的坐标信息 </summary>
		HDM_HITTEST = (HeaderControlMessages.HDM_FIRST + 6),
		/// <summary> 起始值 </summary>
		HDM_FIRST = 0x1200,
		/// <summary> 获取项目矩形 </summary>
		HDM_GETITEMRECT = (HeaderControlMessages.HDM_FIRST + 7),
		/// <summary> 设置映象 </summary>
		HDM_SETIMAGELIST = (HeaderControlMessages.HDM_FIRST + 8),
		/// <summary> 获取项目 </summary>
		HDM_GETITEMW = (HeaderControlMessages.HDM_FIRST + 11),
		/// <summary> 项目在头中的为知 </summary>
		HDM_ORDERTOINDEX = (HeaderControlMessages.HDM_FIRST + 15),
	}

	/// <summary>
	/// header 通知消息常量
	/// </summary>
	public enum HeaderControlNotifications
	{
		/// <summary>
		/// 起始值
		/// </summary>
		HDN_FIRST = -300,
		/// <summary> 单击(按下再抬起)时 </summary>
		HDN_ITEMCLICKW = (HeaderControlNotifications.HDN_FIRST - 22),
		/// <summary> 开始拖动分隔线 </summary>
		HDN_BEGINTRACKW = (HeaderControlNotifications.HDN_FIRST - 26),
		/// <summary> 结束拖动分隔线 </summary>
		HDN_ENDTRACKW = (HeaderControlNotifications.HDN_FIRST - 27),
	}

	/// <summary>
	/// header 控件条目掩码
	/// </summary>
	public enum HeaderItemFlags
	{
		/// <summary> HDN_GETDISPINFO使用 </summary>
		HDI_WIDTH = 0x0001,
		/// <summary> HDN_GETDISPINFO使用 </summary>
		HDI_HEIGHT = HDI_WIDTH,
		/// <summary> lParam 指向子结构 </summary>
		HDI_TEXT = 0x0002,
		/// <summary> fmt包含附加数据 </summary>
		HDI_FORMAT = 0x0004,
		/// <summary> LPARAM 使用 </summary>
		HDI_LPARAM = 0x0008,
		/// <summary> 返回HHT_ONDIVOPEN如果到表头的右边 </summary>
		HDI_BITMAP = 0x0010,
		/// <summary> 图像列表进口使用 </summary>
		HDI_IMAGE = 0x0020,
		/// <summary> 不不定义HDN_DISPINFO通知代码 </summary>
		HDI_DI_SETITEM = 0x0040,
		/// <summary> 使用存储订购 </summary>
		HDI_ORDER = 0x0080,
	}

	/// <summary>
	/// header 控件点击鼠标位置
	/// </summary>
	public enum HeaderControlHitTestFlags : uint
	{
		/// <summary> 在头控件以外 </summary>
		HHT_NOWHERE = 0x0001,
		/// <summary> 在头控件上 </summary>
		HHT_ONHEADER = 0x0002,
		/// <summary> 在标头之内进行拆分 </summary>
		HHT_ONDIVIDER = 0x0004,
		/// <summary> 在标头结构中打开分隔线选项,意思是双击可以调整大小排序 </summary>
		HHT_ONDIVOPEN = 0x0008,
		/// <summary> 在标题控件的区域之上 </summary>
		HHT_ABOVE = 0x0100,
		/// <summary> 在标题控件的区域之下 </summary>
		HHT_BELOW = 0x0200,
		/// <summary> 在该控件的边界右侧</summary>
		HHT_TORIGHT = 0x0400,
		/// <summary> 控件的左端的边界 </summary>
		HHT_TOLEFT = 0x0800,
	}
}
