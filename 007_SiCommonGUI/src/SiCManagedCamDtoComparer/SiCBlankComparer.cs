using System.Collections.Generic;
using SiManagedCAMServerWrapper;

namespace SiCManagedCamDtoComparer
{
	/// <summary>
	/// Comparer für Blanks: berücksichtigt GUID und ModifiedAt Zeitstempel, so dass ein geänderter Blank als ungleich gilt.
	/// </summary>
	public class SiCBlankComparer : IEqualityComparer<SManagedCamBlankInfo>
	{
		bool IEqualityComparer<SManagedCamBlankInfo>.Equals(SManagedCamBlankInfo x, SManagedCamBlankInfo y)
		{
			if (ReferenceEquals(x, y))
				return true;

			if (x == null || y == null)
				return false;

			return x.m_sBlankGUID == y.m_sBlankGUID && x.m_ModifiedAt.Equals(y.m_ModifiedAt);
		}

		int IEqualityComparer<SManagedCamBlankInfo>.GetHashCode(SManagedCamBlankInfo obj)
		{
			if (obj == null || obj.m_sBlankGUID == null)
				return 0;

			return obj.m_sBlankGUID.GetHashCode() + obj.m_ModifiedAt.GetHashCode();
		}
	}
}
