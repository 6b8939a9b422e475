/*
 * Turns the builder's collected elements into an INSERT statement, one column per element.
 */
using System;

namespace FSLib.Web.SqlHelper.SQLBuilder
{
	/// <summary>
	/// 生成Insert语句对象
	/// </summary>
    public class SqlInsert : SQLBuilderBase
	{
		/// <summary>
		/// 初始化 FSLib.Web.SqlHelper.SQLBuilder.SqlInsert 的新实例
		/// </summary>
		/// <param name="DataTableName">数据表名称</param>
        public SqlInsert(string DataTableName)
		{
			// Braces in the table name are doubled so the string.Format call in GetSQL keeps them
			// literal. The {0} and {1} slots receive the column list and the value list.
			Sentence="INSERT INTO [" + FormatLiteral(DataTableName) + "] ({0}) VALUES ({1})";
		}
		/// <summary>
		/// 构建SQL语句
		/// </summary>
		/// <returns>一条SQL语句</returns>
		public override string GetSQL()
		{
			string keys="", values="";
			foreach(SqlValueElement val in this.KC.Values)
			{
				if (keys!="")
				{
					keys+=",";
					values+=",";
				}
				keys+="[" + val.Key + "]";
				switch(val.ValueType)
				{
					// Columns and values grow in the same pass, so they stay paired. Number, Eval
					// and Boolean text goes in raw. With AutoChange on, O'Brien becomes
					// 'O''Brien'. Dates are wrapped in # signs, and NowString emits Now().
					case ColType.Number:
						values+=val.Value;
						break;
					case ColType.Str:
						if (AutoChange==true)
							values+="'" + val.Value.Replace("'","''") + "'";
						else
							values+="'" + val.Value + "'";
						break;
					case ColType.DateTime:
						values+="#" + val.Value + "#";
						break;
					case ColType.NowString:
						values+="Now()";
						break;
					case ColType.Eval:
						values+=val.Value;
						break;
					case ColType.Boolean:
						values+=val.Value;
						break;
				}
			}
			return string.Format(Sentence,keys,values);
		}
	}
}
