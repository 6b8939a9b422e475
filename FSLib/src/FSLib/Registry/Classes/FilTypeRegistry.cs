/*
 * Reads and writes Windows file-association data under HKEY_CLASSES_ROOT.
 * FileExtensionRegistryInfo mirrors an extension key such as ".txt", and FileTypeRegistryInfo
 * mirrors the type key that an extension's default value names. Each class's string constructor
 * loads one key and throws its own not-found exception when the key is absent; the static
 * FilTypeRegistry getters turn any failure into null. The write methods open the key, or create it
 * if missing, then push the object's fields back: empty or null fields delete the matching value
 * or subtree, and the keyed collections replace what is in the registry. The usual flow is to read
 * an object, change its properties, then write it back.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace FSLib.Registry.Classes
{
    using Registry = Microsoft.Win32.Registry;
   public class FilTypeRegistry
    {
        /// <summary>
        /// 从全局类Classes节点读取指定文件扩展名的注册信息。
        /// 文件扩展名应以点开头，如“.jpg”,“.txt”。
        /// 若指定的扩展名在注册表中不存在，则返回null。
        /// </summary>
        /// <param name="ext"></param>
        /// <returns></returns>
        public static FileExtensionRegistryInfo GetFileExtensionInfoByExt(string ext)
        {
            // Any exception from the constructor becomes null, not just the not-found exception
            // but also registry access errors or a null argument, so a caller cannot tell a
            // missing extension from a failed read.
            try
            {
                return new FileExtensionRegistryInfo(ext);
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 写文件关联信息到注册表
        /// </summary>
        /// <param name="feri"></param>
        public static void WriteFileExtensionInfo(FileExtensionRegistryInfo feri)
        {
            // A null argument throws NullReferenceException here; write errors are not caught,
            // unlike the getters.
            feri.WriteToSystemRegistry();
        }


        //从注册表中读取文件类型关联信息。
        public static FileTypeRegistryInfo GetFileTypeInfoByTypeName(string name)
        {
            try
            {
                return new FileTypeRegistryInfo(name);
            }
            catch (Exception)
            {

                return null;
            }
        }

        //写文件类型关联信息到注册表
        public static void WriteFileTypeInfo(FilTypeRegistry.FileTypeRegistryInfo ftri)
        {
            ftri.WriteToRegistry();
        }

        /// <summary>
        /// 文件扩展名注册信息未找到时引发的异常
        /// </summary>
        public class FileExtensionRegistryInfoNotFoundException : System.Exception
        {
            public FileExtensionRegistryInfoNotFoundException(string extensionName)
                : base("文件扩展名: " + extensionName + " 未找到相关信息")
            {
            }
        }

        public class FileExtensionRegistryInfo
        {
            public FileExtensionRegistryInfo()
            { }
            public FileExtensionRegistryInfo(string extension)
            {
                // Normalizes the extension so "jpg" and ".jpg" both become ".jpg"; a null
                // extension throws NullReferenceException at this call.
                if (!extension.StartsWith("."))
                {
                    extension = "." + extension;
                }
                this.FileExtensionName = extension;
                // Opened read-only, because this constructor only reads; writing goes through
                // WriteToSystemRegistry, which reopens the key as writable.
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension);
                if (key == null)
                    throw new FileExtensionRegistryInfoNotFoundException(extension);

                // The key's default value is the type class name that FileTypeRegistryInfo takes
                // as its name; "as string" yields null if the value is stored as a non-string
                // kind, such as a DWORD.
                this.FileTypeClassName = key.GetValue(string.Empty, string.Empty) as string;

                this.OpenWithProgIds = new List<string>();
                // Prog IDs are stored as value names under OpenWithProgIds, so only the names are
                // collected and the value data is ignored.
                RegistryKey sub = key.OpenSubKey("OpenWithProgIds");
                if (sub != null)
                {
                    string[] valuenames = sub.GetValueNames();
                    foreach (string valuename in valuenames)
                    {
                        this.OpenWithProgIds.Add(valuename);
                    }
                    sub.Close();
                }

                this.OpenWithProgList = new List<string>();
                // OpenWithList holds one subkey per program, so here the subkey names are
                // collected, not the value names.
                sub = key.OpenSubKey("OpenWithList");
                if (sub != null)
                {
                    string[] subnames = sub.GetSubKeyNames();
                    foreach (string subname in subnames)
                    {
                        this.OpenWithProgList.Add(subname);
                    }
                    sub.Close();
                }

                // Missing values read as empty strings, which the write path treats as "delete
                // this value".
                this.PerceivedType = key.GetValue("PerceivedType", string.Empty) as string;
                this.ContentType = key.GetValue("Content Type", string.Empty) as string;
                // PersistentHandler is a subkey whose default value holds the handler; a missing
                // subkey is recorded as empty.
                sub = key.OpenSubKey("PersistentHandler");
                if (sub == null)
                {
                    this.PersistentHandler = string.Empty;
                }
                else
                {
                    this.PersistentHandler = sub.GetValue(string.Empty, string.Empty) as string;
                    sub.Close();
                }
                key.Close();
            }

            public string FileExtensionName { get; set; }

            public string FileTypeClassName { get; set; }

            public List<string> OpenWithProgList { get; set; }

            public string PerceivedType { get; set; }

            public string ContentType { get; set; }

            public List<string> OpenWithProgIds { get; set; }

            public string PersistentHandler { get; set; }

            /// <summary>
            /// Makes the extension key match the object: each property either sets its value or
            /// subkey or removes it when empty or null.
            /// </summary>
            public static void WriteToSystemRegistry(FileExtensionRegistryInfo feri)
            {
                // Opened writable because every branch below changes values or subkeys; it is
                // created with ReadWriteSubTree when the extension is new.
                RegistryKey root = Registry.ClassesRoot.OpenSubKey(feri.FileExtensionName, true);
                if (root == null)
                    root = Registry.ClassesRoot.CreateSubKey(feri.FileExtensionName, RegistryKeyPermissionCheck.ReadWriteSubTree);
                // FileTypeClassName must not be null here, because RegistryKey.SetValue rejects a
                // null value with ArgumentNullException.
                root.SetValue(string.Empty, feri.FileTypeClassName);
                // A null or empty list removes the whole OpenWithList subtree via
                // RegHelper.DeleteSubKeyTree.
                if (feri.OpenWithProgList == null || feri.OpenWithProgList.Count == 0)
                {
                    RegHelper.DeleteSubKeyTree(root, "OpenWithList");
                }
                else
                {
                    RegistryKey keyOWPL = root.OpenSubKey("OpenWithList", true);
                    if (keyOWPL == null)
                        keyOWPL = root.CreateSubKey("OpenWithList", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    // Only missing program subkeys are created; subkeys already in OpenWithList
                    // but absent from the list are left in place, unlike the OpenWithProgIds
                    // handling below.
                    foreach (string owpstr in feri.OpenWithProgList)
                    {
                        RegistryKey subkey = keyOWPL.OpenSubKey(owpstr);
                        if (subkey == null)
                            keyOWPL.CreateSubKey(owpstr).Close();
                        else
                            subkey.Close();
                    }
                    keyOWPL.Close();
                }

                if (string.IsNullOrEmpty(feri.PerceivedType))
                {
                    root.DeleteValue("PerceivedType", false);
                }
                else
                {
                    root.SetValue("PerceivedType", feri.PerceivedType);
                }

                if (string.IsNullOrEmpty(feri.ContentType))
                {
                    root.DeleteValue("Content Type", false);
                }
                else
                {
                    root.SetValue("Content Type", feri.ContentType);
                }

                if (feri.OpenWithProgIds == null || feri.OpenWithProgIds.Count == 0)
                {
                    RegHelper.DeleteSubKeyTree(root, "OpenWithProgIds");
                }
                else
                {
                    RegistryKey keyOWPI = root.OpenSubKey("OpenWithProgIds", true);
                    if (keyOWPI == null)
                    {
                        keyOWPI = root.CreateSubKey("OpenWithProgIds", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    }
                    foreach (string owpistr in feri.OpenWithProgIds)
                    {
                        // Each prog ID becomes an empty-string value, the same shape the
                        // constructor reads back as a name.
                        keyOWPI.SetValue(owpistr, string.Empty);
                    }
                    // After the adds, values not in the list are removed, so OpenWithProgIds ends
                    // up holding exactly the listed names; for example, the list ["A"] over stored
                    // values A and B leaves only A.
                    foreach (string valuename in keyOWPI.GetValueNames())
                    {
                        if (!feri.OpenWithProgIds.Contains(valuename))
                            keyOWPI.DeleteValue(valuename, false);
                    }
                    keyOWPI.Close();

                }

                // PersistentHandler is kept as a subkey with a default value, matching how the
                // constructor reads it.
                if (string.IsNullOrEmpty(feri.PersistentHandler))
                {
                    RegHelper.DeleteSubKeyTree(root, "PersistentHandler");
                }
                else
                {
                    RegistryKey keyPH = root.OpenSubKey("PersistentHandler", true);
                    if (keyPH == null)
                    {
                        keyPH = root.CreateSubKey("PersistentHandler", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    }
                    keyPH.SetValue(string.Empty, feri.PersistentHandler);
                    keyPH.Close();
                }

                root.Close();
            }
            /// <summary>
            /// 将文件扩展关联信息写入到系统注册表
            /// </summary>
            public void WriteToSystemRegistry()
            {
                // Instance shortcut that writes this object through the static overload.
                WriteToSystemRegistry(this);
            }
        }




        /// <summary>
        /// 文件类型未找到时引发的异常
        /// </summary>
        public class FileTypeRegistryInfoNotFoundException : Exception
        {
            public FileTypeRegistryInfoNotFoundException(string typename)
                : base("文件类型: " + typename + " 未能找到.")
            { }
        }

        public class FileTypeRegistryInfo
        {
            public string TypeName { get; set; }

            public string TypeDescription { get; set; }

            public string DefaultIcon { get; set; }

            public Dictionary<string, string> ContextMenuHandlers { get; set; }

            public string IconHandler { get; set; }


            public string CLSID { get; set; }

            public Dictionary<string, ShellActionInfo> Shell { get; set; }

            public string DefaultShell { get; set; }

            public string CurVer { get; set; }

            public FileTypeRegistryInfo()
            { }
            /// <summary>
            /// 用指定的文件类型名称初始化一个文件类型关联信息对象，
            /// 如果指定的文件类型名字在注册表中不存在，则引发异常
            /// </summary>
            /// <param name="name"></param>
            public FileTypeRegistryInfo(string name)
            {
                // Opened read-only; WriteToRegistry reopens the key as writable.
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(name, false);
                if (key == null)
                    throw new FileTypeRegistryInfoNotFoundException(name);

                this.TypeName = name;
                // The type key's default value is the human-readable description.
                this.TypeDescription = key.GetValue(string.Empty, string.Empty) as string;

                RegistryKey keyDI = key.OpenSubKey("DefaultIcon");
                if (keyDI == null)
                {
                    this.DefaultIcon = string.Empty;
                }
                else
                {
                    this.DefaultIcon = keyDI.GetValue(string.Empty, string.Empty) as string;
                    keyDI.Close();
                }

                // CLSID is read as a named value on the type key itself, not as a subkey.
                this.CLSID = key.GetValue("CLSID", string.Empty) as string;

                // The icon handler sits two levels down, under ShellEx\IconHandler, and its
                // default value holds the handler.
                RegistryKey keyII = key.OpenSubKey(@"ShellEx\IconHandler");
                if (keyII == null)
                {
                    this.IconHandler = string.Empty;
                }
                else
                {
                    this.IconHandler = keyII.GetValue(string.Empty, string.Empty) as string;
                    keyII.Close();
                }

                // CurVer's default value is read the same way as DefaultIcon; a missing subkey
                // gives an empty string.
                RegistryKey keyCV = key.OpenSubKey("CurVer");
                if (keyCV == null)
                    this.CurVer = string.Empty;
                else
                {
                    this.CurVer = keyCV.GetValue(string.Empty, string.Empty) as string;
                    keyCV.Close();
                }
                // Maps each ContextMenuHandlers subkey name to that subkey's default value;
                // registry subkey names are unique within a key, so Add does not meet a duplicate
                // here.
                ContextMenuHandlers = new Dictionary<string, string>();
                RegistryKey keyCMH = key.OpenSubKey(@"ShellEx\ContextMenuHandlers");
                if (keyCMH != null)
                {
                    string[] subkeys = keyCMH.GetSubKeyNames();
                    foreach (string subkey in subkeys)
                    {
                        RegistryKey handlerKey = keyCMH.OpenSubKey(subkey);
                        this.ContextMenuHandlers.Add(subkey, handlerKey.GetValue(string.Empty, string.Empty) as string);
                        handlerKey.Close();
                    }
                    keyCMH.Close();
                }

                // Always created, even when there is no Shell key, so callers can test Count
                // without checking for null.
                Shell = new Dictionary<string, FilTypeRegistry.FileTypeRegistryInfo.ShellActionInfo>();

                RegistryKey keyShell = key.OpenSubKey("Shell");
                if (keyShell != null)
                {
                    // DefaultShell is assigned only when a Shell key exists; otherwise it keeps
                    // its default of null, not an empty string.
                    this.DefaultShell = keyShell.GetValue(string.Empty, string.Empty) as string;

                    string[] subkeys = keyShell.GetSubKeyNames();
                    foreach (string subkey in subkeys)
                    {
                        RegistryKey subkeyKey = keyShell.OpenSubKey(subkey);
                        ShellActionInfo info = new ShellActionInfo();
                        info.ActionName = subkey;
                        // Any LegacyDisable value marks the verb disabled, whatever it holds; the
                        // write path stores an empty string for it.
                        info.IsDisabled = subkeyKey.GetValue("LegacyDisable", null) != null;
                        // Case-insensitive match against the Shell key's default value, so a
                        // default of "Open" marks the "open" verb; an empty default marks no verb.
                        info.IsDefault = string.Equals(subkey, this.DefaultShell, StringComparison.OrdinalIgnoreCase);
                        info.ActionDescription = subkeyKey.GetValue(string.Empty, string.Empty) as string;
                        // The command line is the default value of the verb's Command subkey; a
                        // missing subkey gives an empty string.
                        RegistryKey commandKey = subkeyKey.OpenSubKey("Command");
                        if (commandKey != null)
                        {
                            info.ActionCommand = commandKey.GetValue(string.Empty, string.Empty) as string;
                            commandKey.Close();
                        }
                        else
                        {
                            info.ActionCommand = string.Empty;
                        }
                        // The same variable is reused for the DropTarget subkey, read the same way
                        // as Command.
                        commandKey = subkeyKey.OpenSubKey("DropTarget");
                        if (commandKey != null)
                        {
                            info.DropTarget = commandKey.GetValue(string.Empty, string.Empty) as string;
                            commandKey.Close();
                        }
                        else
                        {
                            info.DropTarget = string.Empty;
                        }
                        Shell.Add(subkey, info);
                        subkeyKey.Close();
                    }
                    keyShell.Close();
                }

                key.Close();
            }




            /// <summary>
            /// Describes one verb under the type's Shell key, as read by the constructor and
            /// written back by WriteToRegistry.
            /// </summary>
            public class ShellActionInfo
            {
                public string ActionName { get; set; }

                public string ActionDescription { get; set; }

                public string ActionCommand { get; set; }

                public string DropTarget { get; set; }

                public bool IsDisabled { get; set; }

                public bool IsDefault { get; set; }

                public override string ToString()
                {
                    // Builds a display label, for example a default, enabled verb "open" with an
                    // empty description gives "[默认] open"; the description replaces the name when
                    // it is present.
                    return (IsDefault ? "[默认]" : string.Empty)
                        + (IsDisabled ? "[已禁用]" : string.Empty)
                        + " "
                        + (string.IsNullOrEmpty(this.ActionDescription) ? this.ActionName : ActionDescription);
                }
            }

            /// <summary>
            /// 将文件类型关联信息写入到系统注册表
            /// </summary>
            public void WriteToRegistry()
            {
                WriteToRegistry(this);
            }

            /// <summary>
            /// 将文件类型关联信息写入到系统注册表
            /// </summary>
            /// <param name="ftri"></param>
            public static void WriteToRegistry(FileTypeRegistryInfo ftri)
            {
                // Opened writable or created, like the extension key in WriteToSystemRegistry.
                RegistryKey rootKey = Registry.ClassesRoot.OpenSubKey(ftri.TypeName, true);
                if (rootKey == null)
                    rootKey = Registry.ClassesRoot.CreateSubKey(ftri.TypeName, RegistryKeyPermissionCheck.ReadWriteSubTree);
                // TypeDescription must be non-null, since SetValue rejects null; an object built
                // with the parameterless constructor has to set it first.
                rootKey.SetValue(string.Empty, ftri.TypeDescription);
                if (string.IsNullOrEmpty(ftri.CLSID))
                    rootKey.DeleteValue("CLSID", false);
                else
                    rootKey.SetValue("CLSID", ftri.CLSID);

                if(string.IsNullOrEmpty( ftri.DefaultIcon))
                {
                    RegHelper.DeleteSubKeyTree(rootKey, "DefaultIcon");
                }
                else
                {
                    RegistryKey iconKey = rootKey.OpenSubKey("DefaultIcon", true);
                    if (iconKey == null)
                        iconKey = rootKey.CreateSubKey("DefaultIcon", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    iconKey.SetValue(string.Empty, ftri.DefaultIcon);
                    iconKey.Close();
                }

                // A null or empty Shell dictionary removes the whole Shell subtree, including its
                // default verb.
                if (ftri.Shell == null || ftri.Shell.Count == 0)
                {
                    RegHelper.DeleteSubKeyTree(rootKey, "Shell");
                }
                else
                {
                    RegistryKey shellKey = rootKey.OpenSubKey("Shell", true);
                    if (shellKey == null)
                        shellKey = rootKey.CreateSubKey("Shell", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    // DefaultShell must be non-null in this branch for the same SetValue reason;
                    // after a read it is null whenever the Shell key was missing.
                    shellKey.SetValue(string.Empty, ftri.DefaultShell);

                    // Stale verbs are deleted first, then every verb in the dictionary is created
                    // or updated, so the Shell subkeys end up matching the dictionary's keys.
                    string[] subkeys = shellKey.GetSubKeyNames();
                    foreach (string subkey in subkeys)
                    {
                        if (!(ftri.Shell.ContainsKey(subkey)))
                            shellKey.DeleteSubKeyTree(subkey);
                    }

                    foreach (string subkey in ftri.Shell.Keys)
                    {
                        RegistryKey subkeyKey = shellKey.OpenSubKey(subkey, true);
                        if (subkeyKey == null)
                            subkeyKey = shellKey.CreateSubKey(subkey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                        // Null description, command or drop-target fields are written as empty
                        // strings instead of failing.
                        subkeyKey.SetValue(string.Empty, ftri.Shell[subkey].ActionDescription ?? string.Empty);
                        
                        // Command and DropTarget subkeys are always created, so a verb read with
                        // no DropTarget gains an empty DropTarget subkey after a write.
                        RegistryKey sub = subkeyKey.OpenSubKey("Command", true);
                        if (sub == null)
                            sub = subkeyKey.CreateSubKey("Command", RegistryKeyPermissionCheck.ReadWriteSubTree);
                        sub.SetValue(string.Empty, ftri.Shell[subkey].ActionCommand ?? string.Empty);
                        sub.Close();
                        sub = subkeyKey.OpenSubKey("DropTarget", true);
                        if(sub==null)
                            sub=subkeyKey.CreateSubKey("DropTarget",RegistryKeyPermissionCheck.ReadWriteSubTree);
                        sub.SetValue(string.Empty, ftri.Shell[subkey].DropTarget ?? string.Empty);
                        sub.Close();
                        // Disabled verbs get an empty LegacyDisable value, which the constructor
                        // reads back as disabled; enabled verbs have the value removed, with no
                        // error if it is already absent.
                        if (ftri.Shell[subkey].IsDisabled)
                            subkeyKey.SetValue("LegacyDisable", string.Empty);
                        else
                            subkeyKey.DeleteValue("LegacyDisable",false);

                        subkeyKey.Close();
                    }
                }

                // ShellEx is opened or created whatever the handler fields hold, so it exists
                // after any write, even when both handler branches below delete their subkeys.
                RegistryKey shellexKey = rootKey.OpenSubKey("ShellEx", true);
                if (shellexKey == null)
                    shellexKey = rootKey.CreateSubKey("ShellEx", RegistryKeyPermissionCheck.ReadWriteSubTree);

                // An empty IconHandler removes the ShellEx\IconHandler subtree; otherwise its
                // default value is set.
                if (string.IsNullOrEmpty(ftri.IconHandler))
                {
                    RegHelper.DeleteSubKeyTree(shellexKey, "IconHandler");
                }
                else
                {
                    RegistryKey iiKey = shellexKey.OpenSubKey("IconHandler", true);
                    if (iiKey == null)
                        iiKey = shellexKey.CreateSubKey("IconHandler", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    iiKey.SetValue(string.Empty, ftri.IconHandler);
                    iiKey.Close();
                }

                // A null or empty dictionary removes the ContextMenuHandlers subtree.
                if (ftri.ContextMenuHandlers == null || ftri.ContextMenuHandlers.Count == 0)
                {
                    RegHelper.DeleteSubKeyTree(shellexKey, "ContextMenuHandlers");
                }
                else
                {
                    RegistryKey cmhKey = shellexKey.OpenSubKey("ContextMenuHandlers", true);
                    if (cmhKey == null)
                        cmhKey = shellexKey.CreateSubKey("ContextMenuHandlers", RegistryKeyPermissionCheck.ReadWriteSubTree);
                    // Handlers not in the dictionary are removed before the others are written,
                    // the same replace pattern used for Shell verbs.
                    foreach (string key in cmhKey.GetSubKeyNames())
                    {
                        if (!ftri.ContextMenuHandlers.ContainsKey(key))
                            cmhKey.DeleteSubKeyTree(key);
                    }
                    foreach (string key in ftri.ContextMenuHandlers.Keys)
                    {
                        RegistryKey subKey = cmhKey.OpenSubKey(key, true);
                        if (subKey == null)
                            subKey = cmhKey.CreateSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree);
                        // Each handler's value is written as that subkey's default value, matching
                        // how the constructor reads ContextMenuHandlers.
                        subKey.SetValue(string.Empty, ftri.ContextMenuHandlers[key]);
                        subKey.Close();
                    }
                    cmhKey.Close();
                }


                // Child keys are closed before their parents, after every subkey handle above has
                // already been closed.
                shellexKey.Close();
                rootKey.Close();
            }
        }
    }
}
