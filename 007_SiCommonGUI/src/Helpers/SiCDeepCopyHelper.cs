/*
 * Deep-clones an object graph by serializing it with BinaryFormatter into memory and reading it
 * back, so T and everything it references must be serializable.
 */
using VelleVan.MVP;
using System.IO;
// Include for BinaryFormatter
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;

namespace SiCommonGUI.Helpers
{
    public static class SiCDeepCopyHelper
    {
        public static T DeepCopy<T>(T src)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, src);
                // Rewinds so that deserialization reads from the start of what was just written.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
