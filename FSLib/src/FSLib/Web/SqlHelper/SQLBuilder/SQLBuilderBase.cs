/*
 * Collects column/value pairs that derived builders such as SqlInsert turn into SQL through
 * GetSQL. Each AddElement overload converts its value to text, tags it with a ColType and stores
 * it in KC under the lower-cased key. Keys that differ only in case therefore collide: the first
 * one added wins and later duplicates are dropped without notice. Sentence holds the statement
 * template that a subclass sets and fills in GetSQL, and AutoChange tells it whether to double
 * single quotes in string values. The add, remove and clear methods return the builder so calls
 * can be chained.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FSLib.Value.String;


namespace FSLib.Web.SqlHelper.SQLBuilder
{
	#region SQLBuilder
	public abstract class SQLBuilderBase
    {

        #region 内部变量
        /// <summary>
        /// Set to true by the constructor and exposed as AutoChangeSpecChar.
        /// </summary>
        protected bool AutoChange;
        /// <summary>
        /// Keyed by the lower-cased key. Each element keeps the key in the casing it was added
        /// with, and that form is written into the SQL.
        /// </summary>
        protected Dictionary<string, SqlValueElement> KC;
        /// <summary>
        /// A template for string.Format with {0} and {1} slots, so any literal braces put into it
        /// must go through FormatLiteral.
        /// </summary>
        protected string Sentence;
        #endregion

        #region 构造与析构函数
        public SQLBuilderBase()
        {
            KC = new Dictionary<string, SqlValueElement>();
            AutoChange = true;
        }

        //析构函数
        ~SQLBuilderBase()
        {
            KC = null;
        }
        #endregion

        #region 属性
        public bool AutoChangeSpecChar
        {
            get { return AutoChange; }
            set { AutoChange = value; }
        }
        #endregion

        #region 添加一个Element
        /// <summary>
        /// 添加一个键值对
        /// </summary>
        /// <param name="Key">键名</param>
        /// <param name="Value">值</param>
        /// <param name="ValueType">类型</param>
        /// <returns>SQLBuilderBase类型</returns>
        public SQLBuilderBase AddElement(string Key, string Value, ColType ValueType)
        {
            // Null becomes empty text, so a Str element renders as '' rather than failing at
            // Replace in GetSQL.
            if (Value == null) Value = "";

            // A null Key throws at ToLower, and ToLower follows the current culture.
            if (!KC.ContainsKey(Key.ToLower()))
            {
                KC.Add(Key.ToLower(), new SqlValueElement(Key, Value, ValueType));
            }
            return this;
        }

        /// <summary>
        /// 添加一个键值对
        /// </summary>
        /// <param name="Key">键名</param>
        /// <param name="Value">值</param>
        /// <param name="ValueType">类型</param>
        /// <returns>SQLBuilderBase类型</returns>
        public SQLBuilderBase AddElement(string Key, object Value, ColType ValueType)
        {

            // The object is turned into text by its own ToString, which uses the current culture
            // for numbers and dates.
            if (Value == null) Value = "";

            if (!KC.ContainsKey(Key.ToLower()))
            {
                KC.Add(Key.ToLower(), new SqlValueElement(Key, Value.ToString(), ValueType));
            }
            return this;
        }

        /// <summary>
        /// 添加一个键值对
        /// </summary>
        /// <param name="Key">键名</param>
        /// <param name="Value">值</param>
        /// <returns>SQLBuilderBase类型</returns>
        public SQLBuilderBase AddElement(string Key, string Value)
        {

            if (Value == null) Value = "";

            if (!KC.ContainsKey(Key.ToLower()))
            {
                // With no type given, the value is treated as a string, so GetSQL quotes it.
                KC.Add(Key.ToLower(), new SqlValueElement(Key, Value, ColType.Str));
            }
            return this;
        }

        /// <summary>
        /// 添加一个键值对
        /// </summary>
        /// <param name="Key">键名</param>
        /// <param name="Value">值</param>
        /// <returns>SQLBuilderBase类型</returns>
        public SQLBuilderBase AddElement(string Key, int Value)
        {
            if (!KC.ContainsKey(Key.ToLower()))
            {
                KC.Add(Key.ToLower(), new SqlValueElement(Key, Value.ToString(), ColType.Number));
            }
            return this;
        }

        /// <summary>
        /// 添加一个键值对
        /// </summary>
        /// <param name="Key">键名</param>
        /// <param name="Value">值</param>
        /// <returns>SQLBuilderBase类型</returns>
        public SQLBuilderBase AddElement(string Key, byte Value)
        {
            if (!KC.ContainsKey(Key.ToLower()))
            {
                KC.Add(Key.ToLower(), new SqlValueElement(Key, Value.ToString(), ColType.Number));
            }
            return this;
        }

        /// <summary>
        /// 添加一个键值对
        /// </summary>
        /// <param name="Key">键名</param>
        /// <param name="Value">值</param>
        /// <returns>SQLBuilderBase类型</returns>
        public SQLBuilderBase AddElement(string Key, float Value)
        {
            if (!KC.ContainsKey(Key.ToLower()))
            {
                // Invariant culture keeps the decimal point a dot, so 1.5 stays "1.5" where a
                // comma-decimal culture would give "1,5"; Number values are written into the SQL
                // raw.
                KC.Add(Key.ToLower(), new SqlValueElement(Key, Value.ToString(System.Globalization.CultureInfo.InvariantCulture), ColType.Number));
            }
            return this;
        }
        /// <summary>
        /// 添加一个键值对
        /// </summary>
        /// <param name="Key">键名</param>
        /// <param name="Value">值</param>
        /// <returns>SQLBuilderBase类型</returns>
        public SQLBuilderBase AddElement(string Key, short Value)
        {
            if (!KC.ContainsKey(Key.ToLower()))
            {
                KC.Add(Key.ToLower(), new SqlValueElement(Key, Value.ToString(), ColType.Number));
            }
            return this;
        }
        /// <summary>
        /// 添加一个键值对
        /// </summary>
        /// <param name="Key">键名</param>
        /// <param name="Value">值</param>
        /// <returns>SQLBuilderBase类型</returns>
        public SQLBuilderBase AddElement(string Key, double Value)
        {
            if (!KC.ContainsKey(Key.ToLower()))
            {
                // Uses the same invariant formatting as the float overload.
                KC.Add(Key.ToLower(), new SqlValueElement(Key, Value.ToString(System.Globalization.CultureInfo.InvariantCulture), ColType.Number));
            }
            return this;
        }
        /// <summary>
        /// 添加一个键值对
        /// </summary>
        /// <param name="Key">键名</param>
        /// <param name="Value">值</param>
        /// <returns>SQLBuilderBase类型</returns>
        public SQLBuilderBase AddElement(string Key, long Value)
        {
            if (!KC.ContainsKey(Key.ToLower()))
            {
                KC.Add(Key.ToLower(), new SqlValueElement(Key, Value.ToString(), ColType.Number));
            }
            return this;
        }
        /// <summary>
        /// 添加一个键值对
        /// </summary>
        /// <param name="Key">键名</param>
        /// <param name="Value">值</param>
        /// <returns>SQLBuilderBase类型</returns>
        public SQLBuilderBase AddElement(string Key, DateTime Value)
        {
            if (!KC.ContainsKey(Key.ToLower()))
            {
                // DateTime.ToString uses the current culture's format, and GetSQL writes the
                // result between # signs.
                KC.Add(Key.ToLower(), new SqlValueElement(Key, Value.ToString(), ColType.DateTime));
            }
            return this;
        }
        /// <summary>
        /// 添加一个键值对
        /// </summary>
        /// <param name="DataTimeKey">键名</param>
        /// <returns>SQLBuilderBase类型</returns>
        public SQLBuilderBase AddElement(string DataTimeKey)
        {
            if (!KC.ContainsKey(DataTimeKey.ToLower()))
            {
                // The value stays empty because NowString makes GetSQL write Now() instead.
                KC.Add(DataTimeKey.ToLower(), new SqlValueElement(DataTimeKey, "", ColType.NowString));
            }
            return this;
        }

        /// <summary>
        /// 添加一个bool类型的键值对
        /// </summary>
        /// <param name="Key">键名</param>
        /// <param name="Boolean">true为真，false为假</param>
        /// <returns>SQLBuilderBase类型</returns>
        public SQLBuilderBase AddElement(string Key, bool Boolean)
        {
            // Unlike the other overloads, this one also lower-cases the stored Key, so the column
            // name reaches the SQL in lower case.
            Key = Key.ToLower();
            if (!KC.ContainsKey(Key))
            {
                // Stored as "1" or "0" and written without quotes.
                KC.Add(Key, new SqlValueElement(Key, Boolean ? "1" : "0", ColType.Boolean));
            }
            return this;
        }

        /// <summary>
        /// 添加一个字符串类型的键值对
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        /// <param name="WordLimit">字符长度</param>
        /// <returns></returns>
        public SQLBuilderBase AddStringElement(string Key, string Value, int WordLimit)
        {
            if (Value == null) Value = "";
            if (!KC.ContainsKey(Key.ToLower()))
            {
                // A WordLimit of 0 keeps the whole value. Any other limit goes to Check.GetValue
                // without dots, where a negative limit throws; for example, "abcdef" with 3 stores
                // "abc".
                KC.Add(Key.ToLower(), new SqlValueElement(Key,
                    (WordLimit == 0 ? Value : Check.GetValue(Value, WordLimit, false)).ToString(), ColType.Str));
            }
            return this;
        }

        /// <summary>
        /// 添加一个Element对象
        /// </summary>
        /// <param name="Element"></param>
        /// <returns></returns>
        public SQLBuilderBase AddElement(SqlValueElement Element)
        {

            // The caller's own instance is stored, not a copy, so its Value is changed here and
            // later edits to it show up in the SQL.
            if (Element.Value == null) Element.Value = "";

            if (!KC.ContainsKey(Element.Key.ToLower()))
            {
                KC.Add(Element.Key.ToLower(), Element);
            }
            return this;
        }
        #endregion

        #region 查询所有Keys集合
        /// <summary>
        /// 查询所有Keys集合
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, SqlValueElement> GetAllKeys()
        {
            // Returns the live dictionary, so changes made through it alter what GetSQL emits.
            return KC;
        }

        #endregion
        #region 判断某个元素是否已经存在
        /// <summary>
        /// 判断某个元素是否已经存在
        /// </summary>
        /// <returns></returns>
        public bool IsElementExist(string Key)
        {
            // Matches the lower-cased form, so any casing of a key that was added returns true.
            return KC.ContainsKey(Convert.ToString(Key.ToLower()));
        }
        #endregion

        #region 移除一个键值对
        /// <summary>
        /// 移除一个键值对
        /// </summary>
        /// <param name="Key">键名</param>
        /// <returns></returns>
        public SQLBuilderBase RemoveKey(string Key)
        {
            // Lower-casing matches the form used when adding; a key that is not present is
            // ignored.
            Key = Key.ToLower();
            if (KC.ContainsKey(Convert.ToString(Key)))
            {
                KC.Remove(Convert.ToString(Key));
            }

            return this;
        }
        #endregion

        #region 清空全部元素
        /// <summary>
        /// 清空全部元素
        /// </summary>
        public SQLBuilderBase ClearAllKeys()
        {
            KC.Clear();
            return this;
        }
        #endregion

        /// <summary>
        /// 获取SQL
        /// </summary>
        /// <returns></returns>
        public abstract string GetSQL();

        /// <summary>
        /// Doubles the braces of a text that goes into Sentence, which GetSQL passes to string.Format.
        /// </summary>
        protected static string FormatLiteral(string text)
        {
            // For example, "a{b}" becomes "a{{b}}", which string.Format turns back into "a{b}".
            return text.Replace("{", "{{").Replace("}", "}}");
        }

		/// <summary>
		/// 获取Elements数量
		/// </summary>
		public int KeyCount
		{
			// Counts distinct lower-cased keys, so duplicates that AddElement dropped are not
			// counted.
			get { return KC.Count; }
		}

        /// <summary>
        /// 返回SQL
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Builds the statement on every call from the elements present at that moment.
            return GetSQL();
        }

        #region 键值对内部类
        /// <summary>
        /// Key and Value are public fields with no checks; AddElement(SqlValueElement) only
        /// replaces a null Value.
        /// </summary>
        public class SqlValueElement
        {
            public SqlValueElement(string _Key, string _Value, ColType _ValueType)
            {
                Key = _Key;
                Value = _Value;
                ValueType = _ValueType;
            }

            public string Key;
            public string Value;

            /// <summary>
            /// 0：数字，1：字符串，2：datetime，3：当前时间字符串
            /// </summary>
            public ColType ValueType;
        }
        #endregion

        /// <summary>
        /// Eval is 4 even though it is declared last; the values are explicit, so declaration order
        /// does not matter. Number, Eval and Boolean values are written raw, Str values are quoted,
        /// and DateTime values go between # signs.
        /// </summary>
        public enum ColType : int
        {
            /// <summary>
            /// 0：数字
            /// </summary>
            Number = 0,

            /// <summary>
            /// 1：字符串
            /// </summary>
            Str = 1,

            /// <summary>
            /// 2：datetime
            /// </summary>
            DateTime = 2,

            /// <summary>
            /// 3：当前时间字符
            /// </summary>
            NowString = 3,


            /// <summary>
            /// bool类型
            /// </summary>
            Boolean = 5,

            Eval = 4,
        }
    }
	#endregion

}
