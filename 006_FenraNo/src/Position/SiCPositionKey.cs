/*
 * A key that wraps one object and matches a pattern when that object is equal to it.
 */
namespace FenraNo.Position
{
    /// <summary>
    /// A position key made of one object, e.g. a name.
    /// </summary>
    public class SiCPositionKey : SiIPositionKey
    {
        public SiCPositionKey(object keyObject)
        {
            KeyObject = keyObject;
        }

        public object KeyObject { get; private set; }

        public bool IsMatchTo(object patternKey, bool compareExact)
        {
            // A pattern that is itself a key is unwrapped, so a key of "A" matches both "A" and a
            // key of "A"; compareExact is not read.
            object pattern = patternKey is SiCPositionKey positionKey ? positionKey.KeyObject : patternKey;
            return Equals(KeyObject, pattern);
        }

        public override string ToString()
        {
            return KeyObject?.ToString() ?? string.Empty;
        }
    }
}
