/*
 * Builds the text of an SQL UPDATE statement for one table. The constructors store a template in
 * Sentence whose {0} placeholder stands for the SET list, optionally followed by a WHERE clause.
 * GetSQL fills the placeholder with one [key]=value pair for each entry in KC.Values, writing each
 * value according to its ColType.
 */
using System;

namespace FSLib.Web.SqlHelper.SQLBuilder
{
	/// <summary>
	/// 生成Update语句对象
	/// </summary>
    public class Update : SQLBuilderBase
	{
		/// <summary>
		/// 初始化 FSLib.Web.SqlHelper.SQLBuilder.Update 的新实例
		/// </summary>
		/// <param name="DataTableName">数据表名称</param>
        public Update(string DataTableName)
		{
			Sentence="UPDATE [" + FormatLiteral(DataTableName) + "] SET {0} ";
		}
		/// <summary>
		/// 初始化 FSLib.Web.SqlHelper.SQLBuilder.Update 的新实例
		/// </summary>
		/// <param name="DataTableName">数据表名称</param>
		/// <param name="Exp">表达式</param>
        public Update(string DataTableName,string Exp)
		{
			Sentence="UPDATE [" + FormatLiteral(DataTableName) + "] SET {0} ";
			// An empty Exp adds no WHERE clause, so the statement applies to every row.
			if (Exp!="")
				Sentence=Sentence+" WHERE " + FormatLiteral(Exp);
		
		}
		/// <summary>
		/// 初始化 FSLib.Web.SqlHelper.SQLBuilder.Update 的新实例
		/// </summary>
		/// <param name="DataTableName">数据表名称</param>
		/// <param name="Exp">表达式</param>
		/// <param name="AutoChg">语句是否自动调整（以便容纳单引号之类的符号）</param>
		public Update(string DataTableName,string Exp,bool AutoChg)
		{
			Sentence="UPDATE [" + FormatLiteral(DataTableName) + "] SET {0} ";
			// Only this overload sets AutoChange, which decides in GetSQL whether single quotes in
			// string values are doubled.
			AutoChange=AutoChg;
			if (Exp!="")
				Sentence=Sentence+" WHERE " + FormatLiteral(Exp);
		}
		/// <summary>
		/// 构建SQL语句
		/// </summary>
		/// <returns>一条SQL语句</returns>
		public override string GetSQL()
		{
			// i records that a pair has been written, so a comma goes before every later pair: a
			// Number a=1 and a Str b=x give [a]=1,[b]='x'.
			bool i=false;
			string tmpStr="";
			foreach(SqlValueElement val in this.KC.Values)
			{
				if (i==true)
					tmpStr+=",";
				else
					i=true;
				tmpStr+="[" + val.Key + "]=";
				switch(val.ValueType)
				{
					case ColType.Number:
						tmpStr+=val.Value;
						break;
					case ColType.Str:
						// With AutoChange on, O'Brien is written as 'O''Brien'.
						if (AutoChange==true)
						tmpStr+="'" + val.Value.Replace("'","''") + "'";
						else
							tmpStr+="'" + val.Value + "'";
						break;
					case ColType.DateTime:
						tmpStr+="#" + val.Value + "#";
						break;
					// The stored value is ignored and Now() is written instead.
					case ColType.NowString:
						tmpStr+="Now()";
						break;
					case ColType.Eval:
						tmpStr+=val.Value;
						break;
					case ColType.Boolean:
						tmpStr+=val.Value;
						break;

				}

				
			}
			// With no entries, the SET list is empty and only the template text remains.
			return string.Format(Sentence,tmpStr);
		}
	}
}
