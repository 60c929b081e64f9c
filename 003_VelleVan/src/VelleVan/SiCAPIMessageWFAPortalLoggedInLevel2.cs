/*
 * Wraps the portal's login-state data in a message; everything but the constructor is inherited.
 */
using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The portal's login state.
	 * </summary>
	 */
	public class SiCAPIMessageWFAPortalLoggedInLevel2 : SiCAPIMessageHandlerRT<SiSMessageWFAPortalLoggedInData>
	{
		/// <summary>
		/// Passes the data to the base handler unchanged.
		/// </summary>
		public SiCAPIMessageWFAPortalLoggedInLevel2(SiSMessageWFAPortalLoggedInData data)
			: base(data)
		{
		}
	}
}
