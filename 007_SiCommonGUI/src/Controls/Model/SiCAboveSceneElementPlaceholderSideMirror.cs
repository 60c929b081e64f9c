using System;
using System.Windows;
using VelleVan;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.Model
{
    /// <summary>
    /// Represents an above scene element placeholder for side mirror structural items.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Specifies which side mirror is addressed.
    /// This is done by handling a specific data object ID which is shown in the messages.
    /// As long as the mirror is visible, position and size updates are sent for this side mirror widget.
    /// </para>
    /// <para>
    /// The data object ID which is handled depends on which side mirror direction is addressed.
    /// In case of Mesial it is <see cref="EValueDataObject.EGUIStructItemVisibleMir"/>.
    /// In case of Buccal it is <see cref="EValueDataObject.EGUIStructItemVisibleDistal"/>.
    /// </para>
    /// </remarks>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "<Pending>")]
    internal class SiCAboveSceneElementPlaceholderSideMirror : SiCAboveSceneElementPlaceholderBase
    {
        #region Dependency properties

        public static readonly DependencyProperty AboveSceneElementProperty = DependencyProperty.Register(nameof(AboveSceneElement), typeof(FrameworkElement), typeof(SiCAboveSceneElementPlaceholderBase), new UIPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the above scene element that is supposed to be moved.
        /// </summary>
        public FrameworkElement AboveSceneElement
        {
            get => (FrameworkElement)GetValue(AboveSceneElementProperty);
            set => SetValue(AboveSceneElementProperty, value);
        }

        public static readonly DependencyProperty SideMirrorDirectionProperty = DependencyProperty.Register(nameof(SideMirrorDirection), typeof(SideMirrorDirections), typeof(SiCAboveSceneElementPlaceholderSideMirror), new UIPropertyMetadata(SideMirrorDirections.None, SideMirrorDirectionChanged));

        public enum SideMirrorDirections
        {
            None = 0,
            Buccal = 1,
            Mesial = 2
        }

        /// <summary>
        /// Gets or sets the side mirror direction which determines if the Mesial or the Buccal side mirror
        /// is reacting to position changes.
        /// </summary>
        public SideMirrorDirections SideMirrorDirection
        {
            get => (SideMirrorDirections)GetValue(SideMirrorDirectionProperty);
            set => SetValue(SideMirrorDirectionProperty, value);
        }

        /// <summary>
        /// Is called when the SideMirrorDirection dependency property has been changed. This method sets
        /// the data object to react to and the element type.
        /// </summary>
        /// <param name="senderObject">The dependency object that has changed values.</param>
        /// <param name="e">The event args that describe the new value, old value and the changed property.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "<Pending>")]
        private static void SideMirrorDirectionChanged(object senderObject, DependencyPropertyChangedEventArgs e)
        {
            // e.NewValue is the boxed enum, so Equals compares enum values. The callback does not
            // run for the initial default None, only when the direction changes.
            if (senderObject is SiCAboveSceneElementPlaceholderSideMirror placeholder)
            {
                if (e.NewValue.Equals(SideMirrorDirections.Mesial))
                {
                    placeholder.ReactToDataObject = EValueDataObject.EGUIStructItemVisibleMir;
                    placeholder._elementType = EGUIElementType.SideMirrorMesial;
                }
                else if (e.NewValue.Equals(SideMirrorDirections.Buccal))
                {
                    placeholder.ReactToDataObject = EValueDataObject.EGUIStructItemVisibleDistal;
                    placeholder._elementType = EGUIElementType.SideMirrorDistal;
                }
                else if (e.NewValue.Equals(SideMirrorDirections.None))
                {
                    placeholder.ReactToDataObject = EValueDataObject.Nothing;
                    placeholder._elementType = EGUIElementType.Undefined;
                }
            }
        }

        #endregion

        #region Class variables and constructor

        /// <summary>
        /// Type code for a boolean payload; messages with any other type code are ignored.
        /// </summary>
        private const uint ValueDataTypeBool = 4;

        /// <summary>
        /// Tells whether the message handler is currently registered.
        /// </summary>
        private bool _isHandlerRegistered;

        /// <summary>
        /// Gets or sets the data object that this placeholder should react to.
        /// </summary>
        protected EValueDataObject ReactToDataObject { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCAboveSceneElementPlaceholderSideMirror" /> class.
        /// </summary>
        public SiCAboveSceneElementPlaceholderSideMirror()
        {
            // Registered at construction, so messages are handled from this point on, even before
            // the control is loaded.
            RegisterMessageHandler();
            // The handler is released while unloaded and registered again when loaded.
            Loaded += (sender, e) => RegisterMessageHandler();
            Unloaded += (sender, e) => UnRegisterMessageHandler();
            // SetCurrentValue leaves any binding or style setter on these properties in effect.
            // The placeholder starts collapsed and appears only after a matching true message.
            SetCurrentValue(AboveSceneElementProperty, this);
            SetCurrentValue(VisibilityProperty, Visibility.Collapsed);
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override Size MeasureOverride(Size constraint)
        {
            // Claims the whole available size, and the ratio is applied only in ArrangeOverride.
            // The control must be placed where both dimensions are bounded, since WPF rejects an
            // infinite desired size.
            return constraint;       
        }

        /// <inheritdoc />
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Largest box with width = ratio × height that fits the bounds. With ratio 1.28,
            // 640×400 gives 512×400 and 256×400 gives 256×200.
            return new Size
            {
                Width = Math.Min(arrangeBounds.Width, HeightToWidthRatio * arrangeBounds.Height),
                Height = Math.Min((arrangeBounds.Width / HeightToWidthRatio), arrangeBounds.Height)
            };
        }

        /// <summary>
        /// Handles the interface set value message. Determines if the placeholder needs to be shown
        /// or hidden.
        /// </summary>
        /// <param name="msgData">Telegram data object, items and mes.</param>
        private void HandleInterfaceSetValueMessage(SiSSetValueMsgData msgData)
        {
            // Acts only on boolean messages for the data object chosen by SideMirrorDirection.
            if (msgData.eDataObject.Equals(ReactToDataObject) && msgData.ValueData.uiDataTypes == ValueDataTypeBool)
            {
                // Repeated messages with an unchanged value are ignored, so the update is sent
                // once per switch to visible.
                if (_isActive != msgData.ValueData.bVal)
                {                    
                    _isActive = msgData.ValueData.bVal;

                    if (msgData.ValueData.bVal)
                    {
                        // The position sent next is the top-left corner of this control in the
                        // coordinates of its window.
                        SetCurrentValue(VisibilityProperty, Visibility.Visible);

                        // The following method sends all required relevant values (visibility, size, position) so that the item is visible on start.
                        PrepareUpdateMessage(TranslatePoint(new Point(0, 0), Window.GetWindow(this)), RenderSize, true);
                    }
                    else
                    {
                        // Hiding only collapses the placeholder; no message is sent from here.
                        SetCurrentValue(VisibilityProperty, Visibility.Collapsed);
                    }
                }
            }
        }

        /// <summary>
        /// Registers the message handler so that the placeholder can react to visibility changes.
        /// </summary>
        private void RegisterMessageHandler()
        {
            if (_isHandlerRegistered)
            {
                return;
            }

            SiCAPIMessageManager.Instance
                                .GetHandler(typeof(SiCAPIMessageGUICADSetValueLevel3))
                                .Register(new SiCAPIMessageHandler<SiSSetValueMsgData>.MsgDelegate(HandleInterfaceSetValueMessage));
            _isHandlerRegistered = true;
        }

        /// <summary>
        /// Unregister the message handler so that the class can be collected by the garbage collector.
        /// </summary>
        private void UnRegisterMessageHandler()
        {
            if (!_isHandlerRegistered)
            {
                return;
            }

            SiCAPIMessageManager.Instance
                                .GetHandler(typeof(SiCAPIMessageGUICADSetValueLevel3))
                                .Unregister(new SiCAPIMessageHandler<SiSSetValueMsgData>.MsgDelegate(HandleInterfaceSetValueMessage));
            _isHandlerRegistered = false;
        }
        #endregion
        /// <summary>
        /// The value is used as width divided by height, so the default 1.28 makes the width 1.28
        /// times the height. AffectsArrange is enough because MeasureOverride ignores the ratio.
        /// </summary>
        public static readonly DependencyProperty HeightToWidthRatioProperty = 
            DependencyProperty.Register(nameof(HeightToWidthRatio), typeof(double), typeof(SiCAboveSceneElementPlaceholderSideMirror), new FrameworkPropertyMetadata(1.28, FrameworkPropertyMetadataOptions.AffectsArrange, null, HeightToWidthRatioPropertyCoerceValue));

        #region HeightToWidthRatio Dependency Property

        /// <summary>
        /// Gets or sets the height to width ratio for arrangements of the side mirror container.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Gibt das Seitenverhältnis Breite geteilt durch Höhe an. 1,28 entspricht etwa dem alten Seitenverhältnis.")]
        public double HeightToWidthRatio
        {
            get => (double)GetValue(HeightToWidthRatioProperty);                
            set => SetValue(HeightToWidthRatioProperty, value);                
        }

        /// <summary>
        /// Handles the CoerceValue callback of the HeightToWidthRatio property.
        /// </summary>
        /// <param name="sender">The object that holds the data being coerced.</param>
        /// <param name="baseValue">The value to be coerced.</param>
        /// <returns>
        /// The coerced value.
        /// </returns>
        private static object HeightToWidthRatioPropertyCoerceValue(DependencyObject sender, object baseValue)
        {
            // Kept positive so ArrangeOverride never divides by zero: −2 becomes 2, while 0 and
            // NaN become 0.001.
            var heightToWidthRatio = Math.Abs((double)baseValue);
            return heightToWidthRatio > 0 ? heightToWidthRatio : 0.001;
        }

        #endregion
    }
}
