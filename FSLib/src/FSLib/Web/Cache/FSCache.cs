/*
 * Wraps the ASP.NET runtime cache behind static methods that lowercase every key, so keys
 * differing only in case share one entry. Each add drops any entry under the key, records a
 * description in a shared StringDictionary, then inserts the object with a file dependency, an
 * assembly-file dependency, or an absolute expiration. That dictionary lives in the cache itself
 * under "_CacheDescription" and is what GetCacheList returns. Assembly entries hold a
 * parameterless ConstructorInfo rather than an instance, and ReadObject can invoke it to build a
 * new object on each read.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Collections.Specialized;
using System.Reflection;
using FSLib.Web.Config;
namespace FSLib.Web.Cache
{
	/// <summary>
	/// 缓存封装类
	/// </summary>
	public class FSCache
	{
		#region 通用缓存方法
		/// <summary>
		/// 添加一个的键值
		/// </summary>
		/// <param name="Obj">键值对应的对象</param>
		/// <param name="Key">键</param>
		/// <param name="CacheDependencys">依赖文件（文件发生时效时缓存自动消失）</param>
		public static void AddCache(object Obj,string Key,string CacheDependencys)
		{
			// Delegates with an empty description.
			AddCache(Obj,Key,CacheDependencys,string.Empty);
		}
		/// <summary>
		/// 添加一个的键值
		/// </summary>
		/// <param name="Obj">键值对应的对象</param>
		/// <param name="Key">键</param>
		/// <param name="CacheDependencys">依赖文件（文件发生时效时缓存自动消失）</param>
		/// <param name="Description">对关键字的描述</param>
		public static void AddCache(object Obj,string Key,string CacheDependencys,string Description)
		{
			StringDictionary list;
			System.Web.Caching.Cache _cache = HttpRuntime.Cache;
			Key=Key.ToLower();
			// An existing entry under the same lowercased key is dropped before the new one is
			// inserted.
			if(_cache[Key]!=null)
			{
				_cache.Remove(Key);
			}
			// The first add creates the description list and stores it in the cache; later adds
			// reuse that same instance, so edits to it need no reinsert.
			if(_cache["_CacheDescription"]==null)
			{
				list=new StringDictionary();
				_cache.Insert("_CacheDescription",list);
			}
			else
			{
				list=(StringDictionary)_cache["_CacheDescription"];
			}
			// A repeated key overwrites its description, since StringDictionary.Add would throw on
			// a duplicate.
			if(list.ContainsKey(Key))
		{
				list[Key]=Description;
			}
			else
			{
				list.Add(Key,Description);
			}
			// A non-empty path is mapped through the current request's Server.MapPath, so this
			// branch needs an HttpContext; a change to that file evicts the entry.
			if(!string.IsNullOrEmpty(CacheDependencys))
			{
				_cache.Insert(Key,Obj,new CacheDependency(HttpContext.Current.Server.MapPath(CacheDependencys)));
			}
			else
			{
				_cache.Insert(Key,Obj,null);
			}
			_cache=null;
		}
        /// <summary>
        /// 添加一个Assembly的引用
        /// </summary>
        /// <param name="Key">标识名称</param>
        /// <param name="assemblyPath">Assembly文件地址</param>
        /// <param name="classname">类名</param>
        public static void AddAssmblyCache(string Key,string assemblyPath,string classname)
        {
            AddAssmblyCache(Key, assemblyPath, classname,string.Empty);
        }
        /// <summary>
        /// 添加一个Assembly的引用
        /// </summary>
        /// <param name="Key">标识名称</param>
        /// <param name="assemblyPath">Assembly文件地址</param>
        /// <param name="classname">类名</param>
        /// <param name="Description">对内容的描述</param>
        public static void AddAssmblyCache(string Key, string assemblyPath, string classname, string Description)
        {
            StringDictionary list;
            System.Web.Caching.Cache _cache = HttpRuntime.Cache;
            Key = Key.ToLower();
            if (_cache[Key] != null)
            {
                _cache.Remove(Key);
            }
            if (_cache["_CacheDescription"] == null)
            {
                list = new StringDictionary();
                _cache.Insert("_CacheDescription", list);
            }
            else
            {
                list = (StringDictionary)_cache["_CacheDescription"];
            }
            if (list.ContainsKey(Key))
            {
                list[Key] = Description;
            }
            else
            {
                list.Add(Key, Description);
            }
            try
            {
                
                // Stores the type's public parameterless constructor, not an instance, tied to the
                // assembly file. A load failure, an unknown class name or a missing constructor
                // raises an exception here.
                _cache.Insert(Key, Assembly.LoadFrom(assemblyPath).GetType(classname).GetConstructor(System.Type.EmptyTypes), new CacheDependency(assemblyPath));
            }
            catch (Exception)
            {
                // Failures are reported through GlobalConfig.ShowError with code 1000; the
                // description recorded above stays in the list.
                GlobalConfig.ShowError(1000, true, "");
            }
        }
		/// <summary>
		/// 添加一个的键值
		/// </summary>
		/// <param name="Obj">键值对应的对象</param>
		/// <param name="KeepTime">时效时间</param>
		/// <param name="DateType">时效时间的日期类型</param>
		/// <param name="Key">键</param>

		public static void AddCache(object Obj,double KeepTime,KeepTimeType DateType,string Key)
		{
			// Delegates with an empty description.
			AddCache(Obj,KeepTime,DateType,Key,string.Empty);
		}
		/// <summary>
		/// 添加一个的键值
		/// </summary>
		/// <param name="Obj">键值对应的对象</param>
		/// <param name="KeepTime">时效时间</param>
		/// <param name="DateType">时效时间的日期类型</param>
		/// <param name="Key">键</param>
		/// <param name="Description">对关键字的描述</param>
		public static void AddCache(object Obj,double KeepTime,KeepTimeType DateType,string Key,string Description)
		{
			// Any failure, including a null key, is rethrown as InvalidProgramException with
			// message "[502]" and the original as inner exception.
			try
			{
				StringDictionary list;
				System.Web.Caching.Cache _cache=HttpRuntime.Cache;
				Key=Key.ToLower();
				if(_cache.Get(Key)!=null)
				{
					_cache.Remove(Key);
				}
				if(_cache["_CacheDescription"]==null)
				{
					list=new StringDictionary();
					_cache.Insert("_CacheDescription",list);
				}
				else
				{
					list=(StringDictionary)_cache["_CacheDescription"];
				}
				if(list.ContainsKey(Key))
				{
					list[Key]=Description;
				}
				else
				{
					list.Add(Key,Description);
				}
				// Each case sets an absolute expiry counted from now, with sliding expiry off.
				switch(DateType)
				{
					case KeepTimeType.MilliSeconds:
						 // For example, KeepTime 500 here makes the entry expire half a second
						 // after insertion.
						 _cache.Insert(Key,Obj,null,System.DateTime.Now.AddMilliseconds(KeepTime), System.Web.Caching.Cache.NoSlidingExpiration);
						break;
					case KeepTimeType.Seconds:
						 _cache.Insert(Key,Obj,null,System.DateTime.Now.AddSeconds(KeepTime), System.Web.Caching.Cache.NoSlidingExpiration);
						break;
					case KeepTimeType.Minutes:
						 _cache.Insert(Key,Obj,null,System.DateTime.Now.AddMinutes(KeepTime), System.Web.Caching.Cache.NoSlidingExpiration);
						break;
					case KeepTimeType.Hours:
						_cache.Insert(Key,Obj,null,System.DateTime.Now.AddHours(KeepTime), System.Web.Caching.Cache.NoSlidingExpiration);
						break;
					case KeepTimeType.Days:
						 _cache.Insert(Key,Obj,null,System.DateTime.Now.AddDays(KeepTime), System.Web.Caching.Cache.NoSlidingExpiration);
						break;
					case KeepTimeType.Months:
						 // AddMonths takes an int, so KeepTime is rounded first; Math.Round uses
						 // banker's rounding, so 1.5 gives 2 months and 2.5 also gives 2.
						 _cache.Insert(Key,Obj,null,System.DateTime.Now.AddMonths(Convert.ToInt32(System.Math.Round(KeepTime,0))), System.Web.Caching.Cache.NoSlidingExpiration);
						break;
					case KeepTimeType.Years:
						 _cache.Insert(Key,Obj,null,System.DateTime.Now.AddYears(Convert.ToInt32(System.Math.Round(KeepTime,0))), System.Web.Caching.Cache.NoSlidingExpiration);
						break;
					default:
						 // Any value outside the enum is treated as a count of days.
						 _cache.Insert(Key,Obj,null,System.DateTime.Now.AddDays(KeepTime), System.Web.Caching.Cache.NoSlidingExpiration);
						break;
				}
			}
			catch(Exception e)
			{
				throw new System.InvalidProgramException("[502]",e);
			}
		}
		/// <summary>
		/// 读取所有关键字列表
		/// </summary>
		/// <returns>StringDictionary关键字列表</returns>
		public static StringDictionary GetCacheList()
		{
			// Returns null if nothing has been added yet, because the list is only created on the
			// first add.
			return (StringDictionary)(System.Web.HttpRuntime.Cache["_CacheDescription"]);
		}
		/// <summary>
		/// 判断一个key是否是空的
		/// </summary>
		/// <param name="Key">判断的键</param>
		/// <returns>判断结构bool</returns>
		public static bool ObjectIsNull(string Key)
		{
			Key=Key.ToLower();
			// True both for keys never added and for entries that have expired or been evicted.
			if (System.Web.HttpRuntime.Cache[Key]==null) 
			{
				return true;
			}
			else 
			{
				return false;
			}   
		}
        /// <summary>
        /// 读取缓存对象
        /// </summary>
        /// <param name="Key">关键字</param>
        /// <returns></returns>
		public static object ReadObject(string Key)
		{
            // Returns the stored object as-is; for assembly entries that is the ConstructorInfo,
            // not an instance.
            return ReadObject(Key, ReadObjectType.ConstructorInfo);
		}
        /// <summary>
        /// 读取缓存对象
        /// </summary>
        /// <param name="Key">关键字</param>
        /// <param name="ReturnType">返回类型</param>
        /// <returns></returns>
        public static object ReadObject(string Key,ReadObjectType ReturnType)
        {
            Key = Key.ToLower();
            System.Web.Caching.Cache _cache = System.Web.HttpRuntime.Cache;
            if (_cache[Key] == null)
            {
                return null;
            }
            else
            {
                // ConstructorInfo mode returns whatever was stored. UseableObject mode casts the
                // entry to ConstructorInfo and invokes it, so it works only for entries from
                // AddAssmblyCache and yields a fresh object on each call.
                switch (ReturnType)
                {
                    case ReadObjectType.ConstructorInfo:
                        return _cache[Key];
                    case ReadObjectType.UseableObject:
                        ConstructorInfo constinfo = (ConstructorInfo)_cache[Key];
                        return constinfo.Invoke(null);
                    default:
                        return _cache[Key];
                }
            }

        }
        /// <summary>
        /// 删除缓存对象
        /// </summary>
        /// <param name="Key">关键字</param>
		public static void RemoveObject(string Key)
		{
			// A missing key is ignored; the description list is left unchanged.
			Key=Key.ToLower();
			System.Web.Caching.Cache _cache=System.Web.HttpRuntime.Cache;
			if (_cache[Key] != null) 
			{
				_cache.Remove(Key);
			}
			_cache=null;
		}
        /// <summary>
        /// Chooses whether ReadObject returns a cached constructor or an instance built from it.
        /// </summary>
        public enum ReadObjectType
        {
            /// <summary>
            ///当前缓存类型是ConstructorInfo
            /// </summary>
            ConstructorInfo = 0,
            /// <summary>
            ///当前缓存类型是一个可用的实例对象
            /// </summary>
            UseableObject = 1
        }
		/// <summary>
		/// Unit for KeepTime in the expiring AddCache overloads; Months and Years accept only whole
		/// counts after rounding.
		/// </summary>
		public enum KeepTimeType
		{
			/// <summary>
			///时效时间单位是毫秒
			/// </summary>
			MilliSeconds=1,
			/// <summary>
			///时效时间单位是秒
			/// </summary>
			Seconds=2,
			/// <summary>
			///时效时间单位是分钟
			/// </summary>
			Minutes=3,
			/// <summary>
			///时效时间单位是小时
			/// </summary>
			Hours=4,
			/// <summary>
			///时效时间单位是天
			/// </summary>
			Days=5,
			/// <summary>
			///时效时间单位是月
			/// </summary>
			Months=6,
			/// <summary>
			///时效时间单位是年
			/// </summary>
			Years=7
		}
		#endregion
	}
}
