/*
 * Copies the current row of a DbDataReader onto a new object's public properties by
 * case-insensitive name, and turns an object's public properties into insert or update builders
 * from the SQL helper. Both directions go through CachedTypeInfo entries kept in one static
 * dictionary, which under a web request is first looked up in, and then stored in, the web cache.
 * Each entry holds the type's parameterless constructor and its property array, plus, for reader
 * use, parallel arrays giving each property's column ordinal and column CLR type. The public entry
 * points that touch the dictionary are synchronized, so lookups and inserts run one caller at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace FSLib.Reflection.Data {
    /// <summary>
    /// 用于填充从读取器创建的对象属性
    /// </summary>
    /// <remarks>对象属性的名称与DataReader的列名能够匹配的将自动填充。名称不匹配的对象将被忽略，而DataReader中的值如果不能转换为对象属性类型，那么将引发异常。<br>
    /// 此类创建从指定的对象和指定的DataReader创建一个对象，该对象具有和调用参数中指定的类型相同类型的属性名称。那么与这个属性名称相匹配的DataReader列中的数据将传入该DataReader。并且该对象将被返回。<br>
    /// 在使用该方法时，必须注意以下几点:<ul>
    /// <li>1. 对象属性名不能匹配数据读取器列名的属性将被忽略。</li>
    /// <li>2. 数据读取器中的值如果不能正确转换为对象的相应属性值，那么将引发异常。</li>
    /// <li>3. 该方法调用了Assembly类属性和反射机制，因此效率较低，频繁调用将影响程序性能。</li>
    /// </ul>
    /// <note>
    /// 示例用法:<br>
    /// BaseObject obj=(BaseObject)DataReaderFillPropertyHelper.FillPropertyWithDataReader(dr,typeof(BaseObject));
    /// 或者<br>
    /// BaseObject obj=(BaseObject)DataReaderFillPropertyHelper.FillPropertyWithDataReader(dr,"Project.Customer.BaseObject","F:/vault/Projects/Project/Project/bin/Debug/Project.exe");
    /// </note></remarks>
    public class DataReaderFillPropertyHelper {
        /// <summary>
        /// 缓存的类型信息
        /// </summary>
        static Dictionary<string, CachedTypeInfo> typelist;
        /// <summary>
        /// 给某个对象填充属性值
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="TypeName">要创建的类型</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static object FillPropertyWithDataReader(System.Data.Common.DbDataReader dr, string TypeName, string assemblyPath) {
            // The type name is also part of the cache key, so an empty name is rejected before any
            // lookup.
            if (string.IsNullOrEmpty(TypeName)) { throw new Exception("类型名不能为空"); }
            //尝试从缓冲中读取类型信息
            if (typelist == null && System.Web.HttpContext.Current != null) {
                // All three entry points share this one dictionary under the same web cache key.
                typelist = FSLib.Web.Cache.FSCache.ReadObject("$fs$refection$datafiller$typecache$") as Dictionary<string, CachedTypeInfo>;
            }
            // Reached outside a web request, or when the web cache holds no dictionary; once the
            // static field is set it is kept for the life of the process, so the web cache is
            // consulted only while the field is still null.
            if (typelist == null) {
                typelist = new Dictionary<string, CachedTypeInfo>();
                if (System.Web.HttpContext.Current != null) {
                    FSLib.Web.Cache.FSCache.AddCache(typelist, "$fs$refection$datafiller$typecache$", string.Empty, "数据填充属性的类型缓冲对象");
                }
            }
            CachedTypeInfo t;
            // Column ordinals belong to the reader's columns, so the cache key is the type name
            // followed by the column names: each column list gets an entry of its own.
            string key = TypeName;
            for (int i = 0; i < dr.FieldCount; i++) key += "|" + dr.GetName(i);
            // A miss builds the column map from this reader at once; a hit reuses the ordinals and
            // column types of the reader that built the entry, so a later reader with the same
            // column names but different column types still uses the first types.
            if (!typelist.ContainsKey(key)) {
                if (!string.IsNullOrEmpty(assemblyPath)) {
                    // assemblyPath goes to Assembly.LoadFrom, which takes the assembly's file path.
                    t = new CachedTypeInfo(TypeName, assemblyPath, dr);
                }
                else {
                    // Without a path the name goes to Type.GetType, which without an
                    // assembly-qualified name searches only this library's assembly and mscorlib,
                    // and throws when the type is not found.
                    t = new CachedTypeInfo(TypeName, dr);
                }
                // Dictionary.Add throws on a duplicate key; the Synchronized attribute locks
                // static methods on the type, so the check above and this insert cannot interleave
                // with another caller.
                typelist.Add(key, t);
            }
            else {
                t = typelist[key];
            }
            // Builds one object from the reader's current row; the reader is not advanced, so the
            // caller must call Read first.
            return t.Instance(dr);
        }
        /// <summary>
        /// 将对象生成一个SQL 的 Insert Into 语句
        /// </summary>
        /// <param name="obj"></param>
        /// <remarks>作用对象类型中一定要包含所有的SQL列，只能包含基本类型，不能包含复杂类</remarks>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static FSLib.Web.SqlHelper.SQLBuilder.SqlInsert CreateSqlConsFromObject(object obj, string tablename) {
            if (obj == null) { throw new Exception("对象不能为空"); }
            //尝试从缓冲中读取类型信息
            if (typelist == null && System.Web.HttpContext.Current != null) {
                typelist = FSLib.Web.Cache.FSCache.ReadObject("$fs$refection$datafiller$typecache$") as Dictionary<string, CachedTypeInfo>;
            }
            if (typelist == null) {
                typelist = new Dictionary<string, CachedTypeInfo>();
                if (System.Web.HttpContext.Current != null) {
                    FSLib.Web.Cache.FSCache.AddCache(typelist, "$fs$refection$datafiller$typecache$", string.Empty, "数据填充属性的类型缓冲对象");
                }
            }
            CachedTypeInfo t;
            // The runtime type, not the declared one, picks the entry, so a derived object maps
            // all of its own public properties.
            Type tobj = obj.GetType();
            // This path keys by FullName, while the reader path keys by whatever name the caller
            // passed, followed by the reader's column names.
            if (!typelist.ContainsKey(tobj.FullName)) {
                // Entries built here have no column map; building SQL needs only the property
                // array.
                t = new CachedTypeInfo(tobj);
                typelist.Add(tobj.FullName, t);
            }
            else {
                t = typelist[tobj.FullName];
            }
            // CreateSqlStateFromObject turns this builder into text with ToString.
            return t.CreateInsertConstructor(tablename, obj);
        }
        /// <summary>
        /// 将对象生成一个SQL 的 update 语句
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="filter"></param>
        /// <remarks>作用对象类型中一定要包含所有的SQL列，只能包含基本类型，不能包含复杂类</remarks>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static FSLib.Web.SqlHelper.SQLBuilder.Update CreateSqlConsFromObject(object obj, string tablename, string filter) {
            if (obj == null) { throw new Exception("对象不能为空"); }
            //尝试从缓冲中读取类型信息
            if (typelist == null && System.Web.HttpContext.Current != null) {
                typelist = FSLib.Web.Cache.FSCache.ReadObject("$fs$refection$datafiller$typecache$") as Dictionary<string, CachedTypeInfo>;
            }
            if (typelist == null) {
                typelist = new Dictionary<string, CachedTypeInfo>();
                if (System.Web.HttpContext.Current != null) {
                    FSLib.Web.Cache.FSCache.AddCache(typelist, "$fs$refection$datafiller$typecache$", string.Empty, "数据填充属性的类型缓冲对象");
                }
            }
            CachedTypeInfo t;
            Type tobj = obj.GetType();
            // Insert and update share the same FullName entry, so whichever runs first creates it.
            if (!typelist.ContainsKey(tobj.FullName)) {
                t = new CachedTypeInfo(tobj);
                typelist.Add(tobj.FullName, t);
            }
            else {
                t = typelist[tobj.FullName];
            }
            return t.CreateUpdateConstructor(tablename, filter, obj);
        }
        /// <summary>
        /// 将对象生成一个SQL 的 Insert Into 语句
        /// </summary>
        /// <param name="obj"></param>
        /// <remarks>作用对象类型中一定要包含所有的SQL列，只能包含基本类型，不能包含复杂类</remarks>
        /// <returns></returns>
        public static string CreateSqlStateFromObject(object obj, string tablename) {
            // The call goes through the synchronized overload, so this method needs no lock of its
            // own.
            return CreateSqlConsFromObject(obj, tablename).ToString();
        }
        /// <summary>
        /// 将对象生成一个SQL 的 update 语句
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="filter"></param>
        /// <remarks>作用对象类型中一定要包含所有的SQL列，只能包含基本类型，不能包含复杂类</remarks>
        /// <returns></returns>
        public static string CreateSqlStateFromObject(object obj, string tablename, string filter) {
            return CreateSqlConsFromObject(obj, tablename, filter).ToString();
        }
        /// <summary>
        /// 缓存类型信息
        /// </summary>
        public class CachedTypeInfo {
            /// <summary>
            /// Public parameterless constructor, or null when the type has none, in which case
            /// Instance throws a NullReferenceException.
            /// </summary>
            private ConstructorInfo _constructor;
            /// <summary>
            /// Public properties as returned by GetProperties; their order fixes the meaning of
            /// each index in the two arrays below.
            /// </summary>
            private PropertyInfo[] _propertys;
            /// <summary>
            /// Ordinal of the matching reader column for each property, -1 where no column matches;
            /// null until InitColumnIndex runs.
            /// </summary>
            private int[] _columnindex;
            /// <summary>
            /// CLR type of the matched column for each property, null where no column matches;
            /// Instance uses it to pick the typed getter.
            /// </summary>
            private Type[] _columntypes;
            /// <summary>
            /// 用于创建对象的构造函数
            /// </summary>
            public ConstructorInfo Constructor {
                set { _constructor = value; }
                get { return _constructor; }
            }
            /// <summary>
            /// 属性集
            /// </summary>
            public PropertyInfo[] Propertys {
                set { _propertys = value; }
                get { return _propertys; }
            }
            /// <summary>
            /// 列名到属性的映射
            /// </summary>
            public int[] ColumnIndex {
                set { _columnindex = value; }
                get { return _columnindex; }
            }
            /// <summary>
            /// 列的CLR类型对应值
            /// </summary>
            public Type[] ColumnTypes {
                set { _columntypes = value; }
                get { return _columntypes; }
            }
            /// <summary>
            /// 从程序集创建类型信息
            /// </summary>
            /// <param name="TypeName">类型名</param>
            /// <param name="assemblyPath">程序集文件路径</param>
            public CachedTypeInfo(string TypeName, string assemblyPath, DbDataReader dr) {
                // Loads the assembly from the file path and looks up the name case-sensitively,
                // throwing when the type is not there.
                Type T = Assembly.LoadFrom(assemblyPath).GetType(TypeName, true, false);
                // An empty type array asks for the public parameterless constructor.
                _constructor = T.GetConstructor(new Type[] { });
                _propertys = T.GetProperties();
                InitColumnIndex(dr);
            }
            /// <summary>
            /// 从类型创建类型信息
            /// </summary>
            /// <param name="TypeName">类型名</param>
            public CachedTypeInfo(string TypeName, DbDataReader dr) {
                Type T = Type.GetType(TypeName, true, false);
                _constructor = T.GetConstructor(new Type[] { });
                _propertys = T.GetProperties();
                InitColumnIndex(dr);
            }
            /// <summary>
            /// 从程序集创建类型信息
            /// </summary>
            /// <param name="TypeName">类型名</param>
            /// <param name="assemblyPath">程序集文件路径</param>
            public CachedTypeInfo(string TypeName, string assemblyPath) {
                Type T = Assembly.LoadFrom(assemblyPath).GetType(TypeName, true, false);
                _constructor = T.GetConstructor(new Type[] { });
                // Constructors without a reader leave the column map null; Instance(dr) builds it
                // from the first reader it gets.
                _propertys = T.GetProperties();
            }
            /// <summary>
            /// 从类型创建类型信息
            /// </summary>
            /// <param name="TypeName">类型名</param>
            public CachedTypeInfo(string TypeName) {
                Type T = Type.GetType(TypeName, true, false);
                _constructor = T.GetConstructor(new Type[] { });
                _propertys = T.GetProperties();
            }
            /// <summary>
            /// 从类型创建类型信息
            /// </summary>
            /// <param name="t">类型</param>
            public CachedTypeInfo(Type t) {
                _constructor = t.GetConstructor(new Type[] { });
                _propertys = t.GetProperties();
            }
            /// <summary>
            /// Matches property names to column names by comparing their lower-cased forms.
            /// Example: a property UserName and a string column username at ordinal 2 give
            /// _columnindex[i] = 2 and _columntypes[i] = typeof(string); a property with no such
            /// column keeps -1 and null.
            /// </summary>
            private void InitColumnIndex(DbDataReader dr) {
                _columnindex = new int[_propertys.Length];
                _columntypes = new Type[_propertys.Length];
                // -1 marks "no column" because real ordinals start at 0.
                for (int i = 0; i < _columnindex.Length; i++) {
                    _columnindex[i] = -1;
                    _columntypes[i] = null;
                }
                Dictionary<string, int> cols = new Dictionary<string, int>();
                Dictionary<int, Type> idxfieldtype = new Dictionary<int, Type>();
                for (int i = 0; i < dr.FieldCount; i++) {
                    // Of two columns whose names differ only by case, or repeat in a join, the first
                    // is used.
                    if (!cols.ContainsKey(dr.GetName(i).ToLower())) cols.Add(dr.GetName(i).ToLower(), i);
                    // Types are recorded for every ordinal, duplicates included, so the lookup
                    // below always finds the ordinal stored in cols.
                    idxfieldtype.Add(i, dr.GetFieldType(i));
                }
                for (int i = 0; i < _propertys.Length; i++) {
                    string pn = _propertys[i].Name.ToLower();
                    if (cols.ContainsKey(pn)) {
                        // Both arrays take the same ordinal, so a property's column type always
                        // belongs to its column index.
                        _columnindex[i] = cols[pn];
                        _columntypes[i] = idxfieldtype[cols[pn]];
                    }
                }
            }
            /// <summary>
            /// 获取类型实例
            /// </summary>
            /// <returns></returns>
            public object Instance() {
                // Invoke(null) passes no arguments to the parameterless constructor.
                return _constructor.Invoke(null);
            }
            public object Instance(DbDataReader dr) {
                // Entries created without a reader reach here with no column map, and the current
                // reader supplies it.
                if (_columnindex == null) { InitColumnIndex(dr); }
                object obj = Instance();
                for (int i = 0; i < _propertys.Length; i++) {
                    // Unmatched properties and DBNull values are skipped, so those properties keep
                    // whatever the constructor set.
                    if (_columnindex[i] != -1 && (!dr.IsDBNull(_columnindex[i]))) {
                        PropertyInfo p = _propertys[i];
                        // The column's CLR type, not the property's, picks the getter, and the
                        // boxed result goes straight to SetValue, so the property type must accept
                        // it; an Int32 column is read with GetInt32.
                        switch (_columntypes[i].Name.ToLower()) {
                            case "boolean":
                                p.SetValue(obj, dr.GetBoolean(_columnindex[i]), null);
                                break;
                            case "byte":
                                p.SetValue(obj, dr.GetByte(_columnindex[i]), null);
                                break;
                            case "int16":
                                p.SetValue(obj, dr.GetInt16(_columnindex[i]), null);
                                break;
                            case "int64":
                                p.SetValue(obj, dr.GetInt64(_columnindex[i]), null);
                                break;
                            case "int32":
                                p.SetValue(obj, dr.GetInt32(_columnindex[i]), null);
                                break;
                            case "string":
                                p.SetValue(obj, dr.GetString(_columnindex[i]), null);
                                break;
                            case "datetime":
                                p.SetValue(obj, dr.GetDateTime(_columnindex[i]), null);
                                break;
                            case "double":
                                p.SetValue(obj, dr.GetDouble(_columnindex[i]), null);
                                break;
                            case "decimal":
                                p.SetValue(obj, dr.GetDecimal(_columnindex[i]), null);
                                break;
                            case "single":
                                p.SetValue(obj, dr.GetFloat(_columnindex[i]), null);
                                break;
                            case "guid":
                                p.SetValue(obj, dr.GetGuid(_columnindex[i]), null);
                                break;
                            // Any column type not listed throws, even when the property could take
                            // the value; a binary column whose type is Byte[] gives the name
                            // "byte[]" and ends here.
                            default:
                                throw new Exception(string.Format("无法自动填充的对象: 列名 {0} ,类型 {1} .", dr.GetName(_columnindex[i]), _columntypes[i].Name.ToLower()));
                        }
                    }
                }
                return obj;
            }
            /// <summary>
            /// 生成一个update语句
            /// </summary>
            /// <param name="tablename"></param>
            /// <param name="filter"></param>
            /// <param name="obj"></param>
            /// <returns></returns>
            public FSLib.Web.SqlHelper.SQLBuilder.Update CreateUpdateConstructor(string tablename, string filter, object obj) {
                FSLib.Web.SqlHelper.SQLBuilder.Update sctor = new FSLib.Web.SqlHelper.SQLBuilder.Update(tablename, filter);
                // AddValuesToBuilder works on the base builder type, so insert and update add
                // their elements by the same rules.
                AddValuesToBuilder(sctor, obj);
                return sctor;
            }
            /// <summary>
            /// 生成一个update语句
            /// </summary>
            /// <param name="tablename"></param>
            /// <param name="filter"></param>
            /// <param name="obj"></param>
            /// <returns></returns>
            public string CreateUpdateStatement(string tablename, string filter, object obj) {
                return CreateUpdateConstructor(tablename, filter, obj).ToString();
            }
            /// <summary>
            /// 生成一个Insert语句
            /// </summary>
            /// <param name="tablename"></param>
            /// <param name="obj"></param>
            /// <returns></returns>
            public FSLib.Web.SqlHelper.SQLBuilder.SqlInsert CreateInsertConstructor(string tablename, object obj) {
                FSLib.Web.SqlHelper.SQLBuilder.SqlInsert sctor = new FSLib.Web.SqlHelper.SQLBuilder.SqlInsert(tablename);
                AddValuesToBuilder(sctor, obj);
                return sctor;
            }
            /// <summary>
            /// 生成一个Insert语句
            /// </summary>
            /// <param name="tablename"></param>
            /// <param name="obj"></param>
            /// <returns></returns>
            public string CreateInsertStatement(string tablename, object obj) {
                return CreateInsertConstructor(tablename, obj).ToString();
            }
            /// <summary>
            /// Adds one element per public property, choosing the column kind from the property's
            /// type name in lower case. A Nullable&lt;DateTime&gt; property is named Nullable`1, so
            /// it takes the default case, not the DateTime one.
            /// </summary>
            private void AddValuesToBuilder(FSLib.Web.SqlHelper.SQLBuilder.SQLBuilderBase sb, object obj) {
                for (int i = 0; i < _propertys.Length; i++) {
                    PropertyInfo p = _propertys[i];
                    switch (p.PropertyType.Name.ToLower()) {
                        case "datetime":
                            sb.AddElement(_propertys[i].Name, (DateTime) p.GetValue(obj, null), FSLib.Web.SqlHelper.SQLBuilder.SQLBuilderBase.ColType.DateTime);
                            break;
                        case "string":
                            // A null string is passed to AddElement as null, tagged as Str.
                            sb.AddElement(_propertys[i].Name, (string) p.GetValue(obj, null), FSLib.Web.SqlHelper.SQLBuilder.SQLBuilderBase.ColType.Str);
                            break;
                        default:
                            // Every other type goes out as its invariant text tagged as Number; a
                            // null value, such as an empty Nullable, goes out as NULL.
                            object v = p.GetValue(obj, null);
                            // Example: a decimal 2.5 is written as "2.5" and a bool true as
                            // "True", both tagged Number.
                            sb.AddElement(new FSLib.Web.SqlHelper.SQLBuilder.SQLBuilderBase.SqlValueElement(_propertys[i].Name, v == null ? "NULL" : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture), v == null ? FSLib.Web.SqlHelper.SQLBuilder.SQLBuilderBase.ColType.Eval : FSLib.Web.SqlHelper.SQLBuilder.SQLBuilderBase.ColType.Number));
                            break;
                    }
                }
            }
        }
    }
}
