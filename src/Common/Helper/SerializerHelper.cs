/*
 * Saves an object to an XML file and reads it back, reporting failure through the return value
 * instead of an exception. Serialize returns false for a null object, a blank path or any error,
 * and it creates the target folder when needed. DeSerialize returns default(T), which is null for
 * a reference type, for a blank path, a missing file or any error, so a caller cannot tell a
 * missing file from an unreadable one. Errors are only written to Trace.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Common.Helper
{
    /// <summary>
    /// 序列化工具类
    /// </summary>
    public static class SerializerHelper
    {
        /// <summary>
        /// 序列化配置对象
        /// </summary>
        /// <typeparam name="T">配置对象类型</typeparam>
        /// <param name="obj">配置对象</param>
        /// <param name="filePath">配置文件路径</param>
        public static bool Serialize<T>(T obj, string filePath)
        {
            try
            {
                if (obj == null)
                {
                    return false;
                }
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    return false;
                }
                // A plain file name has no folder part, and is written to the current folder.
                string directory = Path.GetDirectoryName(filePath);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // The runtime type is used rather than T, so a derived object writes its own
                // members. Reading back uses typeof(T), so the file's root element must match T.
                var xs = new XmlSerializer(obj.GetType());
                // With append set to false, an existing file is overwritten; Encoding.UTF8 writes
                // a byte order mark.
                using (var sw = new StreamWriter(filePath, false, Encoding.UTF8))
                {
                    xs.Serialize(sw, obj);
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 反序列化配置文件
        /// </summary>
        /// <typeparam name="T">配置对象类型</typeparam>
        /// <param name="filePath">配置文件路径</param>
        /// <returns></returns>
        public static T DeSerialize<T>(string filePath)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    return default(T);
                }
                if (!File.Exists(filePath))
                {
                    return default(T);
                }

                using (StreamReader streamReader = new StreamReader(filePath, Encoding.UTF8))
                using (XmlReader xmlReader = XmlReader.Create(streamReader,
                    new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    var xmlSerializer = new XmlSerializer(typeof(T));
                    return (T)xmlSerializer.Deserialize(xmlReader);
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(exception.Message);
                return default(T);
            }
        }
    }
}
