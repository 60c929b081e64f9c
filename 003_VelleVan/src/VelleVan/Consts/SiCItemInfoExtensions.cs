using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace VelleVan.Consts
{
    public static class SiCItemInfoExtensions
    {
        /// <summary>
        /// A copy that shares no object with the original, by a binary round trip; every class
        /// the data references must be Serializable.
        /// </summary>
        public static T DeepCopy<T>(this T data) where T : SiSItemInfoBase
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, data);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
