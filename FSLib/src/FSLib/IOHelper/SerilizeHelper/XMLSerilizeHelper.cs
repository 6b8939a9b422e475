/*
 * Wraps XmlSerializer so that an object can be written to a file or to a MemoryStream and read
 * back as an object of a given type.
 */
using System.IO;
using System.Xml.Serialization;

namespace FSLib.IOHelper.SerilizeHelper
{
    /// <summary>
    /// XML 序列化辅助类.
    /// </summary>
    public class XMLSerilizeHelper
    {
        public static void SerilizeToFile(object ObjectToSerilize, System.Type objType, string FileName)
        {
            // A null objType falls back to the object's runtime type, so a null object then
            // throws.
            if (objType == null)
                objType = ObjectToSerilize.GetType();
            XmlSerializer fmt = new XmlSerializer(objType);
            // FileMode.Create overwrites any existing file.
            using (FileStream fs = new FileStream(FileName, FileMode.Create))
                fmt.Serialize(fs, ObjectToSerilize);
        }
        /// <summary>
        /// Xml序列化到内存流.
        /// </summary>
        public static MemoryStream SerilizeToStream(object ObjectToSerilize, System.Type objType)
        {
            if (objType == null)
                objType = ObjectToSerilize.GetType();
            XmlSerializer fmt = new XmlSerializer(objType);
            MemoryStream fs = new MemoryStream();
            fmt.Serialize(fs, ObjectToSerilize);
            // Returns the stream positioned at its end; the caller owns it, and
            // DeserilizeFromStream rewinds it before reading.
            return fs;
        }
        public static object DeserilizeFromFile(System.Type objType, string FileName)
        {
            XmlSerializer fmt = new XmlSerializer(objType);
            // FileMode.Open requires the file to exist already.
            using (FileStream fs = new FileStream(FileName, FileMode.Open))
                return fmt.Deserialize(fs);
        }

        public static object DeserilizeFromStream(System.Type objType, Stream stream)
        {
            XmlSerializer fmt = new XmlSerializer(objType);
            // Reads from the start whatever the current position is, so the stream must be
            // seekable.
            stream.Seek(0, SeekOrigin.Begin);
            return fmt.Deserialize(stream);
        }
    }
}
