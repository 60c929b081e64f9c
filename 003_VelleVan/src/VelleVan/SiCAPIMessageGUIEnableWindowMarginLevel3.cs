using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that enables or disables a tool of the margin window (level 3); the GUI's commands carry it as their action.
	 * </summary>
	 */
	public class SiCAPIMessageGUIEnableWindowMarginLevel3 : SiCAPIMessageHandlerRT<SiSWorkflowMessageLevel3MarginData>
	{
		public SiCAPIMessageGUIEnableWindowMarginLevel3()
		{
		}

		public SiCAPIMessageGUIEnableWindowMarginLevel3(EWorkflowMessageMapLevel3Margin element)
			: base(new SiSWorkflowMessageLevel3MarginData { eElement = element })
		{
		}

		public EWorkflowMessageMapLevel3Margin GetElement()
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
			return obj is SiCAPIMessageGUIEnableWindowMarginLevel3 other && other.GetElement() == GetElement();
		}

		public override int GetHashCode()
		{
			return GetElement().GetHashCode();
		}
	}
}
