/*
 * Lets collections treat two CAM blanks as the same blank whenever their BlankID values match.
 */
using System.Collections.Generic;
using SiCAMManagedStructures;

namespace SiCAMManagedStructureComparer
{
	/// <summary>
	/// Blanks are equal when their IDs are.
	/// </summary>
	public class SiCCAMBlankComparer : IEqualityComparer<SiSCAMBlank>
	{
		bool IEqualityComparer<SiSCAMBlank>.Equals(SiSCAMBlank x, SiSCAMBlank y)
		{
			return x.BlankID == y.BlankID;
		}

		int IEqualityComparer<SiSCAMBlank>.GetHashCode(SiSCAMBlank obj)
		{
			// Hashing BlankID alone keeps blanks that compare equal in one bucket; a null blank
			// hashes to 0.
			return obj == null ? 0 : obj.BlankID.GetHashCode();
		}
	}
}
