using System.Collections.Generic;
using SiManagedCAMServerWrapper;

namespace SiCManagedCamDtoComparer
{
	/// <summary>
	/// Comparer für Druckjobs: gleich, wenn die GUID gleich ist (für Except beim Entfernen und Ersetzen).
	/// </summary>
	public class SiCPrintingJobGUIDComparer : IEqualityComparer<SManagedCamPrintingJobInfo>
	{
		bool IEqualityComparer<SManagedCamPrintingJobInfo>.Equals(SManagedCamPrintingJobInfo x, SManagedCamPrintingJobInfo y)
		{
			if (ReferenceEquals(x, y))
				return true;

			if (x == null || y == null)
				return false;

			return x.m_sPrintingJobGUID == y.m_sPrintingJobGUID;
		}

		int IEqualityComparer<SManagedCamPrintingJobInfo>.GetHashCode(SManagedCamPrintingJobInfo obj)
		{
			if (obj == null || obj.m_sPrintingJobGUID == null)
				return 0;

			return obj.m_sPrintingJobGUID.GetHashCode();
		}
	}
}
