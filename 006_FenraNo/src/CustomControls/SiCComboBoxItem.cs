/*
 * A combo box item that keeps a pressed flag for the duration of a left-button press and can
 * consume mouse-up events. Left-button preview events set the flag; release or the pointer leaving
 * clear it. A mouse-up is marked handled whenever the parent combo box it points to reports that
 * the current input is not a touch tap, so only direct taps go through unhandled. When no parent
 * is assigned, the item behaves like a plain ComboBoxItem for mouse-up.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FenraNo.CustomControls
{
    public class SiCComboBoxItem : ComboBoxItem
    {
        #region FIELDS
        /// <summary>
        /// Defaults to null; OnMouseUp reaches through it with null-conditional access, so an item
        /// without a parent never has its mouse-up consumed.
        /// </summary>
        public static readonly DependencyProperty DropDownParentProperty = DependencyProperty.Register(nameof(DropDownParent), typeof(SiCComboBox), typeof(SiCComboBoxItem), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Neither this flag nor PreventDisableOpacity is read anywhere in this class; both only
        /// hold the value assigned to the item, with false as default.
        /// </summary>
        public static readonly DependencyProperty HasDoubleSeparatorProperty = DependencyProperty.Register("HasDoubleSeparator", typeof(bool), typeof(SiCComboBoxItem), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Written by the mouse handlers below with SetCurrentValue, so a binding set on it is kept
        /// rather than replaced by a local value.
        /// </summary>
        public static readonly DependencyProperty IsPressedProperty = DependencyProperty.Register("IsPressed", typeof(bool), typeof(SiCComboBoxItem), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty PreventDisableOpacityProperty = DependencyProperty.Register("PreventDisableOpacity", typeof(bool), typeof(SiCComboBoxItem), new FrameworkPropertyMetadata(false));

        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// The DropDownParent Dependency Property.
        /// </summary>
        [Browsable(true)]
        [Category(SiConstants.EvvovikCategoryName)]
        [Description(@"MyDescription")]
        public SiCComboBox DropDownParent
        {
            get
            {
                return (SiCComboBox)GetValue(DropDownParentProperty);
            }
            set
            {
                SetValue(DropDownParentProperty, value);
            }
        }

        /// <summary>
        /// The HasDoubleSeparator Dependency Property.
        /// </summary>
        [Browsable(true)]
        [Category(SiConstants.EvvovikCategoryName)]
        [Description("Gibt zurück oder setzt, ob das ComboBoxItem mit zwei Separatoren abgetrennt werden soll.")]
        public bool HasDoubleSeparator
        {
            get { return (bool)GetValue(HasDoubleSeparatorProperty); }
            set { SetValue(HasDoubleSeparatorProperty, value); }
        }

        /// <summary>
        /// The IsPressed Dependency Property.
        /// </summary>
        public bool IsPressed
        {
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }

        /// <summary>
        /// The PreventDisableOpacity Dependency Property.
        /// </summary>
        [Browsable(true)]
        [Category(SiConstants.EvvovikCategoryName)]
        [Description("Gibt zurück oder setzt, dass die Opacity weiter unten im visuellen Baum individueller angepasst werden kann")]
        public bool PreventDisableOpacity
        {
            get
            {
                return (bool)GetValue(PreventDisableOpacityProperty);
            }
            set
            {
                SetValue(PreventDisableOpacityProperty, value);

            }
        }
        #endregion //PUBLIC PROPERTIES

        #region CONSTRUCTORS

        public SiCComboBoxItem()
        {
        }

        /// <summary>
        /// The static constructor for this custom control.
        /// </summary>
        static SiCComboBoxItem()
        {
            // Makes WPF resolve the default style under this type's key instead of inheriting the
            // ComboBoxItem style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCComboBoxItem),
                new FrameworkPropertyMetadata(typeof(SiCComboBoxItem)));
        }
        #endregion //CONSTRUCTORS

        #region API EVENTHANDLER

        /// <summary>
        /// let a comboboxitem respond only to direct clicks
        /// </summary>
        /// <param name="e"></param>

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
			// The comparison with false matters: a missing parent or device makes the whole
			// expression null, which is not false, so the event is left alone in that case.
			if (DropDownParent?.MessageTouchDevice?.IsCurrentTouchTap() == false)
			{
                // The flag is set before the base handler runs, so the event reaches the base
                // handler and the rest of its route already marked as handled.
                e.Handled = true;
            }
            base.OnMouseUp(e);
        }
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // The base handler runs first, and only then is the pressed state raised.
            SetCurrentValue(IsPressedProperty, true);
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            // Released left button ends the pressed state even if the mouse-up itself is later
            // marked handled in OnMouseUp.
            SetCurrentValue(IsPressedProperty, false);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving while the button is still down also clears the flag, so dragging off the
            // item does not leave it looking pressed.
            SetCurrentValue(IsPressedProperty, false);
            // The leave event is marked handled after the base handler and the flag reset have
            // run.
            e.Handled = true;
        }
        #endregion //API EVENTHANDLER
    }

}
