/*
 * Treats two archived blank view models as equal when their BlankGUID values are equal, so hash
 * sets, Distinct or dictionary lookups handle items with the same GUID as one item.
 */
using System.Collections.Generic;

using FenraNo.Helper;
using FenraNo.Manager;

using SiManagedCAMServerWrapper;
using SiManagedDatabaseWrapper;

using SiCAMManagedStructures;
using static SiCManagement;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
	public class SiCArchivedBlankViewModelGUIDComparer : IEqualityComparer<SiCCAMArchivedBlankInfoViewModel>
	{
		bool IEqualityComparer<SiCCAMArchivedBlankInfoViewModel>.Equals(SiCCAMArchivedBlankInfoViewModel x, SiCCAMArchivedBlankInfoViewModel y)
		{
			return x.BlankGUID == y.BlankGUID;
		}

		int IEqualityComparer<SiCCAMArchivedBlankInfoViewModel>.GetHashCode(SiCCAMArchivedBlankInfoViewModel obj)
		{
			// A null object hashes to 0. Otherwise the hash comes from BlankGUID, the same key
			// that Equals compares, so equal items always share a hash.
			if (obj == null)
				return 0;
			return obj.BlankGUID.GetHashCode();
		}
	}
}
