/*
 * Passes selection-list data through the base handler; the constructors take a whole data object,
 * or build one from a bagel item or from parameters with a key.
 */
using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The user's selection in a selection list, sent to the core.
	 * </summary>
	 */
	public class SiCAPIMessageWFASelectionListLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFASelectionListData>
	{
		public SiCAPIMessageWFASelectionListLevel2(SiSMessageWFASelectionListData data)
			: base(data)
		{
		}

		public SiCAPIMessageWFASelectionListLevel2(SiSBagelItemInfo bagelItem)
			: base(new SiSMessageWFASelectionListData { m_BagelItemInfo = bagelItem })
		{
		}

		/// <summary>
		/// Sets only the parameter info and the key; the other fields are left unset.
		/// </summary>
		public SiCAPIMessageWFASelectionListLevel2(SiSConfigParametersInfo parameters, SiCSelectionListKey selectionListKey)
			: base(new SiSMessageWFASelectionListData { m_ParameterInfo = parameters, selectionListKey = selectionListKey })
		{
		}
	}
}
