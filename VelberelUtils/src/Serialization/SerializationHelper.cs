using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;

namespace Velberel.Utils.Serialization
{
    /// <summary>
    /// Xml, binary and structure serialization helpers.
    /// A "custom" xml holds a list of byte records, base64 encoded, under an element:
    /// &lt;elementName&gt;&lt;ITEM&gt;...&lt;/ITEM&gt;...&lt;/elementName&gt;.
    /// </summary>
    public static class SerializationHelper
    {
        private const string ITEM_ELEMENT = "ITEM";

        #region Xml

        public static void XMLSerialize<T>(T obj, string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(typeof(T)).Serialize(fs, obj);
            }
        }

        public static T XMLDeSerialize<T>(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return XMLDeSerialize<T>(fs);
            }
        }

        public static T XMLDeSerialize<T>(Stream stream)
        {
            if (typeof(T) == typeof(XmlDocument))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(stream);
                return (T)(object)doc;
            }
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        #endregion

        #region Custom xml of byte records

        public static XmlDocument XmlCustomSerialize(List<byte[]> data, string elementName)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(elementName);
            doc.AppendChild(root);
            foreach (byte[] item in data)
            {
                XmlElement node = doc.CreateElement(ITEM_ELEMENT);
                node.InnerText = Convert.ToBase64String(item);
                root.AppendChild(node);
            }
            return doc;
        }

        public static void XMLCustomSerialize(List<byte[]> data, string fileName, string elementName)
        {
            XmlCustomSerialize(data, elementName).Save(fileName);
        }

        /// <summary>
        /// Reads the records under the first element of the given name; an absent element gives an empty list.
        /// </summary>
        public static List<byte[]> XMLCustomDeSerialize(XmlDocument doc, string elementName)
        {
            List<byte[]> data = new List<byte[]>();
            XmlNodeList elements = doc.GetElementsByTagName(elementName);
            if (elements.Count > 0)
            {
                foreach (XmlNode node in elements[0].ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        data.Add(Convert.FromBase64String(node.InnerText));
                    }
                }
            }
            return data;
        }

        public static List<byte[]> XMLCustomDeSerialize(string fileName, string elementName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            return XMLCustomDeSerialize(doc, elementName);
        }

        #endregion

        #region Binary

        public static void BinaryFileSerialize<T>(T obj, string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(fs, obj);
            }
        }

        public static T BinaryFileDeSerialize<T>(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return BinaryDeSerialize<T>(fs);
            }
        }

        public static T BinaryDeSerialize<T>(Stream stream)
        {
            return (T)new BinaryFormatter().Deserialize(stream);
        }

        #endregion

        #region Structures

        public static byte[] SerializeStruct<T>(T obj) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            byte[] bytes = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(obj, ptr, false);
                Marshal.Copy(ptr, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return bytes;
        }

        public static T DeserializeStruct<T>(byte[] bytes) where T : struct
        {
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }

        #endregion
    }
}
