/*
 * Wraps one INIFile so callers can read and write INI values by segment and key. Every segment
 * lookup goes through FindNode, which scans the loaded segments and matches names ignoring case,
 * so "Main" and "MAIN" reach the same segment. Reads fall back to a caller default when the
 * segment or key is missing, and writes create a missing segment first. LoadConfig fills the
 * shared ini field and SaveConfig calls its Save, so values set in between reach storage only
 * after SaveConfig.
 */
using System;
using System.Collections.Specialized;
using FSLib.IOHelper;

namespace FSLib.Configration
{
    /// <summary>
    /// 基于 INI 文件的配置; 段名不区分大小写
    /// </summary>
    public class Config
    {
        INIFile ini = new INIFile();

        public void LoadConfig(string path)
        {
            ini.Load(path);
        }

        public void SaveConfig()
        {
            ini.Save();
        }

        /// <summary>
        /// The lookup is a linear scan rather than a keyed lookup because the match must ignore
        /// case; it returns the first matching segment or null.
        /// </summary>
        private INISegment FindNode(string name)
        {
            foreach (INISegment seg in ini.Segments.Values)
                if (string.Equals(seg.Name, name, StringComparison.OrdinalIgnoreCase)) return seg;
            return null;
        }

        /// <summary>
        /// 是否包含所有指定的段
        /// </summary>
        public bool CheckSchema(string[] nodes)
        {
            foreach (string name in nodes)
                if (FindNode(name) == null) return false;
            return true;
        }

        /// <summary>
        /// 段中的所有项, 段不存在时返回 null
        /// </summary>
        public NameValueCollection GetConfigNode(string name)
        {
            INISegment seg = FindNode(name);
            if (seg == null) return null;
            NameValueCollection nvc = new NameValueCollection();
            foreach (INIItem item in seg.Items.Values) nvc.Add(item.Name, item.Value);
            return nvc;
        }

        public void AddConfigNode(string name)
        {
            // Checking first stops a name that differs only in case from adding a second segment.
            if (FindNode(name) == null) ini.Segments.Add(name);
        }

        public string GetConfig(string section, string key, string defaultValue)
        {
            INISegment seg = FindNode(section);
            if (seg == null || !seg.Items.Contains(key)) return defaultValue;
            return seg.Items[key].Value;
        }

        public int GetConfig(string section, string key, int defaultValue)
        {
            int value;
            // Passing null as the string default makes a missing key fail TryParse and return
            // defaultValue; text such as "12abc" also falls back to it.
            return int.TryParse(GetConfig(section, key, null), out value) ? value : defaultValue;
        }

        public void SetConfig(string section, string key, string value)
        {
            INISegment seg = FindNode(section) ?? ini.Segments.Add(section);
            seg.Items[key].Value = value;
        }

        public void SetConfig(string section, string key, int value)
        {
            SetConfig(section, key, value.ToString());
        }
    }
}
