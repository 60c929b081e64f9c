using System;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// All members are methods, so each call may recompute, and the group color comes back as a
    /// packed uint rather than a WPF Color.
    /// </summary>
    public interface SiIMaterialClassFilterData
    {
        /// <summary>
        /// returns if processed data is printing material
        /// </summary>
        bool GetIsPrintingMaterial();

        /// <summary>
        /// returns if material is undefined or "no Selection"
        /// </summary>
        /// <returns>true if material Type is undefined or no Selection</returns>
        bool GetIsUndefinedMaterial();

        /// <summary>
        /// returns materialID
        /// </summary>
        uint GetMaterialID();

        /// <summary>
        /// returns the MaterialClassGroup's hex color
        /// </summary>
        /// <returns>hex color uint</returns>
        uint GetMaterialClassGroupMPColorRGB();
    }
}
