/*
 * Holds a fixed set of level-1 subsystem activation commands as static read-only fields. Each
 * field pairs a label and an identifier string with a prebuilt
 * SiCAPIMessageGUIActivateSubsystemLevel1, and that message carries one ESubsystemMap value. The
 * fields are built by static initializers in the order they appear, before the first use of the
 * class. Each command object is then shared by every reader of the field. No method in the class
 * sends a message or acts on one.
 */
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Commands.WorkflowMessage.Level1
{
    /// <summary>
    /// Passes itself as the second type argument of SiCWFMLevel, which closes the base over this
    /// exact class. The first type argument fixes the message type that every command field below
    /// carries.
    /// </summary>
    public class SiCWFM1ActivateSubsystem : SiCWFMLevel<SiCAPIMessageGUIActivateSubsystemLevel1, SiCWFM1ActivateSubsystem>
    {
        /// <summary>
        /// Empty: every command is a static field, so constructing an instance creates or changes
        /// no command.
        /// </summary>
        public SiCWFM1ActivateSubsystem()
        {

		}
		/// <summary>
		/// Every field has the same shape. It takes a free-form label, then nameof(field), so the
		/// identifier string follows a rename of the field. Next come the declaring type and two
		/// false flags passed unchanged. Last is a new message built from the matching
		/// ESubsystemMap member and false. To add a subsystem, copy this shape and pick the
		/// ESubsystemMap member that matches the label.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> Administration = new SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1>(
			"Activate Administration Subsystem",
			nameof(Administration),
			typeof(SiCWFM1ActivateSubsystem),
			false,
			false,
			new SiCAPIMessageGUIActivateSubsystemLevel1(ESubsystemMap.SiCAPIMessageGUIActivateAdministrationSubsystemLevel1, false));

		public static readonly SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> Acquisition = new SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1>(
			"Activate Acquisition Subsystem",
			nameof(Acquisition),
			typeof(SiCWFM1ActivateSubsystem),
			false,
			false,
			new SiCAPIMessageGUIActivateSubsystemLevel1(ESubsystemMap.SiCAPIMessageGUIActivateAcquisitionSubsystemLevel1, false));

		public static readonly SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> Margin = new SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1>(
			"Activate Margin Subsystem",
			nameof(Margin),
			typeof(SiCWFM1ActivateSubsystem),
			false,
			false,
			new SiCAPIMessageGUIActivateSubsystemLevel1(ESubsystemMap.SiCAPIMessageGUIActivateMarginSubsystemLevel1, false));

		public static readonly SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> Restoration = new SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1>(
			"Activate Restoration Subsystem",
			nameof(Restoration),
			typeof(SiCWFM1ActivateSubsystem),
			false,
			false,
			new SiCAPIMessageGUIActivateSubsystemLevel1(ESubsystemMap.SiCAPIMessageGUIActivateRestorationSubsystemLevel1, false));

		/// <summary>
		/// The message object is created once, at type initialization, and the same reference is
		/// handed to everyone who reads Mill. The same holds for every other field here.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> Mill = new SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1>(
			"Activate Mill Subsystem",
			nameof(Mill),
			typeof(SiCWFM1ActivateSubsystem),
			false,
			false,
			new SiCAPIMessageGUIActivateSubsystemLevel1(ESubsystemMap.SiCAPIMessageGUIActivateMillSubsystemLevel1, false));

		public static readonly SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> Portal = new SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1>(
			"Activate Portal Subsystem",
			nameof(Portal),
			typeof(SiCWFM1ActivateSubsystem),
			false,
			false,
			new SiCAPIMessageGUIActivateSubsystemLevel1(ESubsystemMap.SiCAPIMessageGUIActivatePortalSubsystemLevel1, false));

		public static readonly SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> Configuration = new SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1>(
			"Activate Configuration Subsystem",
			nameof(Configuration),
			typeof(SiCWFM1ActivateSubsystem),
			false,
			false,
			new SiCAPIMessageGUIActivateSubsystemLevel1(ESubsystemMap.SiCAPIMessageGUIActivateConfigurationSubsystemLevel1, false));

		/// <summary>
		/// The three Stack entries are built like the fields above, and each maps to its own
		/// ESubsystemMap member rather than sharing one.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> StackCollect = new SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1>(
		"Activate StackCollect Subsystem",
		nameof(StackCollect),
		typeof(SiCWFM1ActivateSubsystem),
		false,
		false,
		new SiCAPIMessageGUIActivateSubsystemLevel1(ESubsystemMap.SiCAPIMessageGUIActivateStackCollectSubsystemLevel1, false));

		public static readonly SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> StackDesign = new SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1>(
		"Activate StackDesign Subsystem",
		nameof(StackDesign),
		typeof(SiCWFM1ActivateSubsystem),
		false,
		false,
		new SiCAPIMessageGUIActivateSubsystemLevel1(ESubsystemMap.SiCAPIMessageGUIActivateStackDesignSubsystemLevel1, false));

		public static readonly SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> StackMill = new SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1>(
		"Activate StackMill Subsystem",
		nameof(StackMill),
		typeof(SiCWFM1ActivateSubsystem),
		false,
		false,
		new SiCAPIMessageGUIActivateSubsystemLevel1(ESubsystemMap.SiCAPIMessageGUIActivateStackMillSubsystemLevel1, false));

        /// <summary>
        /// Has no initializer and is not assigned anywhere in this class, so reading Simulation
        /// yields null. A static readonly field can be set only by an initializer or a static
        /// constructor.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> Simulation;

		/// <summary>
		/// Static initializers run in textual order, but none of them reads another field, so
		/// placing VirtualSetup after the unassigned Simulation changes no value.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> VirtualSetup = new SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1>(
			"Activate VirtualSetup Subsystem",
			nameof(VirtualSetup),
			typeof(SiCWFM1ActivateSubsystem),
			false,
			false,
			new SiCAPIMessageGUIActivateSubsystemLevel1(ESubsystemMap.SiCAPIMessageGUIActivateVirtualSetupSubsystemLevel1, false));

		/// <summary>
		/// Last entry, built like Administration but with the Export subsystem value.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1> Export = new SiCWFMCommand<SiCAPIMessageGUIActivateSubsystemLevel1>(
			"Activate Export Subsystem",
			nameof(Export),
			typeof(SiCWFM1ActivateSubsystem),
			false,
			false,
			new SiCAPIMessageGUIActivateSubsystemLevel1(ESubsystemMap.SiCAPIMessageGUIActivateExportSubsystemLevel1, false));
	}
}
