/*
 * Wraps restoration-create data in a handler whose constructor hands the data unchanged to the
 * base.
 */
using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Creates a restoration.
	 * </summary>
	 */
	public class SiCAPIMessageWorkflowActionRestorationCreateLevel2 : SiCAPIMessageHandlerRT<SRestorationCreateData>
	{
		public SiCAPIMessageWorkflowActionRestorationCreateLevel2(SRestorationCreateData data)
			: base(data)
		{
		}
	}
}
