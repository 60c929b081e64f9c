/*
 * Compares material records by MaterialID alone, so records that differ only in their other fields
 * count as equal.
 */
using System.Collections.Generic;
using SiCAMManagedStructures;

namespace SiCAMManagedStructureComparer
{
	/// <summary>
	/// Materials are equal when their IDs are.
	/// </summary>
	public class SiCCAMMaterialComparer : IEqualityComparer<SiSCAMMaterial>
	{
		bool IEqualityComparer<SiSCAMMaterial>.Equals(SiSCAMMaterial x, SiSCAMMaterial y)
		{
			return x.MaterialID == y.MaterialID;
		}

		int IEqualityComparer<SiSCAMMaterial>.GetHashCode(SiSCAMMaterial obj)
		{
			// A null record hashes to 0; otherwise the hash comes from the ID alone, matching
			// Equals.
			return obj == null ? 0 : obj.MaterialID.GetHashCode();
		}
	}
}
