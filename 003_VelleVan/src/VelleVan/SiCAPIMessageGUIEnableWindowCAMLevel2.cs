using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that enables or disables an element of the mill window (level 2); the GUI's commands carry it as their action.
	 * </summary>
	 */
	public class SiCAPIMessageGUIEnableWindowCAMLevel2 : SiCAPIMessageHandlerRT<SiSWorkflowMessageLevel2MillData>
	{
		public SiCAPIMessageGUIEnableWindowCAMLevel2()
		{
		}

		public SiCAPIMessageGUIEnableWindowCAMLevel2(EWorkflowMessageMapLevel2Mill element)
			: base(new SiSWorkflowMessageLevel2MillData { eElement = element })
		{
		}

		public EWorkflowMessageMapLevel2Mill GetElement()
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
			return obj is SiCAPIMessageGUIEnableWindowCAMLevel2 other && other.GetElement() == GetElement();
		}

		public override int GetHashCode()
		{
			return GetElement().GetHashCode();
		}
	}
}
