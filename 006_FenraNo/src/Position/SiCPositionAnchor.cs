using System;
using System.Windows;
using System.Windows.Media;
using FenraNo.ContextFx;

namespace FenraNo.Position
{
    /// <summary>
    /// Marks an element as the place for whatever is positioned by a matching key. The anchors of
    /// an element are set with <see cref="SetKey"/> and <see cref="AddKey"/>; each anchor is
    /// offered to the context groups of <see cref="SiCContextManager"/>.
    /// </summary>
    public class SiCPositionAnchor : SiIContextAnchor
    {
        private static readonly DependencyProperty PositionAnchorsProperty = DependencyProperty.RegisterAttached(
            "PositionAnchors", typeof(SiCPositionAnchorCollection), typeof(SiCPositionAnchor));

        public SiCPositionAnchor(SiIPositionKey keyPattern)
        {
            KeyPattern = keyPattern;
        }

        public SiIPositionKey KeyPattern { get; private set; }

        /// <summary>
        /// The element the anchor marks.
        /// </summary>
        public DependencyObject Element { get; internal set; }

        public SiCContextNode ContextNode { get; set; }

        /// <summary>
        /// Whether the element marks this anchor as fixed.
        /// </summary>
        public bool Fixed { get; set; }

        /// <summary>
        /// The anchors of <paramref name="element"/>; created on first use.
        /// </summary>
        public static SiCPositionAnchorCollection GetPositionAnchors(DependencyObject element)
        {
            SiCPositionAnchorCollection anchors = (SiCPositionAnchorCollection)element.GetValue(PositionAnchorsProperty);
            if (anchors == null)
            {
                anchors = new SiCPositionAnchorCollection(element);
                element.SetValue(PositionAnchorsProperty, anchors);
            }
            return anchors;
        }

        /// <summary>
        /// Makes <paramref name="key"/> the only anchor of <paramref name="element"/>.
        /// </summary>
        public static void SetKey(DependencyObject element, SiIPositionKey key)
        {
            ClearAnchors(element);
            AddKey(element, key);
        }

        public static void AddKey(DependencyObject element, SiIPositionKey key)
        {
            GetPositionAnchors(element).Add(new SiCPositionAnchor(key));
        }

        /// <summary>
        /// Adds <paramref name="key"/> to the anchors of <paramref name="element"/> and returns its
        /// anchor; with <paramref name="unique"/> an anchor of an equal key is kept and returned.
        /// </summary>
        public static SiCPositionAnchor AddKey(DependencyObject element, SiIPositionKey key, bool unique)
        {
            SiCPositionAnchorCollection anchors = GetPositionAnchors(element);
            foreach (SiCPositionAnchor existing in anchors)
            {
                if (unique && existing.IsKeyMatches(key, true))
                {
                    return existing;
                }
            }
            SiCPositionAnchor anchor = new SiCPositionAnchor(key);
            anchors.Add(anchor);
            return anchor;
        }

        public static void ClearAnchors(DependencyObject element)
        {
            GetPositionAnchors(element).Clear();
        }

        /// <summary>
        /// The element's top left corner relative to its root; not a number while the element is
        /// not shown.
        /// </summary>
        public Point GetAnchorPositionToRoot()
        {
            Visual visual = Element as Visual;
            Visual root = visual != null ? PresentationSource.FromVisual(visual)?.RootVisual : null;
            if (root == null)
            {
                return new Point(double.NaN, double.NaN);
            }
            return visual.TransformToAncestor(root).Transform(new Point(0, 0));
        }

        public bool IsKeyMatches(object key, bool compareExact)
        {
            return KeyPattern != null && KeyPattern.IsMatchTo(key, compareExact);
        }

        public override string ToString()
        {
            return Convert.ToString(KeyPattern);
        }
    }
}
