/*
 * Keeps a shared cache that maps a type's full name to its public instance properties, and builds
 * an insert statement by passing the work to DataReaderFillPropertyHelper. In web mode the cache
 * dictionary is fetched from or stored in FSCache under a fixed key, so the web cache holds the
 * same instance as the static field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using FSLib.Web.SqlHelper.SQLBuilder;
using FSLib.Web;
using FSLib.Web.Cache;
using System.Data.Common;

namespace FSLib.Reflection.SQLStatement
{
    public class Builder
    {
        private static Dictionary<string, PropertyInfo[]> _props;
        private static readonly object _propsLock = new object();

        /// <summary>
        /// The cache dictionary is created with a check before and after taking _propsLock, so
        /// threads that arrive together still end up sharing one instance.
        /// </summary>
        private static PropertyInfo[] GetPropertys(object obj)
        {
            //如果多个用户同时访问这里,当Dictionary保存的类型过多,就会延长"lock"中代码的执行时间,从而导致线程的阻塞,所以这里在"lock"之前先进行一次判断,来最大化的避免线程阻塞.
            if (_props == null)
            {
                //如果是web程序,就使用"程序对象缓冲"来缓存这个Dictionary
                if (WebHelper.IsInWebMode)
                {
                    _props = FSCache.ReadObject("$FSLib.reflection.sqlstatement._props$") as Dictionary<string, PropertyInfo[]>;
                //web暂时设置为永久保存
                }
                //如果没有保存,或者是使用闯口模式,就重新创建一个Dictionary
                if (_props == null)
                {
                    lock (_propsLock)
                    {
                        if (_props == null)
                        {
                            _props = new Dictionary<string, PropertyInfo[]>();
                            if (WebHelper.IsInWebMode)
                            {
                                FSCache.AddCache(_props, "$FSLib.reflection.sqlstatement._props$", string.Empty, "类型缓冲对象");
                            }
                        }
                    }
                }
            }

            // A null obj throws here.
            Type objType = obj.GetType();
            // Entries are keyed by the full type name, so types with the same name in different
            // namespaces get entries of their own.
            lock (_propsLock)
            {
                if (!_props.ContainsKey(objType.FullName))
                {
                    // Each type's properties are read by reflection once and then reused; the lock
                    // also guards this Add, because Dictionary does not allow concurrent writes.
                    _props.Add(objType.FullName, objType.GetProperties(BindingFlags.Public | BindingFlags.Instance));
                }
                return _props[objType.FullName];
            }
        }

        public static string GetInsertStringFromObject(string tableName, object model)
        {
            // The helper takes its arguments in the other order: model first, then table name.
            return FSLib.Reflection.Data.DataReaderFillPropertyHelper.CreateSqlStateFromObject(model, tableName);
        }

        public static string GetUpdateString()
        {
            return null;
        }

        public static DbParameterCollection GetParmeterCollection()
        {
            return null;
        }

        public enum DataBaseType
        {
            Access,SqlServer
        }
    }
}
