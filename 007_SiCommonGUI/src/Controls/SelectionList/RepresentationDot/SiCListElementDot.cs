/*
 * A small dot control whose color is chosen by switching the template's visual states in the
 * "Colors" group. DotColor defaults to Gray. Every change, and every template application, calls
 * VisualStateManager.GoToState with the enum member's name, so each DotColors name must match a
 * state name in the template exactly.
 */
using System.Windows;
using System.Windows.Controls;

namespace SiCommonGUI.Controls.SelectionList.RepresentationDot {
    [TemplateVisualState(Name = "Gray", GroupName = "Colors")]
    [TemplateVisualState(Name = "Green", GroupName = "Colors")]
    [TemplateVisualState(Name = "Yellow", GroupName = "Colors")]
    [TemplateVisualState(Name = "Red", GroupName = "Colors")]
    [TemplateVisualState(Name = "Blue", GroupName = "Colors")]
    [TemplateVisualState(Name = "White", GroupName = "Colors")]
    [TemplateVisualState(Name = "Black", GroupName = "Colors")]
    public class SiCListElementDot : Control {
        public enum DotColors {
            Gray,
            Green,
            Yellow,
            Red,
            Blue,
            White,
            Black
        }

        static SiCListElementDot() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCListElementDot), new FrameworkPropertyMetadata(typeof(SiCListElementDot)));
        }

        public static readonly DependencyProperty DotColorProperty = DependencyProperty.Register("DotColor", typeof(DotColors), typeof(SiCListElementDot), new FrameworkPropertyMetadata(DotColors.Gray, new PropertyChangedCallback(DependencyPropertyChanged)));
        public DotColors DotColor {
            get { return (DotColors)GetValue(DotColorProperty); }
            set { SetValue(DotColorProperty, value); }
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // States requested before a template exists have no effect, so the current color is
            // applied again once the template is loaded.
            UpdateColor(this, DotColor);
        }

        private static void DependencyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            UpdateColor((SiCListElementDot)d, (DotColors)e.NewValue);
        }

        private static void UpdateColor(SiCListElementDot dotControl, DotColors newColor) {
            // useTransitions is true, so any transitions the template defines between colors are
            // played.
            VisualStateManager.GoToState(dotControl, newColor.ToString(), true);
        }
    }
}
