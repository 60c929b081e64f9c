using System.Collections.Generic;
using SiManagedCAMServerWrapper;

namespace SiCManagedCamDtoComparer
{
	/// <summary>
	/// Comparer für Druckjobs: berücksichtigt GUID und ModifiedAt Zeitstempel, so dass ein geänderter Druckjob als ungleich gilt.
	/// </summary>
	public class SiCPrintingJobComparer : IEqualityComparer<SManagedCamPrintingJobInfo>
	{
		bool IEqualityComparer<SManagedCamPrintingJobInfo>.Equals(SManagedCamPrintingJobInfo x, SManagedCamPrintingJobInfo y)
		{
			if (ReferenceEquals(x, y))
				return true;

			if (x == null || y == null)
				return false;

			return x.m_sPrintingJobGUID == y.m_sPrintingJobGUID && x.m_ModifiedAt.Equals(y.m_ModifiedAt);
		}

		int IEqualityComparer<SManagedCamPrintingJobInfo>.GetHashCode(SManagedCamPrintingJobInfo obj)
		{
			if (obj == null || obj.m_sPrintingJobGUID == null)
				return 0;

			return obj.m_sPrintingJobGUID.GetHashCode() + obj.m_ModifiedAt.GetHashCode();
		}
	}
}
