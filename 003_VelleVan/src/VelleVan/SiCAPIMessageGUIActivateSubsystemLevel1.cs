using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * Message from the core that activates a subsystem; the GUI's commands carry it as their action.
	 * </summary>
	 */
	public class SiCAPIMessageGUIActivateSubsystemLevel1 : SiCAPIMessageHandlerRT<SiSActivateSubsystemLevel1Data>
	{
		public SiCAPIMessageGUIActivateSubsystemLevel1()
		{
		}

		public SiCAPIMessageGUIActivateSubsystemLevel1(ESubsystemMap subsystem, bool isCaseOpen = false)
			: base(new SiSActivateSubsystemLevel1Data { m_eActiveSubsystem = subsystem, m_bIsCaseOpen = isCaseOpen })
		{
		}

		/**
		 * <summary>
		 * Messages of the same subsystem are equal: a command is found by the message of its subsystem.
		 * </summary>
		 */
		public override bool Equals(object obj)
		{
			return obj is SiCAPIMessageGUIActivateSubsystemLevel1 other && other.m_Data.m_eActiveSubsystem == m_Data.m_eActiveSubsystem;
		}

		public override int GetHashCode()
		{
			return m_Data.m_eActiveSubsystem.GetHashCode();
		}
	}
}
