using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// Makes deep copies of object graphs by binary serialization. Every type in the graph must be
    /// [Serializable]; [NonSerialized] fields come back null on the copy.
    /// </summary>
    public static class ObjectCloner
    {
        /// <summary>
        /// Returns a deep copy of the object graph.
        /// </summary>
        public static object Clone(object obj)
        {
            using (var buffer = new MemoryStream())
            {
#pragma warning disable SYSLIB0011
                var formatter = new BinaryFormatter();
                formatter.Serialize(buffer, obj);
                buffer.Position = 0;
                return formatter.Deserialize(buffer);
#pragma warning restore SYSLIB0011
            }
        }
    }
}
