/*
 * Treats two restoration records as equal only when both their m_sId and their m_ModifiedAt match,
 * so an edited record with the same id counts as different.
 */
using System.Collections.Generic;
using SiManagedCAMServerWrapper;

namespace SiCManagedCamDtoComparer
{
	/// <summary>
	/// Comparer für Restaurationen: berücksichtigt GUID und ModifiedAt Zeitstempel.
	/// </summary>
	public class SiCRestorationGUIDAndModifiedAtComparer : IEqualityComparer<SManagedCamRestorationInfo>
	{
		bool IEqualityComparer<SManagedCamRestorationInfo>.Equals(SManagedCamRestorationInfo x, SManagedCamRestorationInfo y)
		{
			if (ReferenceEquals(x, y))
				return true;

			// Reached only when the two references differ, so a single null means the records are
			// unequal.
			if (x == null || y == null)
				return false;

			return x.m_sId == y.m_sId && x.m_ModifiedAt.Equals(y.m_ModifiedAt);
		}

		int IEqualityComparer<SManagedCamRestorationInfo>.GetHashCode(SManagedCamRestorationInfo obj)
		{
			// A null record or a null id hashes to 0; two null-id records with equal timestamps
			// are equal in Equals and share this hash.
			if (obj == null || obj.m_sId == null)
				return 0;

			// Adds the two hashes together; in the default unchecked context an overflow wraps
			// around instead of throwing.
			return obj.m_sId.GetHashCode() + obj.m_ModifiedAt.GetHashCode();
		}
	}
}
