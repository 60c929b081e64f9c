using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that enables or disables an element of the acquisition window (level 2); the GUI's commands carry it as their action.
	 * </summary>
	 */
	public class SiCAPIMessageGUIEnableWindowCAILevel2 : SiCAPIMessageHandlerRT<SiSWorkflowMessageLevel2AcquisitionData>
	{
		public SiCAPIMessageGUIEnableWindowCAILevel2()
		{
		}

		public SiCAPIMessageGUIEnableWindowCAILevel2(EWorkflowMessageMapLevel2Acquisition element)
			: base(new SiSWorkflowMessageLevel2AcquisitionData { eElement = element })
		{
		}

		public EWorkflowMessageMapLevel2Acquisition GetElement()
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
			return obj is SiCAPIMessageGUIEnableWindowCAILevel2 other && other.GetElement() == GetElement();
		}

		public override int GetHashCode()
		{
			return GetElement().GetHashCode();
		}
	}
}
