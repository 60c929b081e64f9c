using System.Collections.Generic;
using SiManagedCAMServerWrapper;

namespace SiCManagedCamDtoComparer
{
	/// <summary>
	/// Comparer für CAM-Jobs: gleich, wenn die GUID gleich ist (für Except beim Entfernen und Ersetzen).
	/// </summary>
	public class SiCJobGUIDComparer : IEqualityComparer<SManagedCamJobInfo>
	{
		bool IEqualityComparer<SManagedCamJobInfo>.Equals(SManagedCamJobInfo x, SManagedCamJobInfo y)
		{
			if (ReferenceEquals(x, y))
				return true;

			if (x == null || y == null)
				return false;

			return x.m_sJobGUID == y.m_sJobGUID;
		}

		int IEqualityComparer<SManagedCamJobInfo>.GetHashCode(SManagedCamJobInfo obj)
		{
			if (obj == null || obj.m_sJobGUID == null)
				return 0;

			return obj.m_sJobGUID.GetHashCode();
		}
	}
}
