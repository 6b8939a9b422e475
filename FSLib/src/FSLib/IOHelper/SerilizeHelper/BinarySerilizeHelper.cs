/*
 * Writes an object graph to a file with BinaryFormatter and reads it back. Saving creates or
 * overwrites the file and needs the object's types to be serializable; loading requires an
 * existing file and returns an object the caller must cast. Both close the stream through using
 * blocks.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace FSLib.IOHelper.SerilizeHelper
{
    public class BinarySerilizeHelper
    {
        /// <summary>
        /// 将对象序列化到文件
        /// </summary>
        /// <param name="ObjectToSerilize">要排序化的对象</param>
        /// <param name="FileName">保存文件名</param>
        public static void SerilizeToFile(object ObjectToSerilize, string FileName)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (FileStream fs = new FileStream(FileName, FileMode.Create))
                formatter.Serialize(fs, ObjectToSerilize);
        }
        /// <summary>
        /// 从文件中加载并反序列化类
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <returns></returns>
        public static object DeserilizeFromFile(string FileName)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (FileStream fs = new FileStream(FileName, FileMode.Open))
                return formatter.Deserialize(fs);
        }
    }
}
