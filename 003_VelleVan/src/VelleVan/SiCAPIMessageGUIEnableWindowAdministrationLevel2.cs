using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that enables or disables an element of the administration window (level 2); the GUI's commands carry it as their action.
	 * </summary>
	 */
	public class SiCAPIMessageGUIEnableWindowAdministrationLevel2 : SiCAPIMessageHandlerRT<SiSWorkflowMessageLevel2AdministrationData>
	{
		public SiCAPIMessageGUIEnableWindowAdministrationLevel2()
		{
		}

		public SiCAPIMessageGUIEnableWindowAdministrationLevel2(EWorkflowMessageMapLevel2Administration element)
			: base(new SiSWorkflowMessageLevel2AdministrationData { eElement = element })
		{
		}

		public SiCAPIMessageGUIEnableWindowAdministrationLevel2(EWorkflowMessageMapLevel2Administration element, string path)
			: base(new SiSWorkflowMessageLevel2AdministrationData { eElement = element, sPath = path })
		{
		}

		public EWorkflowMessageMapLevel2Administration GetElement()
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
			return obj is SiCAPIMessageGUIEnableWindowAdministrationLevel2 other && other.GetElement() == GetElement();
		}

		public override int GetHashCode()
		{
			return GetElement().GetHashCode();
		}
	}
}
