using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that enables or disables an element of the CAD window (level 2); the GUI's commands carry it as their action.
	 * </summary>
	 */
	public class SiCAPIMessageGUIEnableWindowCADLevel2 : SiCAPIMessageHandlerRT<SiSWorkflowMessageLevel2CADData>
	{
		public SiCAPIMessageGUIEnableWindowCADLevel2()
		{
		}

		public SiCAPIMessageGUIEnableWindowCADLevel2(EWorkflowMessageMapCAD element)
			: base(new SiSWorkflowMessageLevel2CADData { eElement = element })
		{
		}

		public EWorkflowMessageMapCAD GetElement()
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
			return obj is SiCAPIMessageGUIEnableWindowCADLevel2 other && other.GetElement() == GetElement();
		}

		public override int GetHashCode()
		{
			return GetElement().GetHashCode();
		}
	}
}
