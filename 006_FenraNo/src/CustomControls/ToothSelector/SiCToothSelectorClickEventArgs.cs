using System;

namespace FenraNo.CustomControls.ToothSelector
{
    /// <summary>
    /// A click on a tooth or element of the tooth selector.
    /// </summary>
    public class SiCToothSelectorClickEventArgs : EventArgs
    {
        public SiCToothSelectorClickEventArgs(int toothNumber, string restorationElementId, bool isLeftButton, bool canContralateralCopy, bool canBiogenRef)
        {
            ToothNumber = toothNumber;
            RestorationElementId = restorationElementId;
            IsLeftButton = isLeftButton;
            CanContralateralCopy = canContralateralCopy;
            CanBiogenRef = canBiogenRef;
        }

        /// <summary>
        /// The tooth clicked; for a connector the two teeth as first * 100 + second.
        /// </summary>
        public int ToothNumber { get; private set; }

        public string RestorationElementId { get; private set; }

        public bool IsLeftButton { get; private set; }

        /// <summary>
        /// Whether the tooth can be copied from the tooth on the other side of the jaw.
        /// </summary>
        public bool CanContralateralCopy { get; private set; }

        /// <summary>
        /// Whether the tooth can serve as bio-generic reference.
        /// </summary>
        public bool CanBiogenRef { get; private set; }
    }
}
