/*
 * Shows mill info for one target without progress. The constructor looks up the device type from
 * the target ID and picks a chamber icon brush from application resources. For the MCXL2 and Atlas
 * types, the message's info type chooses between two icons. It adds no message handling of its
 * own: RegisterMessages and UnregisterMessages only call the base versions.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.Mill.Status;
using System;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls.Mill
{
    public class SiCMillInfoStatusControl : SiCMillInfoControl
    {
        /// <summary>
        /// Registered separately from the progress control's property of the same name, with this
        /// class as owner and a null default.
        /// </summary>
        public static readonly DependencyProperty ChamberIconBrushProperty;

        static SiCMillInfoStatusControl()
        {
            ChamberIconBrushProperty = DependencyProperty.Register("ChamberIconBrush", typeof(Brush), typeof(SiCMillInfoStatusControl), new FrameworkPropertyMetadata(null));
            // Makes WPF look up the default style keyed by this type rather than by the base
            // class.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCMillInfoStatusControl), new FrameworkPropertyMetadata(typeof(SiCMillInfoStatusControl)));
        }

        /// <summary>
        /// The target ID is converted before MillInfoParams is stored, so an ID that can't be
        /// converted to a uint throws with nothing set. An unsupported device type throws from
        /// setupImage after MillInfoParams is already set.
        /// </summary>
        public SiCMillInfoStatusControl(SiSNewMillInfoParams millInfoParams)
        {
            uint uiSerialNumber = Convert.ToUInt32(millInfoParams.keyContext.GetTargetID());
            MillInfoParams = millInfoParams;
            setupImage(getDeviceTypeFromSerialNumber(uiSerialNumber), millInfoParams.eInfo);
        }

        public Brush ChamberIconBrush
        {
            get { return (Brush)GetValue(ChamberIconBrushProperty); }
            set { SetValue(ChamberIconBrushProperty, value); }
        }

        /// <summary>
        /// Same lookup as in the progress control, with the target ID used as the serial number
        /// key.
        /// </summary>
        private SiEDeviceType getDeviceTypeFromSerialNumber(uint uiSerialNumber)
        {
            SiEDeviceType type = SiCMillStatusManager.Instance.GetDeviceType(uiSerialNumber);

            return type;
        }

        /// <summary>
        /// Unlike the progress panel, the MCXL2 and Atlas types depend on eInfo here.
        /// </summary>
        private void setupImage(SiEDeviceType type, ENewMillInfoType eInfo)
        {
            // Cases that return have found an icon; breaks and unlisted types reach the throw
            // after the switch. A missing resource, or one that isn't a Brush, leaves
            // ChamberIconBrush null rather than failing.
            switch (type)
            {
                case SiEDeviceType.deDeviceTypeNone:
                    break;
                case SiEDeviceType.deDeviceTypeMCL:
                    {
                        ChamberIconBrush = System.Windows.Application.Current.TryFindResource("IDI_MCLBURCHANGECS") as Brush;
                        return;
                    }
                case SiEDeviceType.deDeviceTypeMCLLithium:
                    {
                        ChamberIconBrush = System.Windows.Application.Current.TryFindResource("IDI_MCLBURCHANGELS") as Brush;
                        return;
                    }
                case SiEDeviceType.deDeviceTypeMCXL:
                    {
                        ChamberIconBrush = System.Windows.Application.Current.TryFindResource("IDI_MCXLBURCHANGECS") as Brush;
                        return;
                    }
                case SiEDeviceType.deDeviceTypeMCXLLithium:
                case SiEDeviceType.deDeviceTypeMCXLC4Lithium:
                    {
                        ChamberIconBrush = System.Windows.Application.Current.TryFindResource("IDI_MCXLBURCHANGELS") as Brush;
                        return;
                    }
                case SiEDeviceType.deDeviceTypeInlab:
                    break;
                case SiEDeviceType.deDeviceTypeInlab22:
                    break;
                case SiEDeviceType.deDeviceTypeInlab2x38:
                    break;
                case SiEDeviceType.deDeviceTypeSpeedfireFurnace:
                    break;
                case SiEDeviceType.deDeviceTypeSpeedfireSinterMaterials:
                    break;
                case SiEDeviceType.deDeviceTypeMulti:
                    break;
                // An MCXL2 with eInfo eNewMillInfoTypeToolChange420 gets IDI_LockScrew420; with
                // any other info type it gets IDI_MCXLBURCHANGECS.
                case SiEDeviceType.deDeviceTypeMCXL2:
                case SiEDeviceType.deDeviceTypeMCXL2Lithium:
                case SiEDeviceType.deDeviceTypeAtlasMill:
                case SiEDeviceType.deDeviceTypeAtlasMillSiroDC5:
                    {
                        if (eInfo.Equals(ENewMillInfoType.eNewMillInfoTypeToolChange420))
                        {
                            ChamberIconBrush = System.Windows.Application.Current.TryFindResource("IDI_LockScrew420") as Brush;
                            return;

                        }
                        ChamberIconBrush = System.Windows.Application.Current.TryFindResource("IDI_MCXLBURCHANGECS") as Brush;
                        return;
                    }
                case SiEDeviceType.deDeviceTypeTscanWand:
                    break;
                case SiEDeviceType.deDeviceTypeTscan3D:
                    break;
                case SiEDeviceType.deDeviceTypeSpeedfireFurnaceN7N8:
                    break;
                case SiEDeviceType.deDeviceTypeSpeedfireKiln:
                    break;
                case SiEDeviceType.deDeviceTypeInLabProfire:
                    break;
                case SiEDeviceType.deDeviceTypeInLabProfireC5:
                    break;
                // deDeviceTypeMCXLC4 has its own key; its Lithium variant is handled with MCXL
                // Lithium above.
                case SiEDeviceType.deDeviceTypeMCXLC4:
                    {
                        ChamberIconBrush = System.Windows.Application.Current.TryFindResource("IDI_MCD12BURCHANGE") as Brush;
                        return;
                    }
                default:
                    break;
            }
            throw new NotImplementedException("SiEDeviceType not supported");
        }

        /// <summary>
        /// Only calls the base, so this control subscribes to no message beyond those the base
        /// registers.
        /// </summary>
        protected override void RegisterMessages()
        {
            base.RegisterMessages();
        }

        /// <summary>
        /// Mirrors RegisterMessages by doing only the base unregistration.
        /// </summary>
        public override void UnregisterMessages()
        {
            base.UnregisterMessages();
        }

    }
}
