/*
 * Clickable element whose DataContext is bound, by ToothNumber, to an entry of the controller's
 * Smarties collection. Left or right clicks on that entry are reported back to the same controller
 * through ElementClicked. The mouse overrides form a small press-release tracker: a press counts
 * only while the pointer is over the control. A release triggers the report only if a press was
 * counted and the pointer is still over the control.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Model;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Controls
{
    public class SiCIntermediateButton : ButtonBase
    {
        public static readonly DependencyProperty RotationAngleProperty = DependencyProperty.Register("RotationAngle", typeof(double), typeof(SiCIntermediateButton), new FrameworkPropertyMetadata(0.0));
        /// <summary>
        /// As in the dot mask, the binding is made only in the change callback, so a value left at
        /// the default 0 never binds DataContext.
        /// </summary>
        public static readonly DependencyProperty ToothNumberProperty = DependencyProperty.Register("ToothNumber", typeof(int), typeof(SiCIntermediateButton), new FrameworkPropertyMetadata(0, ToothNumberPropertyChanged));

        /// <summary>
        /// Set by a press over the control and cleared by every left or right release. Leaving the
        /// control does not clear it, so pressing, leaving, re-entering and then releasing still
        /// reports a click.
        /// </summary>
        private bool mIsMouseButtonDown = false;
        private bool mIsMouseOverButton = false;

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            mIsMouseOverButton = true;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            mIsMouseOverButton = false;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if ((mIsMouseOverButton == true) && (mIsMouseButtonDown == false))
            {
                mIsMouseButtonDown = true;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if ((mIsMouseButtonDown == true) && (mIsMouseOverButton == true))
            {
                // True marks a left click, while the right-button path passes false. DataContext
                // is cast to the element base type, so it must hold such an element when a click
                // completes.
                SiCToothSelectorController.Instance.ElementClicked((SiCToothSelectorElementRepresentationBase)DataContext, true);
            }

            mIsMouseButtonDown = false;
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            if ((mIsMouseOverButton == true) && (mIsMouseButtonDown == false))
            {
                mIsMouseButtonDown = true;
            }
        }

        /// <summary>
        /// Both buttons share one pressed flag: a left press followed by a right release reaches
        /// this point and reports a right click (false).
        /// </summary>
        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            if ((mIsMouseButtonDown == true) && (mIsMouseOverButton == true))
            {
                SiCToothSelectorController.Instance.ElementClicked((SiCToothSelectorElementRepresentationBase)DataContext, false);
            }

            mIsMouseButtonDown = false;
        }

        public double RotationAngle
        {
            get
            {
                return (double)GetValue(RotationAngleProperty);
            }
            set
            {
                SetValue(RotationAngleProperty, value);
            }
        }

        static SiCIntermediateButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCIntermediateButton), new FrameworkPropertyMetadata(typeof(SiCIntermediateButton)));
        }

        protected static void ToothNumberPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SiCIntermediateButton intermediateButton =  d as SiCIntermediateButton;

            if (intermediateButton != null)
            {
                string bindingPath = string.Format("Smarties[{0}]", e.NewValue);

                Binding binding = new Binding(bindingPath)
                {
                    Source = SiCToothSelectorController.Instance,
                    Mode = BindingMode.OneWay
                };

                intermediateButton.SetBinding(FrameworkElement.DataContextProperty, binding);
            }
        }

        public int ToothNumber
        {
            get
            {
                return (int)GetValue(ToothNumberProperty);
            }
            set
            {
                SetValue(ToothNumberProperty, value);
            }
        }
    }
}
