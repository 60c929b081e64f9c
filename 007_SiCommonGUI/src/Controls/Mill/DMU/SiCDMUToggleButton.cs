/*
 * Defines a toggle button for the DMU view whose look is driven through named visual states rather
 * than through its checked state. MouseInside switches between MouseOver and Normal while the
 * button is enabled. Selected switches between Pressed and Normal. Material picks a colour state
 * from the material group colour, applied when Material changes and again, without animation, once
 * the button is loaded.
 */
using System.Windows;
using FenraNo.CustomControls;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.Mill.DMU
{
    internal class SiCDMUToggleButton : SiCToggleButton
    {
        #region MouseInside

        [System.ComponentModel.Description("mouse inside ?")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public bool MouseInside
        {
            get
            {
                return (bool)GetValue(MouseInsideProperty);
            }
            set
            {
                SetValue(MouseInsideProperty, value);
            }
        }

        public static readonly DependencyProperty MouseInsideProperty =
         DependencyProperty.Register("MouseInside", typeof(bool),
         typeof(SiCDMUToggleButton),
         new FrameworkPropertyMetadata(false, new PropertyChangedCallback(MouseInsidePropertyChanged), new CoerceValueCallback(MouseInsideCoerceValue)));

        /// <summary>
        /// Same rule as in the list item: only an enabled button changes state on mouse movement.
        /// </summary>
        private static void MouseInsidePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCDMUToggleButton;
            if (element != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                if (element.IsEnabled)
                {
                    if (newValue)
                        VisualStateManager.GoToState(element, "MouseOver", true);
                    else
                        VisualStateManager.GoToState(element, "Normal", true);
                }
            }
        }

        private static object MouseInsideCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        #endregion MouseInside

        #region Selected

        [System.ComponentModel.Description("element selected?")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public bool Selected
        {
            get
            {
                return (bool)GetValue(SelectedProperty);
            }
            set
            {
                SetValue(SelectedProperty, value);
            }
        }

        public static readonly DependencyProperty SelectedProperty =
         DependencyProperty.Register("Selected", typeof(bool),
         typeof(SiCDMUToggleButton),
         new FrameworkPropertyMetadata(false, new PropertyChangedCallback(SelectedPropertyChanged), new CoerceValueCallback(SelectedCoerceValue)));

        /// <summary>
        /// Unlike MouseInside, this sets Pressed or Normal whatever IsEnabled is, so a disabled
        /// button can still show as pressed.
        /// </summary>
        private static void SelectedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCDMUToggleButton;
            if (element != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                if (newValue)
                    VisualStateManager.GoToState(element, "Pressed", true);
                else
                    VisualStateManager.GoToState(element, "Normal", true);
            }
        }

        private static object SelectedCoerceValue(DependencyObject sender, object baseValue)
        {
            return baseValue;
        }

        #endregion Selected

        #region Material

        [System.ComponentModel.Description("materialfarbe")]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Browsable(true)]
        public SiEMaterialClassMPGroupColor Material
        {
            get
            {
                return (SiEMaterialClassMPGroupColor)GetValue(MaterialProperty);

            }
            set
            {
                SetValue(MaterialProperty, value);
            }
        }

        /// <summary>
        /// The default is None, and the changed callback only fires when the value actually
        /// changes. A button that keeps None never gets it from here, which is why the Loaded
        /// handler applies the state too.
        /// </summary>
        public static readonly DependencyProperty MaterialProperty =
         DependencyProperty.Register("Material", typeof(SiEMaterialClassMPGroupColor),
         typeof(SiCDMUToggleButton),
         new FrameworkPropertyMetadata(SiEMaterialClassMPGroupColor.None, new PropertyChangedCallback(MaterialPropertyChanged), new CoerceValueCallback(MaterialCoerceValue)));

        private static void MaterialPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCDMUToggleButton;
            if (element != null && args.NewValue != null)
            {
                SiEMaterialClassMPGroupColor newValue = (SiEMaterialClassMPGroupColor)args.NewValue;
                // update states
                UpdateVisualStates(element, newValue, true);
            }
        }


        /// <summary>
        /// Maps each material group colour to a visual state name; for example, Available_01 gives
        /// c130 and Required_04 gives c2757. None, and any value without its own case such as Wait,
        /// give none. If the template has no state of that name, GoToState returns false and the
        /// look is unchanged.
        /// </summary>
        private static void UpdateVisualStates(SiCDMUToggleButton element, SiEMaterialClassMPGroupColor state, bool animate)
        {
            // update states
            string stateString;
            switch (state)
            {
                case SiEMaterialClassMPGroupColor.Required_03:
                    stateString = "cWhite";
                    break;
                default:
                case SiEMaterialClassMPGroupColor.None:
                    stateString = "none";
                    break;
                case SiEMaterialClassMPGroupColor.Available_01:
                    stateString = "c130";
                    break;
                case SiEMaterialClassMPGroupColor.Preferred_02:
                    stateString = "c6018";
                    break;
                case SiEMaterialClassMPGroupColor.Required_01:
                    stateString = "c425";
                    break;
                case SiEMaterialClassMPGroupColor.Required_02:
                    stateString = "c109";
                    break;
                case SiEMaterialClassMPGroupColor.Required_04:
                    stateString = "c2757";
                    break;
            }
            VisualStateManager.GoToState(element, stateString, animate);
        }

        /// <summary>
        /// Runs before the changed callback. For None or a raw value of -1, it moves the button
        /// through c130 and leaves it in none, then returns the value unchanged so normal change
        /// handling still follows.
        /// </summary>
        private static object MaterialCoerceValue(DependencyObject sender, object baseValue)
        {
            var element = sender as SiCDMUToggleButton;
            if (element != null && baseValue != null)
            {
                SiEMaterialClassMPGroupColor test = (SiEMaterialClassMPGroupColor)baseValue;
                if ((int)test == -1 || test == SiEMaterialClassMPGroupColor.None)
                {
                    VisualStateManager.GoToState(element, "c130", true);
                    VisualStateManager.GoToState(element, "none", true);
                }
            }
            return baseValue;
        }
        #endregion Material


        public SiCDMUToggleButton()
            : base()
        {
            Loaded += SiCDMUToggleButton_Loaded;
        }

        /// <summary>
        /// Applies the current Material without animation once the button is loaded. This also
        /// covers a Material that stayed at None and so never raised the changed callback.
        /// </summary>
        private void SiCDMUToggleButton_Loaded(object sender, RoutedEventArgs e)
        {
            // init
            UpdateVisualStates(this, this.Material, false);

        }

    }
}
