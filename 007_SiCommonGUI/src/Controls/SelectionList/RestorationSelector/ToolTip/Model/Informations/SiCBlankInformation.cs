/*
 * Holds the details of one blank for a restoration tooltip as WPF dependency properties, so bound
 * views follow changes to them. The second partial part fixes this entry's sort priority at 10,
 * which CompareTo uses to order it against other information entries. Update merges values from
 * another information object. The tooltip model reaches it through the base type when a source
 * item is replaced.
 */
using VelleVan.Consts;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    /// <summary>
    /// This class handles the information which holds the blank element
    /// </summary>
    public partial class SiCBlankInformation : SiCRestorationInformationBase
    {
        /// <summary>
        /// Registered with an empty-string default, so an instance whose BlankID was never set
        /// reads an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty BlankIDProperty
            = DependencyProperty.Register("BlankID",
            typeof(string), typeof(SiCBlankInformation), new FrameworkPropertyMetadata(string.Empty));

        public string BlankID
        {
            get { return (string)GetValue(BlankIDProperty); }
            set { SetValue(BlankIDProperty, value); }
        }

        /// <summary>
        /// Defaults to the enum's zero value until Update or a setter assigns a real position.
        /// </summary>
        public static readonly DependencyProperty ItemPosProperty
            = DependencyProperty.Register("ItemPos",
            typeof(SiEMultiBlockAdapterPosition), typeof(SiCBlankInformation),
            new FrameworkPropertyMetadata(default(SiEMultiBlockAdapterPosition)));

        public SiEMultiBlockAdapterPosition ItemPos
        {
            get { return (SiEMultiBlockAdapterPosition)GetValue(ItemPosProperty); }
            set { SetValue(ItemPosProperty, value); }
        }

        /// <summary>
        /// The default is written as 0u because WPF requires a dependency property default to match
        /// the registered type exactly; an int 0 would make registration throw.
        /// </summary>
        public static readonly DependencyProperty MillingDeviceSerialNumberProperty
            = DependencyProperty.Register("MillingDeviceSerialNumber",
            typeof(uint), typeof(SiCBlankInformation), new FrameworkPropertyMetadata(0u));

        public uint MillingDeviceSerialNumber
        {
            get { return (uint)GetValue(MillingDeviceSerialNumberProperty); }
            set { SetValue(MillingDeviceSerialNumberProperty, value); }
        }

        public static readonly DependencyProperty MillingDeviceNameProperty
            = DependencyProperty.Register("MillingDeviceName",
            typeof(string), typeof(SiCBlankInformation), new FrameworkPropertyMetadata(string.Empty));

        public string MillingDeviceName
        {
            get { return (string)GetValue(MillingDeviceNameProperty); }
            set { SetValue(MillingDeviceNameProperty, value); }
        }

        /// <summary>
        /// This is a plain CLR property, not a dependency property, so changing it raises no change
        /// notification, and Update never copies it.
        /// </summary>
        public SiETooltipDetails TooltipDetails { get; set; }
    }

    public partial class SiCBlankInformation : SiCRestorationInformationBase
    {
        public override int SortPriority => 10;
        /// <summary>
        /// Returns the priority difference. For example, this entry (10) compared with one of
        /// priority 20 gives -10, so an ascending sort puts the blank first. A null or
        /// non-information argument fails at the cast.
        /// </summary>
        public override int CompareTo(object obj)
        {
            int otherPriority = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - otherPriority;
        }

        public override void Update(SiCRestorationInformationBase info)
        {
            // Base fields are merged first; the blank-specific fields follow only when the source
            // is also a blank entry.
            base.Update(info);
            if (info is SiCBlankInformation blankInformation)
            {
                // The two strings are overwritten only when the source value is non-null and
                // SiSStringTemplates.IsIgnore rejects it. ItemPos and the serial number are always
                // copied, so a source serial of 0 replaces a known one.
                if (blankInformation.BlankID != null && !SiSStringTemplates.IsIgnore(blankInformation.BlankID))
                    BlankID = blankInformation.BlankID;
                ItemPos = blankInformation.ItemPos;
                MillingDeviceSerialNumber = blankInformation.MillingDeviceSerialNumber;
                if (blankInformation.MillingDeviceName != null && !SiSStringTemplates.IsIgnore(blankInformation.MillingDeviceName))
                    MillingDeviceName = blankInformation.MillingDeviceName;
            }
        }
    }
}
