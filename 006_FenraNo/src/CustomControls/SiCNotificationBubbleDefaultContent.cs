using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Die Content für die Notification (wenn die Types Text, Warning, Error oder Info verwendet werden - default Styles)
    /// </summary>
    public class SiCNotificationBubbleDefaultContent : Control
    {
        #region DependencyProperties

        #region ContentText

        /// <summary>
        /// Gets/sets the Text that will be displayed inside the NotificationBubble.
        /// </summary>
        [Browsable(true)]
        [Category("Evvovik")]
        [Description("Gibt den Text zurück, der innerhalb der NotificationBubble angezeigt werden soll.")]
        public string ContentText
        {
            get { return (string)GetValue(ContentTextProperty); }
            set { SetValue(ContentTextProperty, value); }
        }

        /// <summary>
        /// DependencyProperty for property <see cref="ContentText" />
        /// </summary>
        public static readonly DependencyProperty ContentTextProperty =
            DependencyProperty.Register("ContentText", typeof(string), typeof(SiCNotificationBubbleDefaultContent), new FrameworkPropertyMetadata(String.Empty));

        #endregion

        #region Buttons

        /// <summary>
        /// Returns the <see cref="SiCButtonDefinition"/>s that will be displayed in the NotificationBubble.
        /// </summary>
        public ObservableCollection<SiCButtonDefinition> Buttons
        {
            // Never null after construction, since the constructor assigns it.
            get { return (ObservableCollection<SiCButtonDefinition>)GetValue(ButtonsProperty); }
            private set { SetValue(ButtonsPropertyKey, value); }
        }

        /// <summary>
        /// Registered read-only, so only this class can replace the collection. Callers change its
        /// contents instead.
        /// </summary>
        static readonly DependencyPropertyKey ButtonsPropertyKey =
            DependencyProperty.RegisterReadOnly("Buttons", typeof(ObservableCollection<SiCButtonDefinition>), typeof(SiCNotificationBubbleDefaultContent), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// DependencyProperty for property <see cref="Buttons" />
        /// </summary>
        public static readonly DependencyProperty ButtonsProperty = ButtonsPropertyKey.DependencyProperty;

        #endregion

        #region CheckBoxes

        /// <summary>
        /// Returns the <see cref="SiCCheckBoxDefinition"/>s that will be displayed in the NotificationBubble.
        /// </summary>
        public ObservableCollection<SiCCheckBoxDefinition> CheckBoxes
        {
            // Same rules as Buttons: set once per instance in the constructor, replaced only by
            // this class.
            get { return (ObservableCollection<SiCCheckBoxDefinition>)GetValue(CheckBoxesProperty); }
            private set { SetValue(CheckBoxesPropertyKey, value); }
        }

        static readonly DependencyPropertyKey CheckBoxesPropertyKey =
            DependencyProperty.RegisterReadOnly("CheckBoxes", typeof(ObservableCollection<SiCCheckBoxDefinition>), typeof(SiCNotificationBubbleDefaultContent), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// DependencyProperty for property <see cref="CheckBoxes" />
        /// </summary>
        public static readonly DependencyProperty CheckBoxesProperty = CheckBoxesPropertyKey.DependencyProperty;

        #endregion

        #region RadioButtons

        /// <summary>
        /// Returns the <see cref="SiCRadioButtonDefinition"/>s that will be displayed in the NotificationBubble.
        /// </summary>
        public ObservableCollection<SiCRadioButtonDefinition> RadioButtons
        {
            // Same rules as Buttons: set once per instance in the constructor, replaced only by
            // this class.
            get { return (ObservableCollection<SiCRadioButtonDefinition>)GetValue(RadioButtonsProperty); }
            private set { SetValue(RadioButtonsPropertyKey, value); }
        }

        static readonly DependencyPropertyKey RadioButtonsPropertyKey =
            DependencyProperty.RegisterReadOnly("RadioButtons", typeof(ObservableCollection<SiCRadioButtonDefinition>), typeof(SiCNotificationBubbleDefaultContent), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// DependencyProperty for property <see cref="RadioButtons" />
        /// </summary>
        public static readonly DependencyProperty RadioButtonsProperty = RadioButtonsPropertyKey.DependencyProperty;

        #endregion

        #endregion

        #region Constructor

        static SiCNotificationBubbleDefaultContent()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
            typeof(SiCNotificationBubbleDefaultContent), new FrameworkPropertyMetadata(typeof(SiCNotificationBubbleDefaultContent)));
        }

        /// <summary>
        /// Each instance gets its own empty collections, so items added to one notification never
        /// show up in another.
        /// </summary>
        public SiCNotificationBubbleDefaultContent()
        {
            Buttons = new ObservableCollection<SiCButtonDefinition>();
            RadioButtons = new ObservableCollection<SiCRadioButtonDefinition>();
            CheckBoxes = new ObservableCollection<SiCCheckBoxDefinition>();
        }

        #endregion
    }
}
