namespace FSLib.Value
{
    /// <summary>
    /// 数字处理
    /// </summary>
    public class Number
    {
        /// <summary>
        /// 返回文本中的数字，不是数字时返回0
        /// </summary>
        public static int IsNum(string Str)
        {
            int n;
            return int.TryParse(Str, out n) ? n : 0;
        }
    }
}
