using System.Collections.Generic;
using SiManagedCAMServerWrapper;

namespace SiCManagedCamDtoComparer
{
	/// <summary>
	/// Comparer für Blanks: gleich, wenn die GUID gleich ist (für Except beim Entfernen und Ersetzen).
	/// </summary>
	public class SiCBlankGUIDComparer : IEqualityComparer<SManagedCamBlankInfo>
	{
		bool IEqualityComparer<SManagedCamBlankInfo>.Equals(SManagedCamBlankInfo x, SManagedCamBlankInfo y)
		{
			if (ReferenceEquals(x, y))
				return true;

			if (x == null || y == null)
				return false;

			return x.m_sBlankGUID == y.m_sBlankGUID;
		}

		int IEqualityComparer<SManagedCamBlankInfo>.GetHashCode(SManagedCamBlankInfo obj)
		{
			if (obj == null || obj.m_sBlankGUID == null)
				return 0;

			return obj.m_sBlankGUID.GetHashCode();
		}
	}
}
