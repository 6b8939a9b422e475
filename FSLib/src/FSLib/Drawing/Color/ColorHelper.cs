namespace FSLib.Drawing.Color
{
    /// <summary>
    /// 颜色处理
    /// </summary>
    public class ColorHelper
    {
        /// <summary>
        /// 将颜色转换为十六进制文本 (RRGGBB)
        /// </summary>
        /// <param name="WithSharp">是否以"#"开头</param>
        public static string TransFormColor2String(System.Drawing.Color c, bool WithSharp)
        {
            return (WithSharp ? "#" : "") + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }
    }
}
