/*
 * A WPF control exposes a SelectedView property whose changes drive a ValueVisible flag: the
 * change callback sets ValueVisible true when the new view is IncisalEdge and false for any other
 * view. The static constructor sets the default style key to this type, so its look comes from a
 * theme style keyed by the type.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    public class SiCDentineConfigurationViewControl : Control
    {
        /// <summary>
        /// The default view is LabialColor, and the callback runs only on a change, so ValueVisible
        /// keeps its false default until another view is set.
        /// </summary>
        public static DependencyProperty SelectedViewProperty =
             DependencyProperty.Register("SelectedView", typeof(SiCDentineCoreControl.ViewSelection), typeof(SiCDentineConfigurationViewControl),
                 new FrameworkPropertyMetadata(SiCDentineCoreControl.ViewSelection.LabialColor,
                 new PropertyChangedCallback(SelectedViewChanged)));

        public SiCDentineCoreControl.ViewSelection SelectedView
        {
            get { return (SiCDentineCoreControl.ViewSelection)GetValue(SelectedViewProperty); }
            set { SetValue(SelectedViewProperty, value); }
        }

        //SelectedView属性改变触发此函数，如果所选视图为IncisalEdge，则显示在界面上，否则不显示
        private static void SelectedViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SiCDentineConfigurationViewControl p = d as SiCDentineConfigurationViewControl;
            if (((SiCDentineCoreControl.ViewSelection)e.NewValue).Equals(SiCDentineCoreControl.ViewSelection.IncisalEdge))
            {
                // SetCurrentValue, unlike SetValue, leaves any binding on ValueVisible in place.
                p.SetCurrentValue(ValueVisibleProperty, true);
            }
            else
            {
                p.SetCurrentValue(ValueVisibleProperty, false);
            }
        }

        public static DependencyProperty ValueVisibleProperty =
                            DependencyProperty.Register("ValueVisible", typeof(bool), typeof(SiCDentineConfigurationViewControl));

        public bool ValueVisible
        {
            get { return (bool)GetValue(ValueVisibleProperty); }
            set { SetValue(ValueVisibleProperty, value); }
        }

        static SiCDentineConfigurationViewControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDentineConfigurationViewControl),
                new FrameworkPropertyMetadata(typeof(SiCDentineConfigurationViewControl)));
        } 
    }
}
