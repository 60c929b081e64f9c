/*
 * Builds the level-1 workflow action commands as static read-only SiCWFMCommand fields of
 * SiCWFM1Tabs: tab and area activation, saving, case and job handling, help, quitting and sending
 * to lab. Each field holds one prebuilt SiCAPIMessageWorkflowActionLevel1 made from a single
 * EWorkflowMessageMapLevel1 value. SiCWFM1 then republishes most of them, copying references
 * rather than building new commands, so both names reach one shared object. Because SiCWFM1's
 * initializers read SiCWFM1Tabs fields, the runtime initializes SiCWFM1Tabs first, and the copies
 * are never null.
 */
using System.Collections.Generic;
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Commands.WorkflowMessage.Level1
{
    /// <summary>
    /// Uses the same self-referencing generic base as the subsystem commands. It is closed over
    /// SiCAPIMessageWorkflowActionLevel1, so these commands carry workflow actions that are built
    /// from an enum value alone.
    /// </summary>
    public class SiCWFM1Tabs : SiCWFMLevel<SiCAPIMessageWorkflowActionLevel1, SiCWFM1Tabs>
    {
        /// <summary>
        /// Parameterless and empty; no command depends on an instance, since all of them are
        /// static.
        /// </summary>
        public SiCWFM1Tabs()
        {

        }

        /// <summary>
        /// Every field has the same shape: a label, nameof(field) as the identifier, the declaring
        /// type, two false flags and a message from one EWorkflowMessageMapLevel1 member. Here the
        /// member is SiCAPIMessageWorkflowActivateTabLevel1, whose name carries no area name,
        /// unlike the other tab fields.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> AdministrationActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
            "Activate Administration Tab",
            nameof(AdministrationActivate),
            typeof(SiCWFM1Tabs),
            false,
            false,
            new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateTabLevel1));

        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> AcquisitionActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
            "Activate Acquisition Tab",
            nameof(AcquisitionActivate),
            typeof(SiCWFM1Tabs),
            false,
            false,
            new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateAcquisitionTabLevel1));

        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> MarginActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
            "Activate Margin Tab",
            nameof(MarginActivate),
            typeof(SiCWFM1Tabs),
            false,
            false,
            new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateMarginTabLevel1));

        /// <summary>
        /// Export sits between Margin and Restoration. Field order only sets the order in which the
        /// static initializers run, and no initializer reads another field, so moving a field
        /// changes no value.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> ExportActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
            "Activate Export Tab",
            nameof(ExportActivate),
            typeof(SiCWFM1Tabs),
            false,
            false,
            new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateExportTabLevel1));


        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> RestorationActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
            "Activate Restoration Tab",
            nameof(RestorationActivate),
            typeof(SiCWFM1Tabs),
            false,
            false,
            new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateRestorationTabLevel1));

        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> MillActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
            "Activate Mill Tab",
            nameof(MillActivate),
            typeof(SiCWFM1Tabs),
            false,
            false,
            new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateMillTabLevel1));

        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> PortalActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
            "Activate Portal Tab",
            nameof(PortalActivate),
            typeof(SiCWFM1Tabs),
            false,
            false,
            new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivatePortalTabLevel1));

        /// <summary>
        /// Configuration and the three Stack fields have labels and enum members without the word
        /// Tab. SiCWFM1 still republishes them under names that start with Tab.
        /// </summary>
        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> ConfigurationActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
            "Activate Configuration",
            nameof(ConfigurationActivate),
            typeof(SiCWFM1Tabs),
            false,
            false,
            new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateConfigurationLevel1));

        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> StackCollectActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
           "Activate StackCollect",
           nameof(StackCollectActivate),
           typeof(SiCWFM1Tabs),
           false,
           false,
           new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateStackCollectLevel1));

        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> StackDesignActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
           "Activate StackDesign",
           nameof(StackDesignActivate),
           typeof(SiCWFM1Tabs),
           false,
           false,
           new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateStackDesignLevel1));

        public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> StackMillActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
           "Activate StackMill",
           nameof(StackMillActivate),
           typeof(SiCWFM1Tabs),
           false,
           false,
           new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateStackMillLevel1));

		 /// <summary>
		 /// StackImport and StackExport use two different enum members, so they carry distinct
		 /// messages even though their labels differ by one word.
		 /// </summary>
		 public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> StackImport = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
           "Stack Import",
           nameof(StackImport),
           typeof(SiCWFM1Tabs),
           false,
           false,
           new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateStackGroupImportExport));

		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> StackExport = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
           "Stack Export",
           nameof(StackExport),
           typeof(SiCWFM1Tabs),
           false,
           false,
           new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateStackGroupExport));

		/// <summary>
		/// QuitRequest, Save, SaveActive and SaveAs use their field name as the label too, so for
		/// these four the label and the nameof string are equal.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> QuitRequest = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>
			(
			"QuitRequest",
			nameof(QuitRequest),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowQuitRequest)
			);


		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> Save = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>
			(
			"Save",
			nameof(Save),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowSave)
			);

		/// <summary>
		/// Save, SaveActive and SaveAs each carry their own EWorkflowMessageMapLevel1 member, and
		/// no two of them share a message instance.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> SaveActive = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>
			(
			"SaveActive",
			nameof(SaveActive),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowSaveActive)
			);

		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> SaveAs = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>
			(
			"SaveAs",
			nameof(SaveAs),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowSaveAs)
			);

		/// <summary>
		/// From here the labels are short texts such as About Case, which differ from the field
		/// names ending in Activate. A lookup by identifier must use the nameof string, not the
		/// label.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> AboutCaseActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>
			(
			"About Case",
			nameof(AboutCaseActivate),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateAboutCaseLevel1)
			);

		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> CloseCaseActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
			"Close Case",
			nameof(CloseCaseActivate),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateCloseCaseLevel1));

		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> RecentFileListActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
			"Recent File List",
			nameof(RecentFileListActivate),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateRecentFileListLevel1));

		/// <summary>
		/// Named like an action rather than a tab, but built exactly like the tab commands. Nothing
		/// in this class separates kinds of command except the enum member each message carries.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> StartApplication = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
			"Start Application",
			nameof(StartApplication),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateStartApplicationLevel1));



		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> LicensemanagmentActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>
			(
			"Licensemanagment",
			nameof(LicensemanagmentActivate),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateLicensemanagmentLevel1)
			);


		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> HelpActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>
			(
			"Help",
			nameof(HelpActivate),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowHelpActivateLevel1)
			);

		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> QuickHelpActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>
			(
			"Quick Help",
			nameof(QuickHelpActivate),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateQuickHelpLevel1)
			);


		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> ProductHomepageActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>
			(
			"Product Homepage",
			nameof(ProductHomepageActivate),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateProductHomepageLevel1)
			);


		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> PluginsActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>
			(
			"Plugins",
			nameof(PluginsActivate),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivatePluginsLevel1)
			);


		/// <summary>
		/// Separate from AboutCaseActivate: it uses a different enum member, so the two commands
		/// carry different messages.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> ShowAboutDialog = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>
			(
			"ShowAboutDialog",
			nameof(ShowAboutDialog),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowShowAboutDialog)
			);


		/// <summary>
		/// The label Close Job differs from the field name CloseActiveJobActivate, and New Job
		/// below differs from AddJobActivate. Only the nameof strings match the fields.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> CloseActiveJobActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
			"Close Job",
			nameof(CloseActiveJobActivate),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateCloseActiveJobLevel1));

		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> AddJobActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
			"New Job",
			nameof(AddJobActivate),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateAddJobLevel1));

		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> HubActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
		   "Hub",
		   nameof(HubActivate),
		   typeof(SiCWFM1Tabs),
		   false,
		   false,
		   new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateHubLevel1));

		/// <summary>
		/// The label speaks of Virtual Setup, while the field and its enum member say Treatment.
		/// SiCWFM1 exposes it as TabTreatmentActivate.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TreatmentActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
			"Activate Virtual Setup Tab",
			nameof(TreatmentActivate),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowActivateTreatmentTabLevel1));

		/// <summary>
		/// Its enum member uses a naming form unlike the other members here. SiCWFM1 has no alias
		/// for it, so it is reachable only as SiCWFM1Tabs.ModelAnalysisActivate.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> ModelAnalysisActivate = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>(
			"Activate Model Analysis Tab",
			nameof(ModelAnalysisActivate),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.eWFA_1_ANALYSIS_ACTIVATE));

		/// <summary>
		/// Last command in SiCWFM1Tabs; it is also the last alias republished by SiCWFM1.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> SendToLab = new SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1>
			(
			"SendToLab",
			nameof(SendToLab),
			typeof(SiCWFM1Tabs),
			false,
			false,
			new SiCAPIMessageWorkflowActionLevel1(EWorkflowMessageMapLevel1.SiCAPIMessageWorkflowSendToLab)
			);

    }

	/// <summary>
	/// A static alias table. Each field copies a reference from SiCWFM1Tabs, so SiCWFM1.Save and
	/// SiCWFM1Tabs.Save are one object, and any state inside a command or its message is shared.
	/// Tab commands gain a Tab prefix here, while the rest keep their SiCWFM1Tabs names. A command
	/// added to SiCWFM1Tabs gets no alias here unless a line is added.
	/// </summary>
	public static class SiCWFM1
	{
		/******************************************
		 * Commands in category TAB
		 ***/
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabAdministrationActivate = SiCWFM1Tabs.AdministrationActivate;
		/// <summary>
		/// Reading SiCWFM1Tabs.AcquisitionActivate here makes the runtime finish SiCWFM1Tabs's
		/// static initialization first, so the copied reference is already set.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabAcquisitionActivate = SiCWFM1Tabs.AcquisitionActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabMarginActivate = SiCWFM1Tabs.MarginActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabExportActivate = SiCWFM1Tabs.ExportActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabRestorationActivate = SiCWFM1Tabs.RestorationActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabMillActivate = SiCWFM1Tabs.MillActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabPortalActivate = SiCWFM1Tabs.PortalActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabConfigurationActivate = SiCWFM1Tabs.ConfigurationActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabStackCollectActivate = SiCWFM1Tabs.StackCollectActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabStackDesignActivate = SiCWFM1Tabs.StackDesignActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabStackMillActivate = SiCWFM1Tabs.StackMillActivate;
		/// <summary>
		/// TabTreatmentActivate is grouped with the tab aliases, though its label names Virtual
		/// Setup.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> TabTreatmentActivate = SiCWFM1Tabs.TreatmentActivate;

		/// <summary>
		/// From here the aliases keep exactly the names they have in SiCWFM1Tabs.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> StackImport = SiCWFM1Tabs.StackImport;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> StackExport = SiCWFM1Tabs.StackExport;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> QuitRequest = SiCWFM1Tabs.QuitRequest;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> Save = SiCWFM1Tabs.Save;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> SaveActive = SiCWFM1Tabs.SaveActive;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> SaveAs = SiCWFM1Tabs.SaveAs;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> AboutCaseActivate = SiCWFM1Tabs.AboutCaseActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> CloseCaseActivate = SiCWFM1Tabs.CloseCaseActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> RecentFileListActivate = SiCWFM1Tabs.RecentFileListActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> StartApplication = SiCWFM1Tabs.StartApplication;
		/// <summary>
		/// PortalActivate repeats TabPortalActivate: both hold the same SiCWFM1Tabs.PortalActivate
		/// reference, so either name yields one object.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> PortalActivate = SiCWFM1Tabs.PortalActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> LicensemanagmentActivate = SiCWFM1Tabs.LicensemanagmentActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> HelpActivate = SiCWFM1Tabs.HelpActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> QuickHelpActivate = SiCWFM1Tabs.QuickHelpActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> ProductHomepageActivate = SiCWFM1Tabs.ProductHomepageActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> PluginsActivate = SiCWFM1Tabs.PluginsActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> ShowAboutDialog = SiCWFM1Tabs.ShowAboutDialog;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> CloseActiveJobActivate = SiCWFM1Tabs.CloseActiveJobActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> AddJobActivate = SiCWFM1Tabs.AddJobActivate;
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> HubActivate = SiCWFM1Tabs.HubActivate;
		/// <summary>
		/// Final alias; like every line in this class it copies an existing reference and builds no
		/// new command or message.
		/// </summary>
		public static readonly SiCWFMCommand<SiCAPIMessageWorkflowActionLevel1> SendToLab = SiCWFM1Tabs.SendToLab;
	}
}
