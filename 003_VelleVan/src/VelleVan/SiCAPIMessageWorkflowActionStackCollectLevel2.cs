using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Workflow action of the stack collect window (level 2) that the GUI sends to the core.
	 * </summary>
	 */
	public class SiCAPIMessageWorkflowActionStackCollectLevel2 : SiCAPIMessageHandlerRT<SiSWorkflowMessageLevel2StackCollectData>
	{
		public SiCAPIMessageWorkflowActionStackCollectLevel2(EWorkflowMessageMapLevel2StackCollect element)
			: base(new SiSWorkflowMessageLevel2StackCollectData { eElement = element })
		{
		}

		public EWorkflowMessageMapLevel2StackCollect GetElement()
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
			return obj is SiCAPIMessageWorkflowActionStackCollectLevel2 other && other.GetElement() == GetElement();
		}

		public override int GetHashCode()
		{
			return GetElement().GetHashCode();
		}
	}
}
