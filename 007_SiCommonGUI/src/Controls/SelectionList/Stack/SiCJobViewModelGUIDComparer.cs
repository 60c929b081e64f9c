/*
 * Compares job view models by JobGUID alone, so hashed collections treat two instances with the
 * same GUID as one job.
 */
namespace SiCommonGUI.Controls.SelectionList.Stack
{
    using System.Collections.Generic;

    public class SiCJobViewModelGUIDComparer : IEqualityComparer<SiCCAMJobInfoViewModel>
    {
        bool IEqualityComparer<SiCCAMJobInfoViewModel>.Equals(SiCCAMJobInfoViewModel x, SiCCAMJobInfoViewModel y)
        {
            if (x == null || y == null)
            {
                // Two nulls are equal; one null never equals a non-null.
                return x == y;
            }

            return x.JobGUID == y.JobGUID;
        }

        int IEqualityComparer<SiCCAMJobInfoViewModel>.GetHashCode(SiCCAMJobInfoViewModel obj)
        {
            if(obj == null)
            {
                return 0;
            }

            return obj.JobGUID.GetHashCode();
        }
    }
}
