using System.Collections.Generic;
using SiManagedCAMServerWrapper;

namespace SiCManagedCamDtoComparer
{
	/// <summary>
	/// Comparer für CAM-Jobs
	/// Berücksichtigt GUIDs und ModifiedAt Zeitstempel
	/// </summary>
	public class SiCJobWithoutPlacedItemsComparer : IEqualityComparer<SManagedCamJobInfo>
	{
        /// <summary>
        /// Same checks as SiCJobComparer but without the placed items. Jobs that differ only in
        /// their restorations count as equal here, and placed items are never loaded.
        /// </summary>
        bool IEqualityComparer<SManagedCamJobInfo>.Equals(SManagedCamJobInfo x, SManagedCamJobInfo y)
		{
			if (x.m_bIsPrintingJob != y.m_bIsPrintingJob)
			{
				return false;
			}

			if (!x.m_ModifiedAt.Equals(y.m_ModifiedAt))
			{
				return false;
			}

			if (x.m_sJobGUID != y.m_sJobGUID)
			{
				return false;
			}

            // The kind check above ensures both jobs take the same branch. Here only the blank or
            // the print settings may be loaded into x and y.
            if (x.m_bIsPrintingJob)
            {
                if (x.m_sPrintingJobInfoGUID != y.m_sPrintingJobInfoGUID)
                {
                    return false;
                }

                // Es wird versucht, die Object lazy zu initialisieren. Dies ist evtl. abhängig von früheren Aufrufen desselben DTOs an den Server!
                if (x.m_PrintingJobInfo == null)
                    x.InitializePrintingJobInfo();

                if (y.m_PrintingJobInfo == null)
                    y.InitializePrintingJobInfo();

                if (!x.m_PrintingJobInfo.m_ModifiedAt.Equals(y.m_PrintingJobInfo.m_ModifiedAt))
                {
                    return false;
                }
            }
            else
            {
                if (x.m_sBlankGUID != y.m_sBlankGUID)
                {
                    return false;
                }

                // Es wird versucht, die Object lazy zu initialisieren. Dies ist evtl. abhängig von früheren Aufrufen desselben DTOs an den Server!
                if (x.m_Blank == null)
                    x.InitializeBlank();

                if (y.m_Blank == null)
                    y.InitializeBlank();

                if (!x.m_Blank.m_ModifiedAt.Equals(y.m_Blank.m_ModifiedAt))
                {
                    return false;
                }
            }

            return true;
		}

		int IEqualityComparer<SManagedCamJobInfo>.GetHashCode(SManagedCamJobInfo obj)
		{
			if (obj == null)
				return 0;

            // Mirrors Equals: the job GUID and timestamp, plus the GUID and timestamp of the blank
            // or print settings, so jobs that are equal here hash alike. The sums wrap on
            // overflow.
            int iHash = obj.m_sJobGUID.GetHashCode();

            iHash += obj.m_ModifiedAt.GetHashCode();
			
            if (obj.m_bIsPrintingJob)
            {
                if (obj.m_PrintingJobInfo == null)
                    obj.InitializePrintingJobInfo(); // Es wird versucht, die Object lazy zu initialisieren. Dies ist evtl. abhängig von früheren Aufrufen desselben DTOs an den Server!

                iHash += obj.m_sPrintingJobInfoGUID.GetHashCode();
                iHash += obj.m_PrintingJobInfo.m_ModifiedAt.GetHashCode();
            }
            else
            {
                if (obj.m_Blank == null)
                    obj.InitializeBlank(); // Es wird versucht, die Object lazy zu initialisieren. Dies ist evtl. abhängig von früheren Aufrufen desselben DTOs an den Server!

                iHash += obj.m_sBlankGUID.GetHashCode();
                iHash += obj.m_Blank.m_ModifiedAt.GetHashCode();
            }

            return iHash;
		}
	}
}
