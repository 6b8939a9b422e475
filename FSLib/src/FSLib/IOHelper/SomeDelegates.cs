using System;

namespace FSLib.IOHelper
{
    /// <summary> 扫描遍历文件夹委托 </summary>
    public delegate void ScanDirectoryDelegate(Object sender, ScanEventArgs e);

    /// <summary> 扫描遍历文件委托 </summary>
    public delegate void ScanFileDelegate(Object sender, ScanEventArgs e);

    /// <summary> 扫描遍历失败委托 </summary>
    public delegate void ScanFailureDelegate(Object sender, ScanFailureEventArgs e);
}
