using System.Windows;

namespace FenraNo.ContextFx
{
    /// <summary>
    /// A place that a context group can show something at.
    /// </summary>
    public interface SiIContextAnchor
    {
        /// <summary>
        /// The node the anchor's group made for it.
        /// </summary>
        SiCContextNode ContextNode { get; set; }

        /// <summary>
        /// The anchor's position relative to its root; not a number when it has none.
        /// </summary>
        Point GetAnchorPositionToRoot();

        /// <summary>
        /// Whether the anchor is the place for <paramref name="key"/>.
        /// </summary>
        bool IsKeyMatches(object key, bool compareExact);
    }
}
