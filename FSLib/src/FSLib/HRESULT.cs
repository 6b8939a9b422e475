namespace FSLib
{
    /// <summary>
    /// 定义 HRESULT 的编码。
    /// .NET不支持缺省参数，为了适应WinAPI的定义，这里扩展 HRESULT 定义。
    /// HRESULT 是一个32位 (两个字)的单一发送值，关于这方面的信息，可参阅 WinERROR.H 文件。
    /// 本常数枚举没有包含所有的编码，例如fsError.E_CANCELLED 就没包含在这里。
    /// </summary>
    /// <remarks>HRESULT 运用了MS Win32 系统的通用规则，
    /// HRESULT的意义随着函数的不同而不同，
    /// 对于那些开发这样的COM 对象的程序员，
    /// 他们的客户程序通常希望知道在错误状态下到底发生了什么。
    /// 因此，在新建COM 接口时，HRESULT 随COM 对象在它们之间传递。</remarks>
    public static class HRESULT
    {
        /// <summary> 成功 </summary>
        public const int S_OK   = 0x00000000;
        /// <summary> 成功，没有返回值 </summary>
        public const int S_FALSE = 0x00000000 | 0x00000001;
    }
}
