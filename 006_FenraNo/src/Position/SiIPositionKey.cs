namespace FenraNo.Position
{
    /// <summary>
    /// The key of a place that an element is positioned at.
    /// </summary>
    public interface SiIPositionKey
    {
        /// <summary>
        /// Whether this key matches <paramref name="patternKey"/>: equal to it when
        /// <paramref name="compareExact"/> is set, else covered by it.
        /// </summary>
        bool IsMatchTo(object patternKey, bool compareExact);
    }
}
