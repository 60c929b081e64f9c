/*
 * Keeps the level-1 workflow's subsystem state as dependency properties on one lazily created
 * shared object, so the GUI can bind to it. The constructor subscribes SetActiveSubsystem to the
 * activate-subsystem message. Each message sets the active subsystem, clears the requested one,
 * and shows or hides the visible one depending on whether a case is open, then asks the dockbar
 * manager to refresh. Changes of the visible subsystem are also passed on to plain .NET listeners
 * through VisibleSubsystemChanged.
 */
using System.Windows;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Commands.WorkflowMessage.Level1
{
    public class SiCWFLevel1States : DependencyObject
    {
        /// <summary>
        /// This property is read-only. Outside code can read and bind to it, but only code holding
        /// the private key can set it. Its default is NONE.
        /// </summary>
        private static readonly DependencyPropertyKey ActiveSubsystemPropertyKey = DependencyProperty.RegisterReadOnly(
            "ActiveSubsystem",
            typeof(ESubsystemMap),
            typeof(SiCWFLevel1States),
            new PropertyMetadata(ESubsystemMap.NONE));
        public static readonly DependencyProperty ActiveSubsystemProperty = ActiveSubsystemPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey VisibleSubsystemPropertyKey = DependencyProperty.RegisterReadOnly(
            "VisibleSubsystem",
            typeof(ESubsystemMap),
            typeof(SiCWFLevel1States),
            new FrameworkPropertyMetadata(ESubsystemMap.NONE_VISUALS, VisibleSubsystemPropertyChanged));
        public static readonly DependencyProperty VisibleSubsystemProperty = VisibleSubsystemPropertyKey.DependencyProperty;
        /// <summary>
        /// Unlike the other two, this is an ordinary writable property, with NONE_VISUALS as its
        /// default.
        /// </summary>
        public static readonly DependencyProperty RequestedSubsystemProperty = DependencyProperty.Register(
            "RequestedSubsystem",
            typeof(ESubsystemMap),
            typeof(SiCWFLevel1States),
            new FrameworkPropertyMetadata(ESubsystemMap.NONE_VISUALS));
        
        private static SiCWFLevel1States instance;

        /// <summary>
        /// Each instance that is built adds another handler registration; Instance creates only
        /// one.
        /// </summary>
        public SiCWFLevel1States()
        {
            // register message handler
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIActivateSubsystemLevel1)).Register(new SiCAPIMessageHandler<SiSActivateSubsystemLevel1Data>.MsgDelegate(SetActiveSubsystem));
        }

        protected void SetActiveSubsystem(SiSActivateSubsystemLevel1Data data)
        {
            ActiveSubsystem = data.m_eActiveSubsystem;

            RequestedSubsystem = ESubsystemMap.NONE_VISUALS;
            // A null case-open flag is treated as closed, so, just as with false, the visible
            // subsystem falls back to NONE_VISUALS.
            if (data.m_bIsCaseOpen.HasValue && data.m_bIsCaseOpen.Value)
                // case is open, so let's pick the subsystem the simplex told us to
                VisibleSubsystem = data.m_eActiveSubsystem;
            else
                // case is not open so dockbar has to be hidden
                VisibleSubsystem = ESubsystemMap.NONE_VISUALS;

            // This call comes last, once all three properties hold their new values.
            SiCDockbarManager.Instance.SetDockbarVisiblityInCurrentTab();
        }

        public event DependencyPropertyChangedEventHandler VisibleSubsystemChanged;

        public ESubsystemMap ActiveSubsystem 
        {
            get { return (ESubsystemMap)GetValue(ActiveSubsystemPropertyKey.DependencyProperty); }
            set { SetValue(ActiveSubsystemPropertyKey, value); }
        }

        public ESubsystemMap VisibleSubsystem 
        {
            get { return (ESubsystemMap)GetValue(VisibleSubsystemPropertyKey.DependencyProperty); }
            set { SetValue(VisibleSubsystemPropertyKey, value); }
        }

        /// <summary>
        /// WPF calls this only when the effective value changes, so setting the same subsystem
        /// twice raises no VisibleSubsystemChanged. The local variable named instance is the
        /// sender, not the static field.
        /// </summary>
        private static void VisibleSubsystemPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var instance = sender as SiCWFLevel1States;
            var handler = instance.VisibleSubsystemChanged;
            if (handler != null)
            {
                handler(instance, args);
            }
        }

        public ESubsystemMap RequestedSubsystem 
        {
            get { return (ESubsystemMap)GetValue(RequestedSubsystemProperty); }
            set { SetValue(RequestedSubsystemProperty, value); }
        }

        /// <summary>
        /// The object is created on the first read and then kept. That first read also runs the
        /// constructor's message registration.
        /// </summary>
        public static SiCWFLevel1States Instance
        {
            get
            {
                if( instance == null)
                {
                    instance = new SiCWFLevel1States();
                }

                return instance;
            }
        }

    }
}
