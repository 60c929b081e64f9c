/*
 * Compares manufacturer records by ManufacturerID alone, so records that differ only in their
 * other fields count as equal.
 */
using System.Collections.Generic;
using SiCAMManagedStructures;

namespace SiCAMManagedStructureComparer
{
	/// <summary>
	/// Manufacturers are equal when their IDs are.
	/// </summary>
	public class SiCCAMManufacturerComparer : IEqualityComparer<SiSCAMManufacturer>
	{
		bool IEqualityComparer<SiSCAMManufacturer>.Equals(SiSCAMManufacturer x, SiSCAMManufacturer y)
		{
			return x.ManufacturerID == y.ManufacturerID;
		}

		int IEqualityComparer<SiSCAMManufacturer>.GetHashCode(SiSCAMManufacturer obj)
		{
			// A null record hashes to 0; otherwise the ID alone gives the hash, which keeps it
			// consistent with Equals.
			return obj == null ? 0 : obj.ManufacturerID.GetHashCode();
		}
	}
}
