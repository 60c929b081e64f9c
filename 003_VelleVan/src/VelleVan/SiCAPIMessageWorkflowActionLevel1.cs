using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Workflow action of level 1 (tabs, save, quit, help ...) that the GUI sends to the core.
	 * </summary>
	 */
	public class SiCAPIMessageWorkflowActionLevel1 : SiCAPIMessageHandlerRT<SWorkflowMessageMapLevel1Data>
	{
		public SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1 element)
			: base(new SWorkflowMessageMapLevel1Data { eElement = element })
		{
		}

		public EWorkflowMessageMapLevel1 GetAction()
		{
			return m_Data.eElement;
		}

		/**
		 * <summary>
		 * Messages of the same element are equal: a command is found by the message of its element.
		 * </summary>
		 */
		public override bool Equals(object obj)
		{
			return obj is SiCAPIMessageWorkflowActionLevel1 other && other.GetAction() == GetAction();
		}

		public override int GetHashCode()
		{
			return GetAction().GetHashCode();
		}
	}
}
