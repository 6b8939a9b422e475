/*
 * Holds an INI file in memory as named segments, each holding named items, and reads or writes it
 * as text. INIFile owns one INISegments table, and each INISegment owns one INIItems table; both
 * tables are DictionaryBase hashtables keyed by name, compared case-sensitively. Load records the
 * path, clears the segments and rebuilds them from the file, and Save writes to that recorded
 * path, so Load must run first. Reading an absent segment or item through an indexer creates and
 * stores it.
 */
using System;
using System.Collections;
using System.IO;

namespace FSLib.IOHelper
{
    public class INISegments:System.Collections.DictionaryBase
    {
        INIFile __Owner;
        public INISegments(INIFile o)
        {
            this.__Owner=o;
        }
        public INIFile Owner
        {
            get
            {
                return __Owner;
            }
        }
        
        /// <summary>
        /// A segment whose name is already present is ignored, not replaced.
        /// </summary>
        public void Add(INISegment o)
		{
			if(!this.Dictionary.Contains(o.Name))
                Dictionary.Add(o.Name,o);
		}

        /// <summary>
        /// Returns the existing segment for a known name, so repeated headers in a file merge into
        /// one segment.
        /// </summary>
        public INISegment Add(string vName)
        {
            if(Dictionary.Contains(vName)) return (INISegment)Dictionary[vName];
            INISegment o=new INISegment(this,vName);
            Dictionary.Add(vName,o);
            return o;
        }
        public System.Collections.ICollection Keys
        {
            get
            {
                return Dictionary.Keys;
            }
        }
        public System.Collections.ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }
        /// <summary>
        /// Reading an absent name adds an empty segment, which Save will then write out as a bare
        /// header.
        /// </summary>
        public INISegment this[string vName]
        {
            get
            {
                if (!Dictionary.Contains(vName)) return (Add(vName));
                return (INISegment)Dictionary[vName];
            }
        }
        public bool Contains(string vName)
        {
            return Dictionary.Contains(vName);
        }
    }
    public class INIItems:System.Collections.DictionaryBase
    {
        INISegment __Owner;
        public INIItems(INISegment o)
        {
            this.__Owner=o;
        }
        public INISegment Owner
        {
            get
            {
                return __Owner;
            }
        }
        /// <summary>
        /// An item whose name is already present is ignored, not replaced.
        /// </summary>
        public void Add(INIItem o)
        {
            if(!this.Dictionary.Contains(o.Name))
                this.Dictionary.Add(o.Name,o);
        }
        public bool Contains(string vName)
        {
            return Dictionary.Contains(vName);
        }
        public System.Collections.ICollection Keys
        {
            get
            {
                return Dictionary.Keys;
            }
        }
        public System.Collections.ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }
        /// <summary>
        /// An existing item comes back with its value untouched, so during Load the first of "a=1"
        /// and "a=2" wins and a stays "1"; to change a value, set Value on the returned item.
        /// </summary>
        public INIItem Add(string vName,string vValue)
        {
            if(Dictionary.Contains(vName)) return (INIItem)Dictionary[vName];
            INIItem o=new INIItem(this,vName,vValue);
            Add(o);
            return o;
        }
        public INIItem this[string vName]
        {
            get
            {
                // An absent name is added with an empty value, so Save writes it as "name=".
                if(Dictionary.Contains(vName)) return (INIItem)Dictionary[vName];
                return Add(vName,"");
            }
        }
    }
    /// <summary>
    /// An INI file: segments (INISegment), each holding items (INIItem).
    /// </summary>
    public class INIFile
    {
        INISegments __Segments;
        /// <summary>
        /// Path given to Load; Save writes to it.
        /// </summary>
        string __FileName;
        public INIFile()
        {
            __Segments = new INISegments(this);
        }
        public INISegments Segments
        {
            get
            {
                return __Segments;
            }
        }
        /// <summary>
        /// Reads "[segment]" and "name=value" lines; lines starting with ';' or '#' are comments.
        /// A missing file leaves the segments empty.
        /// </summary>
        public void Load(string vFileName)
        {
            // The path is kept even when the file does not exist, so a later Save creates the
            // file.
            __FileName = vFileName;
            __Segments.Clear();
            if (!File.Exists(vFileName)) return;
            INISegment seg = null;
            foreach (string l in File.ReadAllLines(vFileName))
            {
                string line = l.Trim();
                if (line.Length == 0 || line[0] == ';' || line[0] == '#') continue;
                // Lines before the first header, and lines whose '=' is missing or at position 0,
                // are dropped; " Port = 80 " becomes item "Port" with value "80".
                int eq = line.IndexOf('=');
                // The header test comes first, so "[a=b]" is a segment name; "[ Main ]" gives
                // segment "Main" after the inner Trim.
                if (line[0] == '[' && line.EndsWith("]"))
                    seg = __Segments.Add(line.Substring(1, line.Length - 2).Trim());
                else if (seg != null && eq > 0)
                    seg.Items.Add(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
            }
        }
        /// <summary>
        /// Writes the segments back to the file that was loaded.
        /// </summary>
        public void Save()
        {
            // The file is overwritten from the tables, so comment lines skipped by Load are not
            // written back, and segments and items come out in hashtable enumeration order.
            using (StreamWriter sw = new StreamWriter(__FileName))
            {
                foreach (INISegment seg in __Segments.Values)
                {
                    sw.WriteLine("[" + seg.Name + "]");
                    foreach (INIItem item in seg.Items.Values)
                        sw.WriteLine(item.Name + "=" + item.Value);
                    // A blank line follows each segment.
                    sw.WriteLine();
                }
            }
        }
    }
    public class INISegment
    {
        string __Name;
        INIItems __Items;
        public INISegment(INISegments o, string vName)
        {
            __Name = vName;
            __Items = new INIItems(this);
        }
        public string Name
        {
            get
            {
                return __Name;
            }
        }
        public INIItems Items
        {
            get
            {
                return __Items;
            }
        }
    }
    public class INIItem
    {
        string __Name;
        public INIItem(INIItems o, string vName, string vValue)
        {
            __Name = vName;
            Value = vValue;
        }
        public string Name
        {
            get
            {
                return __Name;
            }
        }
        /// <summary>
        /// A public field, so a value can be changed in place before Save.
        /// </summary>
        public string Value;
    }
}
