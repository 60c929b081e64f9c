using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that enables or disables a tool of the restoration window (level 3); the GUI's commands carry it as their action.
	 * </summary>
	 */
	public class SiCAPIMessageGUIEnableWindowRestorationLevel3 : SiCAPIMessageHandlerRT<SiSWorkflowMessageLevel3RestorationData>
	{
		public SiCAPIMessageGUIEnableWindowRestorationLevel3()
		{
		}

		public SiCAPIMessageGUIEnableWindowRestorationLevel3(EWorkflowMessageMapLevel3Restoration element)
			: base(new SiSWorkflowMessageLevel3RestorationData { eElement = element })
		{
		}

		public EWorkflowMessageMapLevel3Restoration GetElement()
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
			return obj is SiCAPIMessageGUIEnableWindowRestorationLevel3 other && other.GetElement() == GetElement();
		}

		public override int GetHashCode()
		{
			return GetElement().GetHashCode();
		}
	}
}
