using System.Collections.Generic;
using System.Linq;
using SiManagedCAMServerWrapper;

namespace SiCManagedCamDtoComparer
{
	/// <summary>
	/// Comparer für CAM-Jobs
	/// Berücksichtigt GUIDs und ModifiedAt Zeitstempel
	/// </summary>
	public class SiCJobComparer : IEqualityComparer<SManagedCamJobInfo>
	{
        private static SiCRestorationGUIDAndModifiedAtComparer _restorationComparer = new SiCRestorationGUIDAndModifiedAtComparer();

        /// <summary>
        /// Kind, job GUID and timestamp are compared first, so the lazy loads below run only for
        /// jobs that already match on these. Missing data is loaded into both x and y, so comparing
        /// can change both arguments.
        /// </summary>
        bool IEqualityComparer<SManagedCamJobInfo>.Equals(SManagedCamJobInfo x, SManagedCamJobInfo y)
		{
			if (x.m_bIsPrintingJob != y.m_bIsPrintingJob)
				return false;

			if (!x.m_ModifiedAt.Equals(y.m_ModifiedAt))
				return false;

			if (x.m_sJobGUID != y.m_sJobGUID)
				return false;

            // The kind check above ensures both jobs take the same branch, so only the GUID that
            // belongs to that kind is compared.
            if (x.m_bIsPrintingJob)
            {
                if (x.m_sPrintingJobInfoGUID != y.m_sPrintingJobInfoGUID)
                    return false;

                // Es wird versucht, die Object lazy zu initialisieren. Dies ist evtl. abhängig von früheren Aufrufen desselben DTOs an den Server!!
                if (x.m_PrintingJobInfo == null)
                    x.InitializePrintingJobInfo();

                if (y.m_PrintingJobInfo == null)
                    y.InitializePrintingJobInfo();

                if (!x.m_PrintingJobInfo.m_ModifiedAt.Equals(y.m_PrintingJobInfo.m_ModifiedAt))
                    return false;
            }
            else
            {
                if (x.m_sBlankGUID != y.m_sBlankGUID)
                    return false;

                // Es wird versucht, die Object lazy zu initialisieren. Dies ist evtl. abhängig von früheren Aufrufen desselben DTOs an den Server!!
                if (x.m_Blank == null)
                    x.InitializeBlank();

                if (y.m_Blank == null)
                    y.InitializeBlank();

                if (!x.m_Blank.m_ModifiedAt.Equals(y.m_Blank.m_ModifiedAt))
                    return false;
            }

            if (x.m_PlacedItems == null)
				x.InitializePlacedItems();

            if (y.m_PlacedItems == null)
				y.InitializePlacedItems();

			// Cheap early exit; SequenceEqual would also report a length difference.
			if (x.m_PlacedItems.Count != y.m_PlacedItems.Count)
				return false;

			// Wichtig: die Placed Items müssen in der gleichen Reihenfolge in der Liste stehen, sonst gelten die Jobs als unterschiedlich.
			if (!x.m_PlacedItems.SequenceEqual(y.m_PlacedItems, _restorationComparer))
				return false;

			return true;
		}

		int IEqualityComparer<SManagedCamJobInfo>.GetHashCode(SManagedCamJobInfo obj)
		{
			if (obj == null)
				return 0;

      // Equal jobs must hash alike, so only fields that Equals compares are summed. In the default
      // unchecked context, overflow wraps around instead of throwing.
      int iHash = obj.m_sJobGUID.GetHashCode();
			iHash += obj.m_ModifiedAt.GetHashCode();

            if (obj.m_bIsPrintingJob)
            {
                if (obj.m_PrintingJobInfo == null)
                    obj.InitializePrintingJobInfo(); // Es wird versucht, die Object lazy zu initialisieren. Dies ist evtl. abhängig von früheren Aufrufen desselben DTOs an den Server!!

                iHash += obj.m_sPrintingJobInfoGUID.GetHashCode();
                iHash += obj.m_PrintingJobInfo.m_ModifiedAt.GetHashCode();
            }
            else
            {
                if (obj.m_Blank == null)
                    obj.InitializeBlank(); // Es wird versucht, die Object lazy zu initialisieren. Dies ist evtl. abhängig von früheren Aufrufen desselben DTOs an den Server!!

                iHash += obj.m_sBlankGUID.GetHashCode();
                iHash += obj.m_Blank.m_ModifiedAt.GetHashCode();
            }

            // Placed Items berücksichtigen
            if (obj.m_PlacedItems == null)
				obj.InitializePlacedItems(); // Es wird versucht, die Object lazy zu initialisieren. Dies ist evtl. abhängig von früheren Aufrufen desselben DTOs an den Server!!

			// Die Anzahl der PlacedItems immer berücksichtigen
			iHash += obj.m_PlacedItems.Count.GetHashCode();
			
            // GUIDs und ModifiedAt der PlacedItems berücksichtigen.
            foreach (var item in obj.m_PlacedItems)
            {
				iHash += item.m_sId.GetHashCode();
				iHash += item.m_ModifiedAt.GetHashCode();
			}

			return iHash;
		}
	}
}
