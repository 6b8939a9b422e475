namespace FSLib.Reflection.Data
{
    using System.Collections.Generic;
    using System.Data.Common;

	public class DataReaderFiledIndexReader
    {
        /// <summary>
        /// 获取各字段的位移
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static Dictionary<string, int> GetIndexes(DbDataReader dr)
        {
            // The default comparer is used, so lookups are case-sensitive.
            var indexs = new Dictionary<string, int>();
            for (int i = 0; i < dr.FieldCount; i++)
            {
                // When a column name repeats, for example two columns aliased Id in a join, the
                // first one is kept.
                if (!indexs.ContainsKey(dr.GetName(i))) indexs.Add(dr.GetName(i), i);
            }
            return indexs;
        }
	}
}
