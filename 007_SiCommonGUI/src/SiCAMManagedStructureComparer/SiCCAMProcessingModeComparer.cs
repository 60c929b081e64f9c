/*
 * Treats two processing mode records as equal only when the mode, the material ID and the final
 * material ID all match.
 */
using System.Collections.Generic;
using SiCAMManagedStructures;

namespace SiCAMManagedStructureComparer
{
	/// <summary>
	/// Processing modes are equal when mode, material and final material are.
	/// </summary>
	public class SiCCAMProcessingModeComparer : IEqualityComparer<SiSCAMProcessingMode>
	{
		bool IEqualityComparer<SiSCAMProcessingMode>.Equals(SiSCAMProcessingMode x, SiSCAMProcessingMode y)
		{
			return x.ProcessingMode == y.ProcessingMode && x.MaterialID == y.MaterialID && x.FinalMaterialID == y.FinalMaterialID;
		}

		int IEqualityComparer<SiSCAMProcessingMode>.GetHashCode(SiSCAMProcessingMode obj)
		{
			// Combines the three field hashes with XOR, so equal records always hash alike;
			// swapping the two material IDs gives the same hash, which only causes a collision.
			return obj == null ? 0 : obj.ProcessingMode.GetHashCode() ^ obj.MaterialID.GetHashCode() ^ obj.FinalMaterialID.GetHashCode();
		}
	}
}
