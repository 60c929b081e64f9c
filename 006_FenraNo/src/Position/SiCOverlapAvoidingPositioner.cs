using System;

namespace FenraNo.Position
{
    /// <summary>
    /// Tells whether positioned items must shrink so they do not overlap.
    /// </summary>
    public static class SiCOverlapAvoidingPositioner
    {
        private static bool? _isShrinked;

        /// <summary>
        /// Raised when the items must shrink or may grow again; the sender is the new state as a
        /// bool.
        /// </summary>
        public static event EventHandler ShrinkItems;

        /// <summary>
        /// Reports whether the items overlap at full size; raises <see cref="ShrinkItems"/> when
        /// that changes.
        /// </summary>
        public static void UpdateShrink(bool overlapping)
        {
            if (_isShrinked != overlapping)
            {
                _isShrinked = overlapping;
                ShrinkItems?.Invoke(overlapping, EventArgs.Empty);
            }
        }
    }
}
