using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The user's answer to a dialog.
	 * </summary>
	 */
	public class SiCAPIMessageWFADialog : SiCAPIMessageHandlerRT<SiSDialogInfo>
	{
		public SiCAPIMessageWFADialog(SiSDialogInfo data)
			: base(data)
		{
		}
	}
}
