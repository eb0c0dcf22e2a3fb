/*
 * Converts objects to and from XML strings with XmlSerializer, and to and from byte arrays with
 * protobuf-net. The XML methods and the byte-array Deserialize catch failures, log them at info
 * level through Logger.Log, and return null or default. The byte-array Serialize lets exceptions
 * propagate. The public byte-array Deserialize hands the result to a callback on a thread-pool
 * task.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using ProtoBuf;
using ProtoBuf.Meta;
using ELLERIA.MT.WpfFramework.Logs;

namespace ELLERIA.MT.WpfFramework.Serialization
{
    public class SerializationHelper
    {
        static SerializationHelper()
        {
            // Runs once, before the first use of the class, and changes the default protobuf-net
            // model for the whole process. Types that offer Parse and ToString can then be
            // serialized as strings.
            RuntimeTypeModel.Default.AllowParseableTypes = true;
        }
        /// <summary>
        /// 将XML字符串反序列化为对象
        /// </summary>
        /// <param name="objAsXml">XML形式的一个符串</param>
        /// <returns>序列化程XmlSerializer的对象</returns>
        /// <exception cref="System.Exception">如果发生异常则返回null</exception>
        public static T DeserializeXML<T>(string objAsXml) where T : class
        {
            try
            {
                XmlSerializer xmlserializer = new XmlSerializer(typeof(T));
                StringReader sr = new StringReader(objAsXml);
                // With DTD processing prohibited, any input that contains a DTD throws while being
                // read, so this method returns null for it. With no resolver, external resources
                // are not fetched.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                return xmlserializer.Deserialize(XmlReader.Create(sr, settings)) as T;
            }
            catch (Exception ex)
            {
                Logger.Log.Info("Failed to deserialize!  " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 将一个对象序列化为XML串
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns>XML格式的字符串</returns>
        public static string SerializeXML<T>(T obj)
        {
            try
            {
                //序列化对象
                XmlSerializer xmlser = new XmlSerializer(typeof(T));
                StringWriter sw = new StringWriter();
                xmlser.Serialize(sw, obj);
                return sw.ToString();
            }
            catch (Exception ex)
            {
                Logger.Log.Info("Failed to serialize!  " + ex.Message);
                // Null is also what a failed call returns, so callers cannot tell a failure apart
                // from a serializer that wrote nothing.
                return null;
            }
        }

        /// <summary>
        /// 传入对象序列化
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static byte[] Serialize<T>(T item)
        {
            using (var ms = new MemoryStream())
            {
                // Unlike the XML methods, this has no catch, so protobuf-net exceptions reach the
                // caller.
                Serializer.Serialize(ms, item);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 反序列化完成后回调
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <param name="onDeserialize"></param>
        public static void Deserialize<T>(byte[] data, Action<T> onDeserialize, string entityName) where T : class
        {
            if (data == null)
            {
                Logger.Log.Debug("Deserialize(one) Fail! data = null");
                return;
            }
            var obj = Deserialize<T>(data);
            // obj is formatted with its ToString. A failed parse shows as empty here and is logged
            // separately by the inner Deserialize.
            Logger.Log.DebugFormat("Deserialize {0} [{1}]:{2}", entityName, data.Length, obj);
            // The callback runs on a thread-pool task that nobody awaits, not on the caller's
            // thread. Callbacks that touch the UI must marshal it themselves, and exceptions they
            // throw do not reach the caller. A null result skips the callback silently.
            if (obj != null && onDeserialize != null)
                Task.Factory.StartNew(() => { onDeserialize(obj); });
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        static T Deserialize<T>(byte[] data)
        {
            try
            {
                using (var stream = new MemoryStream(data))
                {
                    return Serializer.Deserialize<T>(stream);
                }
            }
            catch (Exception exc)
            {
                Logger.Log.Info("Deserialize failed:", exc);
                // Returns null for the reference types that the public overload requires.
                return default(T);
            }
        }
    }
}
