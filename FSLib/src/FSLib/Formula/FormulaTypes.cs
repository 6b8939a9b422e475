namespace FSLib.Formula
{
    /// <summary> 公式运算符枚举。 </summary>
    public enum EnmOperators
    {
        // Don't change!!!

        /// <summary> 无效运算符 </summary>
        Nop = 0,

        /// <summary> 加法 </summary>
        Plus = 1,

        /// <summary> 减法 </summary>
        Minus = 2,

        /// <summary> 乘法 </summary>
        Mul = 3,

        /// <summary> 除法 </summary>
        Div = 4,

        /// <summary>正负号</summary>
        UnMinus = 5,

        /// <summary>正负号</summary>
        UnPlus = 6,

        /// <summary>等于</summary>
        Eq = 7,

        /// <summary>大于</summary>
        Gr = 8,

        /// <summary>小于</summary>
        Ls = 9,

        /// <summary>大于等于</summary>
        GrEq = 10,

        /// <summary>小于等于</summary>
        LsEq = 11,

        /// <summary>不等于</summary>
        NtEq = 12,

        /// <summary>左括号</summary>
        LeftPar = 13,

        /// <summary>右括号</summary>
        RightPar = 14,

        /// <summary>空格</summary>
        Blank = 15,

        /// <summary>非</summary>
        Not = 16,

        /// <summary>且</summary>
        And = 17,

        /// <summary>或</summary>
        Or = 18,
    }

    /// <summary> 表达式元素类型 </summary>
    public enum ItemType
    {
        /// <summary> 无效类型 </summary>
        itUnknow = 0x00000000,

        /// <summary> 字符串常量 </summary>
        itString = 0x00000001,

        /// <summary> 数字常量 </summary>
        itDigit = 0x00000002,

        /// <summary> 日期常量 </summary>
        itDate =  0x00000003,

        /// <summary> 变量 </summary>
        itVariable = 0x00000004,

        /// <summary> 函数 </summary>
        itFunction = 0x00000005,

        /// <summary> 运算符 </summary>
        itOperator = 0x00000006,
        
        /// <summary> 布尔 </summary>
        itBool = 0x00000007,
    }

    /// <summary> 变量类型 </summary>
    public enum VariantType
    {
        /// <summary> 无效类型 </summary>
        vtUnknow = 0x00000000,

        /// <summary> 布尔 </summary>
        vtBool = 0x00000001,

        /// <summary> 整数类型 </summary>
        vtInt = 0x00000002,

        /// <summary> 浮点数双精度类型 </summary>
        vtDouble = 0x00000003,

        /// <summary> 字符串 </summary>
        vtString = 0x00000004,

        /// <summary> 日期类型 </summary>
        vtDateTime = 0x00000005,
    }
}
