/*
 * Holds the values shown for a blank in the restoration tooltip: blank ID, item position, and the
 * serial number and name of the milling device. They are dependency properties, so bindings to
 * them update when a value is set. Entries are ordered against the other tooltip entries by a
 * fixed priority of 10. Update merges another blank entry into this one, but keeps the current ID
 * and device name when the incoming text is null or matched by SiSStringTemplates.IsIgnore.
 */
using VelleVan.Consts;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    public class SiCBlankInformation : SiCRestorationInformationBase
    {
        public static readonly DependencyProperty BlankIDProperty = DependencyProperty.Register(
            "BlankID", typeof(string), typeof(SiCBlankInformation), new FrameworkPropertyMetadata(string.Empty));

        public string BlankID
        {
            get { return (string)GetValue(BlankIDProperty); }
            set { SetValue(BlankIDProperty, value); }
        }

        public static readonly DependencyProperty ItemPosProperty = DependencyProperty.Register(
            "ItemPos", typeof(SiEMultiBlockAdapterPosition), typeof(SiCBlankInformation), new FrameworkPropertyMetadata(default(SiEMultiBlockAdapterPosition)));

        public SiEMultiBlockAdapterPosition ItemPos
        {
            get { return (SiEMultiBlockAdapterPosition)GetValue(ItemPosProperty); }
            set { SetValue(ItemPosProperty, value); }
        }

        public static readonly DependencyProperty MillingDeviceSerialNumberProperty = DependencyProperty.Register(
            "MillingDeviceSerialNumber", typeof(uint), typeof(SiCBlankInformation), new FrameworkPropertyMetadata((uint)0));

        public uint MillingDeviceSerialNumber
        {
            get { return (uint)GetValue(MillingDeviceSerialNumberProperty); }
            set { SetValue(MillingDeviceSerialNumberProperty, value); }
        }

        public static readonly DependencyProperty MillingDeviceNameProperty = DependencyProperty.Register(
            "MillingDeviceName", typeof(string), typeof(SiCBlankInformation), new FrameworkPropertyMetadata(string.Empty));

        public string MillingDeviceName
        {
            get { return (string)GetValue(MillingDeviceNameProperty); }
            set { SetValue(MillingDeviceNameProperty, value); }
        }

        /// <summary>
        /// This is a plain property rather than a dependency property, so setting it raises no
        /// change notification, and Update does not copy it.
        /// </summary>
        public SiETooltipDetails TooltipDetails { get; set; }

        public override int SortPriority => 10;

        public override int CompareTo(object obj)
        {
            // The argument is cast, so null or an object that is not a restoration information
            // throws. Against a drill parameter entry (priority 310) the result is 10 - 310 =
            // -300, which places this entry first.
            int objectPriority = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - objectPriority;
        }

        public override void Update(SiCRestorationInformationBase info)
        {
            base.Update(info);
            if (info is SiCBlankInformation blankInfo)
            {
                if (blankInfo.BlankID != null && !SiSStringTemplates.IsIgnore(blankInfo.BlankID))
                {
                    this.BlankID = blankInfo.BlankID;
                }
                // Position and serial number are copied even when they hold their defaults, unlike
                // the two strings around them, which are filtered.
                this.ItemPos = blankInfo.ItemPos;
                this.MillingDeviceSerialNumber = blankInfo.MillingDeviceSerialNumber;
                if (blankInfo.MillingDeviceName != null && !SiSStringTemplates.IsIgnore(blankInfo.MillingDeviceName))
                {
                    this.MillingDeviceName = blankInfo.MillingDeviceName;
                }
            }
        }
    }
}
