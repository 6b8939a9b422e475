/*
 * Lets XmlSerializer write and read a generic dictionary by implementing IXmlSerializable.
 * WriteXml writes each entry as a Key element and then a Value element, each wrapping the item
 * serialized by its own XmlSerializer. ReadXml walks the same pairs back and adds them to the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FSLib.IOHelper.SerilizeHelper
{
    /// <summary>
    /// 表示一个符合NET1.0的XML序列化的字典类,此类提供对字典的序列化功能
    /// </summary>
    [XmlRoot("GenericDictionary")]
    public class SerializableDictionary<TKey, TValue>: Dictionary<TKey, TValue>, IXmlSerializable
    {
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotSupportedException();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlSerializer keySerializer=new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer=new XmlSerializer(typeof(TValue));

            // An empty wrapper element has no content or end tag, so after Read the method returns
            // and the dictionary is left unchanged.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                reader.ReadStartElement("Key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("Value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                // Add throws on a duplicate key; read entries are added to whatever the dictionary
                // already holds.
                this.Add(key, value);
                // MoveToContent skips whitespace, so the loop test sees either the next Key start
                // tag or the wrapper's end tag.
                reader.MoveToContent();
            }
            // Consumes the wrapper's end tag, leaving the reader after the dictionary as
            // XmlSerializer expects.
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Keys and values are written in the dictionary's enumeration order, one Key/Value
            // element pair per entry.
            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("Key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();
                writer.WriteStartElement("Value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();
            }
        }
    }
}
