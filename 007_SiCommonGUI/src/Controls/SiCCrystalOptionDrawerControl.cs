using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// The drawer of the crystal layer's options; it slides in, out or half way. Its template
    /// shows the state through the visual states of the same names as EDrawerStates.
    /// </summary>
    public class SiCCrystalOptionDrawerControl : ContentControl
    {
        public enum EDrawerStates
        {
            eDS_OUT,
            eDS_IN,
            eDS_MID
        }

        public static readonly DependencyProperty DrawerStateProperty =
            DependencyProperty.Register(nameof(DrawerState), typeof(EDrawerStates), typeof(SiCCrystalOptionDrawerControl), new FrameworkPropertyMetadata(EDrawerStates.eDS_OUT));

        static SiCCrystalOptionDrawerControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCCrystalOptionDrawerControl), new FrameworkPropertyMetadata(typeof(SiCCrystalOptionDrawerControl)));
        }

        public EDrawerStates DrawerState
        {
            get { return (EDrawerStates)GetValue(DrawerStateProperty); }
            private set { SetValue(DrawerStateProperty, value); }
        }

        public void SwitchDrawerState(EDrawerStates state)
        {
            DrawerState = state;
            VisualStateManager.GoToState(this, state.ToString(), true);
        }
    }
}
