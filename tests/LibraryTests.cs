/*
 * Tests of the library's helpers, one area per test: FILETIME conversion, event log writing, and
 * Windows shell calls that either throw DllNotFoundException or fall back to empty results.
 * Further areas are INI files, binary and XML serialization, CRC-32, filling objects from data
 * readers and building SQL, file type registration, digest slicing, string and number helpers, SQL
 * builders and Win32 structure sizes. Some tests change machine state: temp files, an event source
 * and entry, and registry keys under the current user and classes root. The registry keys are
 * deleted in finally blocks. Expected strings are exact outputs, so they fix spacing, quoting and
 * case.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using FSLib;
using FSLib.IOHelper;
using FSLib.IOHelper.SerilizeHelper;
using FSLib.Reflection.Data;
using FSLib.Safty;
using Xunit;

public class LibraryTests
{
    /// <summary>
    /// Returns a unique path in the temp folder, built from a new Guid in N form plus ext; the file
    /// itself is not created.
    /// </summary>
    static string TempFile(string ext = ".tmp") { return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext); }

    [Fact]
    public void DateTimeConvertRoundTripsThroughFiletime()
    {
        DateTime dt = new DateTime(2008, 1, 20, 12, 34, 56, DateTimeKind.Utc).AddTicks(0x80000000);
        var ft = DateTimeConvert.ToFILETIME(dt);
        // FILETIME counts 100 ns ticks since 1601 UTC, split into two 32-bit halves. The low half
        // is cast to uint before the OR, because a negative int would sign-extend and set all high
        // 32 bits.
        Assert.Equal(dt.ToFileTimeUtc(), ((long)ft.dwHighDateTime << 32) | (uint)ft.dwLowDateTime);
        Assert.Equal(dt, DateTimeConvert.ToDateTime(ft));
    }

    [Fact]
    public void EventLogWriteLogWritesAnEntryUnderItsSource()
    {
        string msg = "entry " + Guid.NewGuid();
        // Writes a warning with event id 7 under source FSLibTests in log FSLibTestLog. Creating a
        // new event source on Windows needs administrator rights.
        FSLib.Diagnostics.EventLog.WriteLog(msg, System.Diagnostics.EventLogEntryType.Warning, 7, "FSLibTests", "FSLibTestLog");
        Assert.Equal("FSLibTestLog", System.Diagnostics.EventLog.LogNameFromSourceName("FSLibTests", "."));
        using (var log = new System.Diagnostics.EventLog("FSLibTestLog"))
            Assert.Contains(System.Linq.Enumerable.Cast<System.Diagnostics.EventLogEntry>(log.Entries), e => e.Message == msg && e.Source == "FSLibTests" && e.EntryType == System.Diagnostics.EventLogEntryType.Warning);
    }

    [Fact]
    public void WindowsShellCallsAreMissingHereButFailSafeWhereTheyCan()
    {
        // The property dialog and file drag helper are expected to throw DllNotFoundException. The
        // icon, memory and icon-cache calls below instead return 0, empty, null or false.
        Assert.Throws<DllNotFoundException>(() => FSLib.Dialogs.SystemFun.ShowFilePropertys("a.txt"));
        Assert.Throws<DllNotFoundException>(() => new FileDrag(IntPtr.Zero));
        Assert.Equal(0, FSLib.Drawing.FileIcon.GetIconCountFromFile("a.exe"));
        Assert.Empty(FSLib.Drawing.FileIcon.GetIcons("a.exe"));
        Assert.Null(FSLib.Drawing.FileIcon.GetIcon(IntPtr.Zero, ""));
        Assert.False(FSLib.Memory.MemPlg.CollectMemory());
        Assert.False(FSLib.Memory.MemPlg.CollectMemory(System.Diagnostics.Process.GetCurrentProcess().Id));
        // Without the shell icon size value under the current user, the rebuild reports false. The
        // test then writes that value as 32 and expects success.
        Assert.False(FSLib.Misc.EnviroumentCache.RebuildIconCache());
        using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(FSLib.Misc.EnviroumentCache.UserShellIconSizeKey))
            key.SetValue(FSLib.Misc.EnviroumentCache.UserShellIconSizeKeyValue, "32");
        try
        {
            // The rebuild is expected to send exactly two broadcast messages, counted before and
            // after.
            int sent = BroadcastCount();
            Assert.True(FSLib.Misc.EnviroumentCache.RebuildIconCache());
            Assert.Equal(sent + 2, BroadcastCount());
        }
        finally { Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(FSLib.Misc.EnviroumentCache.UserShellIconSizeKey); }
    }

    /// <summary>Messages broadcast so far, from the user32 stand-in in stubs/user32.</summary>
    [DllImport("user32")]
    static extern int BroadcastCount();

    [Fact]
    public void IconStructuresHoldTheirEntries()
    {
        // idEntries is expected to follow idCount: setting the count to 2 gives two entries.
        var dir = new FSLib.Drawing.Icon.IconStruct.IconData().Header;
        dir.idCount = 2;
        Assert.Equal(2, dir.idEntries.Length);
    }

    [Fact]
    public void IniFileLoadsAndSavesSegmentsAndItems()
    {
        string path = TempFile(".ini");
        // The file mixes a ; comment line, spaces around =, a value that itself contains =, and a
        // blank line between sections.
        File.WriteAllText(path, "; comment\n[Main]\nname = value\nurl=http://a/b?c=d\n\n[Other]\nx=1\n");
        INIFile ini = new INIFile();
        ini.Load(path);
        // Spaces around = are trimmed, and the value is split from its name at the first =,
        // keeping the rest whole.
        Assert.Equal("value", ini.Segments["Main"].Items["name"].Value);
        Assert.Equal("http://a/b?c=d", ini.Segments["Main"].Items["url"].Value);
        // Section names match case-sensitively: Main is present, main is not.
        Assert.False(ini.Segments.Contains("main"));
        ini.Segments["Other"].Items["x"].Value = "2";
        ini.Segments.Add("New").Items.Add("k", "v");
        ini.Save();
        INIFile back = new INIFile();
        back.Load(path);
        Assert.Equal("2", back.Segments["Other"].Items["x"].Value);
        Assert.Equal("v", back.Segments["New"].Items["k"].Value);
        // Three sections, Main, Other and New; the comment line does not form one.
        Assert.Equal(3, back.Segments.Count);
    }

    [Serializable]
    public class Sample
    {
        public string Name;
        public int Size;
    }

    [Fact]
    public void BinarySerilizeHelperRoundTripsThroughAFile()
    {
        string path = TempFile();
        BinarySerilizeHelper.SerilizeToFile(new Sample { Name = "a", Size = 3 }, path);
        Sample back = (Sample)BinarySerilizeHelper.DeserilizeFromFile(path);
        Assert.Equal("a", back.Name);
        Assert.Equal(3, back.Size);
    }

    [Fact]
    public void XmlSerilizeHelperRoundTripsDictionariesThroughFilesAndStreams()
    {
        var d = new SerializableDictionary<string, int> { { "one", 1 }, { "two", 2 } };
        string path = TempFile(".xml");
        XMLSerilizeHelper.SerilizeToFile(d, null, path);
        var back = (SerializableDictionary<string, int>)XMLSerilizeHelper.DeserilizeFromFile(typeof(SerializableDictionary<string, int>), path);
        // xUnit compares the two dictionaries by their key and value pairs.
        Assert.Equal(d, back);
        MemoryStream ms = XMLSerilizeHelper.SerilizeToStream(new SerializableDictionary<string, int>(), null);
        // The returned stream is read back without rewinding, so the test expects it positioned at
        // its start. An empty dictionary comes back empty.
        Assert.Empty((SerializableDictionary<string, int>)XMLSerilizeHelper.DeserilizeFromStream(typeof(SerializableDictionary<string, int>), ms));
    }

    [Fact]
    public void Crc32ChecksumsAndCopiesAStream()
    {
        var crc = new FSLib.IOHelper.Zip.CRC32();
        MemoryStream copy = new MemoryStream();
        // 0xCBF43926 is the standard CRC-32 check value for the ASCII digits 1 to 9. The same call
        // also copies the bytes into copy and counts them.
        Assert.Equal(0xCBF43926u, crc.GetCrc32AndCopy(new MemoryStream(Encoding.ASCII.GetBytes("123456789")), copy));
        Assert.Equal("123456789", Encoding.ASCII.GetString(copy.ToArray()));
        Assert.Equal(9, crc.TotalBytesRead);
        // An empty stream gives 0: the register starts as all ones, and the final inversion brings
        // it back to zero when no byte is fed.
        Assert.Equal(0u, crc.GetCrc32(new MemoryStream()));
    }

    /// <summary>
    /// Property names differ in case from the column names in Rows, and Missing has no column. The
    /// filler must therefore match names ignoring case and leave absent ones untouched.
    /// </summary>
    public class Row
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime When { get; set; }
        public string Missing { get; set; }
    }

    /// <summary>
    /// Returns a fresh reader over two rows; the second row's DBNull name is expected to become
    /// null.
    /// </summary>
    static DataTableReader Rows()
    {
        DataTable t = new DataTable();
        t.Columns.Add("ID", typeof(int));
        t.Columns.Add("name", typeof(string));
        t.Columns.Add("When", typeof(DateTime));
        t.Rows.Add(5, "five", new DateTime(2008, 1, 20));
        t.Rows.Add(6, DBNull.Value, new DateTime(2008, 1, 21));
        return t.CreateDataReader();
    }

    [Fact]
    public void DataReaderFillPropertyHelperFillsObjectsAndBuildsSql()
    {
        DataTableReader dr = Rows();
        var rows = new List<Row>();
        while (dr.Read()) rows.Add((Row)DataReaderFillPropertyHelper.FillPropertyWithDataReader(dr, typeof(Row).AssemblyQualifiedName, null));
        Assert.Equal(new[] { 5, 6 }, rows.ConvertAll(x => x.Id));
        Assert.Equal("five", rows[0].Name);
        Assert.Null(rows[1].Name);
        Assert.Equal(new DateTime(2008, 1, 21), rows[1].When);
        // GetIndexes maps each column name, as written in the table, to its ordinal.
        Assert.Equal(new Dictionary<string, int> { { "ID", 0 }, { "name", 1 }, { "When", 2 } }, DataReaderFiledIndexReader.GetIndexes(Rows()));

        Row r = new Row { Id = 1, Name = "it's", When = new DateTime(2008, 1, 20), Missing = "" };
        // In the UPDATE form, strings go in single quotes with quotes doubled, and an empty string
        // becomes ''. The date sits between # signs in its current-culture ToString form, two
        // spaces come before WHERE, and the third argument is the WHERE text.
        Assert.Equal("UPDATE [t] SET [Id]=1,[Name]='it''s',[When]=#" + r.When + "#,[Missing]=''  WHERE Id=1", DataReaderFillPropertyHelper.CreateSqlStateFromObject(r, "t", "Id=1"));
        Assert.Equal("INSERT INTO [t] ([Id],[Name],[When],[Missing]) VALUES (1,'it''s',#" + r.When + "#,'')", FSLib.Reflection.SQLStatement.Builder.GetInsertStringFromObject("t", r));
        // Without a WHERE argument an INSERT is built, and a null nullable value is written as
        // NULL.
        Assert.Equal("INSERT INTO [t] ([Score]) VALUES (NULL)", DataReaderFillPropertyHelper.CreateSqlStateFromObject(new Scored(), "t"));

        // A case-sensitive table holds ID (7) and id (8) after name. The test expects Id to take 7
        // from ID, the earlier column, and column order need not match property order.
        DataTable other = new DataTable { CaseSensitive = true };
        other.Columns.Add("name", typeof(string));
        other.Columns.Add("ID", typeof(int));
        other.Columns.Add("id", typeof(int));
        other.Rows.Add("seven", 7, 8);
        DataTableReader odr = other.CreateDataReader();
        odr.Read();
        Row seven = (Row)DataReaderFillPropertyHelper.FillPropertyWithDataReader(odr, typeof(Row).AssemblyQualifiedName, null);
        Assert.Equal(7, seven.Id);
        Assert.Equal("seven", seven.Name);
        DataTableReader fromFile = Rows();
        fromFile.Read();
        // The type can also be named by its full name plus the assembly file's path, instead of an
        // assembly-qualified name with a null path.
        Assert.Equal(5, ((Row)DataReaderFillPropertyHelper.FillPropertyWithDataReader(fromFile, typeof(Row).FullName, typeof(Row).Assembly.Location)).Id);
    }

    public class Scored
    {
        public int? Score { get; set; }
    }

    [Fact]
    public void FileTypeRegistryWritesAndReadsRegistrations()
    {
        var type = new FSLib.Registry.Classes.FilTypeRegistry.FileTypeRegistryInfo
        {
            TypeName = "FSLibTest.Doc", TypeDescription = "Test document", DefaultIcon = "a.exe,1",
            DefaultShell = "open",
            Shell = new Dictionary<string, FSLib.Registry.Classes.FilTypeRegistry.FileTypeRegistryInfo.ShellActionInfo>
            {
                { "open", new FSLib.Registry.Classes.FilTypeRegistry.FileTypeRegistryInfo.ShellActionInfo { ActionDescription = "Open", ActionCommand = "a.exe \"%1\"", DropTarget = "" } },
                { "print", new FSLib.Registry.Classes.FilTypeRegistry.FileTypeRegistryInfo.ShellActionInfo { ActionCommand = "p.exe" } },
            },
        };
        // Writes a file type with two shell actions, open being the default. This and the
        // extension written next go under the classes root and are removed in finally.
        FSLib.Registry.Classes.FilTypeRegistry.WriteFileTypeInfo(type);
        var ext = new FSLib.Registry.Classes.FilTypeRegistry.FileExtensionRegistryInfo
        {
            FileExtensionName = ".fslibtest", FileTypeClassName = "FSLibTest.Doc", ContentType = "text/plain",
            OpenWithProgIds = new List<string> { "FSLibTest.Doc" }, OpenWithProgList = new List<string>(),
        };
        FSLib.Registry.Classes.FilTypeRegistry.WriteFileExtensionInfo(ext);
        try
        {
            // The extension is looked up here without its leading dot.
            var e = FSLib.Registry.Classes.FilTypeRegistry.GetFileExtensionInfoByExt("fslibtest");
            Assert.Equal("FSLibTest.Doc", e.FileTypeClassName);
            Assert.Equal("text/plain", e.ContentType);
            Assert.Equal(new[] { "FSLibTest.Doc" }, e.OpenWithProgIds);
            var t = FSLib.Registry.Classes.FilTypeRegistry.GetFileTypeInfoByTypeName("FSLibTest.Doc");
            Assert.Equal("Test document", t.TypeDescription);
            Assert.Equal("a.exe,1", t.DefaultIcon);
            // For the default action, ToString gives the default marker, a space and the
            // description. print, with no description and not the default, gives a space and its
            // key name.
            Assert.Equal("[默认] Open", t.Shell["open"].ToString());
            Assert.Equal("a.exe \"%1\"", t.Shell["open"].ActionCommand);
            Assert.Equal(" print", t.Shell["print"].ToString());
        }
        finally
        {
            FSLib.Registry.Classes.RegHelper.DeleteSubKeyTree(Microsoft.Win32.Registry.ClassesRoot, ".fslibtest");
            FSLib.Registry.Classes.RegHelper.DeleteSubKeyTree(Microsoft.Win32.Registry.ClassesRoot, "FSLibTest.Doc");
        }
        // After the keys are deleted, both lookups give null rather than throwing.
        Assert.Null(FSLib.Registry.Classes.FilTypeRegistry.GetFileExtensionInfoByExt(".fslibtest"));
        Assert.Null(FSLib.Registry.Classes.FilTypeRegistry.GetFileTypeInfoByTypeName("FSLibTest.Doc"));
    }

    [Fact]
    public void SecurityDigestsAreSlicedAndCased()
    {
        // MD5 defaults to the full 32 hex characters in upper case.
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Security.MD5("abc"));
        // BIT_16_8 takes 16 characters from offset 8 of the hex digest:
        // 900150983cd24fb0d6963f7d28e17f72 yields 3cd24fb0d6963f7d. BIT_8_24 below takes 8 from
        // offset 24, the last 8.
        Assert.Equal("3cd24fb0d6963f7d", Security.MD5("abc", Security.MD5Type.BIT_16_8, Security.EncodingOutType.Lower));
        Assert.Equal("28E17F72", Security.MD5("abc", Security.MD5Type.BIT_8_24));
        // SHA defaults to lower case, unlike MD5. BIT_8_32 below takes the last 8 of its 40 hex
        // characters, from offset 32.
        Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", Security.SHA("abc"));
        Assert.Equal("9CD0D89D", Security.SHA("abc", Security.SHAType.BIT_8_32, Security.EncodingOutType.Upper));
    }

    [Fact]
    public void ValueHelpersJoinReplaceConvertAndFix()
    {
        Assert.Equal("a,b,c", FSLib.Value.Extract.String.Join(new[] { "a", "b", "c" }, ","));
        // Join on null gives an empty string. TemplateReplace swaps each placeholder for the value
        // at the same index, and throws InvalidOperationException when given one placeholder and
        // no values.
        Assert.Equal("", FSLib.Value.Extract.String.Join(null, ","));
        Assert.Equal("Hi Bob!", FSLib.Value.Extract.String.TemplateReplace("{a} {b}!", new[] { "{a}", "{b}" }, new[] { "Hi", "Bob" }));
        Assert.Throws<InvalidOperationException>(() => FSLib.Value.Extract.String.TemplateReplace("x", new[] { "a" }, new string[0]));
        // convertToHex writes upper case without padding, 0 as 0, and -1 as sixteen F, its 64-bit
        // two's complement.
        Assert.Equal("FF", FSLib.Value.Numer.NumberHelper.convertToHex(255));
        Assert.Equal("0", FSLib.Value.Numer.NumberHelper.convertToHex(0));
        Assert.Equal("FFFFFFFFFFFFFFFF", FSLib.Value.Numer.NumberHelper.convertToHex(-1));
        // U+30B4 becomes its decimal character reference (0x30B4 = 12468), and length 0 leaves the
        // text uncut. With 7, ten letters become the first 4 plus ..., 7 characters in all.
        Assert.Equal("&#12468;x", FSLib.Value.String.Special.StringBugFix.FixJpSpecWordsForSearch("\u30B4x", 0));
        Assert.Equal("abcd...", FSLib.Value.String.Special.StringBugFix.FixJpSpecWordsForSearch("abcdefghij", 7));
        // The conversions reinterpret bits: uint.MaxValue becomes -1, and short -1 becomes 65535.
        Assert.Equal(-1, ValueConvert.ToInt32(uint.MaxValue));
        Assert.Equal(ushort.MaxValue, ValueConvert.ToUInt16((short)-1));
    }

    [Fact]
    public void EncodeEscapesScriptsSqlAndTags()
    {
        // Backslash is doubled, both quote kinds get a backslash, and </ becomes <\/. CR LF
        // becomes the two characters backslash and n.
        Assert.Equal("a\\\\b\\'c<\\/d\\\"e\\n", FSLib.Value.String.Encode.ShowScriptString("a\\b'c</d\"e\r\n"));
        Assert.Equal("it''s", FSLib.Value.String.Encode.SqlEncode("it's"));
        // The < before script becomes &lt;, and the o that starts onclick becomes &#111;.
        Assert.Equal("&lt;script &#111;nclick=", FSLib.Value.String.Encode.RemoveLimitHTMLTags("<script onclick="));
        Assert.Equal("1-x", FSLib.Value.String.Encode.Join(new object[] { 1, "x" }, "-"));
        Assert.Equal("-x", FSLib.Value.String.Encode.Join(new object[] { "", "x" }, "-"));
        // With false, XORObO returns the XORed text, and a second pass with the same key restores
        // it. Without the flag it returns the MD5 of that XORed text.
        string xored = FSLib.Value.String.Encode.XORObO("abc", "k", false);
        Assert.Equal("abc", FSLib.Value.String.Encode.XORObO(xored, "k", false));
        Assert.Equal(Security.MD5(xored), FSLib.Value.String.Encode.XORObO("abc", "k"));
        // Topic_Enc escapes first and cuts afterwards: ab'cdefgh becomes ab\'cdefgh, whose first 4
        // characters plus ... make the 7 asked for. a</bcdefgh is cut the same way after </
        // becomes <\/.
        Assert.Equal("ab\\'...", FSLib.Value.String.Encode.Topic_Enc("ab'cdefgh", 7));
        Assert.Equal("a<\\/script>b", FSLib.Value.String.Encode.Topic_Enc("a</script>b"));
        Assert.Equal("a<\\/...", FSLib.Value.String.Encode.Topic_Enc("a</bcdefgh", 7));
    }

    [Fact]
    public void OtherMakesRandomStringsAndMasksAddresses()
    {
        // The default is 4 digits. CharactersOnly with UpperCase still allows digits, as the
        // pattern accepts.
        Assert.Matches("^[0-9]{4}$", FSLib.Value.String.Other.GetRandomString());
        Assert.Matches("^[A-Z0-9]{20}$", FSLib.Value.String.Other.GetRandomString(20, FSLib.Value.String.Other.ContentType.CharactersOnly, FSLib.Value.String.Other.OutType.UpperCase));
        // The last two octets are masked. 3232235778 = 192*2^24 + 168*2^16 + 1*256 + 2 is the same
        // address as a number, and false turns masking off. Text that is not IPv4, such as ::1,
        // gives all stars.
        Assert.Equal("192.168.*.*", FSLib.Value.String.Other.IPMask("192.168.1.2"));
        Assert.Equal("192.168.*.*", FSLib.Value.String.Other.IPMask(3232235778d));
        Assert.Equal("192.168.1.2", FSLib.Value.String.Other.IPMask(3232235778d, false));
        Assert.Equal("*.*.*.*", FSLib.Value.String.Other.IPMask("::1"));
    }

    [Fact]
    public void SqlBuildersWriteEachColumnTypeByItsRule()
    {
        var u = new FSLib.Web.SqlHelper.SQLBuilder.Update("t", "id=1");
        u.AddElement("n", 5).AddElement("s", "a'b").AddElement("on", true).AddElement("when").AddStringElement("short", "abcdef", 3)
            .AddElement("e", "n+1", FSLib.Web.SqlHelper.SQLBuilder.SQLBuilderBase.ColType.Eval).AddElement("N", 6);
        // Numbers go in bare, strings quoted with doubled quotes, true as 1, and a name without a
        // value as Now(). AddStringElement cuts abcdef to 3 characters, and Eval writes its text
        // raw. N after n is dropped, so keys match ignoring case and the first value stays.
        Assert.Equal("UPDATE [t] SET [n]=5,[s]='a''b',[on]=1,[when]=Now(),[short]='abc',[e]=n+1  WHERE id=1", u.GetSQL());
        // RemoveKey matches e ignoring case and returns the builder. With AutoChangeSpecChar off,
        // quotes are no longer doubled, so escaping happens when the SQL is produced, not when a
        // value is added.
        u.RemoveKey("E").AutoChangeSpecChar = false;
        Assert.False(u.IsElementExist("e"));
        Assert.Contains("[s]='a'b'", u.ToString());
        // ToString gives the same text as GetSQL, and the WHERE text is copied as given, braces
        // included.
        Assert.Equal("UPDATE [t] SET [n]=1  WHERE s='{x}'", new FSLib.Web.SqlHelper.SQLBuilder.Update("t", "s='{x}'").AddElement("n", 1).ToString());
        var i = new FSLib.Web.SqlHelper.SQLBuilder.SqlInsert("t");
        System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        // Under de-DE, the date follows the current culture's DateTime.ToString, as the expected
        // text does, while 1.5 keeps its dot rather than a comma.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            i.AddElement("d", new DateTime(2008, 1, 20)).AddElement("x", 1.5);
            Assert.Equal("INSERT INTO [t] ([d],[x]) VALUES (#" + new DateTime(2008, 1, 20) + "#,1.5)", i.GetSQL());
        }
        finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        var m = new FSLib.Web.SqlHelper.SQLBuilder.MultiSQLBuilder();
        m.AppendVarDeclare("n int");
        m.AppendSQL(i.GetSQL());
        // A variable declaration is prefixed with Declare @, and each part is followed by two line
        // breaks.
        Assert.Equal("Declare @n int" + Environment.NewLine + Environment.NewLine + i.GetSQL() + Environment.NewLine + Environment.NewLine, m.GetSQL());
    }

    [Fact]
    public void Win32StructuresHaveTheirNativeSizes()
    {
        // On 32-bit this is 8 + 8 + 4 = 20 bytes; on 64-bit it is 8 + 16 + 4 + 4 padding = 32.
        Assert.Equal(8 + 2 * IntPtr.Size + 4 + (IntPtr.Size == 8 ? 4 : 0), Marshal.SizeOf(typeof(FSLib.Win32API.MOUSEHOOKSTRUCT)));
        // BITMAP is 24 or 32 bytes, and SHELLEXECUTEINFO 60 or 112, for a 32-bit or 64-bit
        // process.
        Assert.Equal(IntPtr.Size == 8 ? 32 : 24, Marshal.SizeOf(typeof(FSLib.Win32API.BITMAP)));
        Assert.Equal(IntPtr.Size == 8 ? 112 : 60, Marshal.SizeOf(typeof(FSLib.Dialogs.SystemFun.SHELLEXECUTEINFO)));
    }
}
