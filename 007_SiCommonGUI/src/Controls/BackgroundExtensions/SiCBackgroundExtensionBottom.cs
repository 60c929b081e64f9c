/*
 * Hosts a templated WPF control that watches two template parts, a thumbnail container and an area
 * bar, and turns their visibility into wishes registered with the shared
 * SiCBackgroundExtensionController singleton. OnApplyTemplate looks up both parts and hooks their
 * IsVisibleChanged events. Each visibility change, and each change of TransformationEnabled,
 * reruns UpdateTransformationMode, which sets or removes a wish for each part.
 * DefaultTransformMode is not used locally and is forwarded to the controller's BottomDefaultMode.
 */
namespace SiCommonGUI.Controls.BackgroundExtensions {
    using System;
    using System.Windows;
    using System.Windows.Controls;

    using SiCommonGUI.Controls.BackgroundExtensions.Controller;
    using SiCommonGUI.Controls.SelectionList.Thumbnail;
    using SiCommonGUI.Managers;

    

    /// <summary>
    /// Declares the part names and types a style's template should supply; parts that are missing
    /// or of another type are simply left null.
    /// </summary>
    [TemplatePart(Name = _thumbnailContainerName, Type = typeof(SiCThumbnailContainer))]
    [TemplatePart(Name = _selectAreaDetailsModelBarName, Type = typeof(SiCTilePresenterAreaBar))]
    public class SiCBackgroundExtensionBottom : Control {
        #region Properties

        #region Nested template controls

        private const string _thumbnailContainerName = "PART_ThumbnailContainer";
        /// <summary>
        /// Set in OnApplyTemplate and null until then, or if the template lacks a matching part;
        /// every use below checks for null first.
        /// </summary>
        public SiCThumbnailContainer ThumbnailContainer;

        private const string _selectAreaDetailsModelBarName = "PART_SelectAreaDetailsModelBar";
		public SiCTilePresenterAreaBar SelectAreaDetailsModelBar;

		#endregion


		#region Items


        /// <summary>
        /// Defaults to true. A change reruns UpdateTransformationMode, which does nothing for parts
        /// that are still null before the template is applied.
        /// </summary>
        public static readonly DependencyProperty TransformationEnabledProperty = DependencyProperty.Register(
            "TransformationEnabled", typeof(bool), typeof(SiCBackgroundExtensionBottom), new FrameworkPropertyMetadata(true, TransformationEnabledPropertyChanged));
        public bool TransformationEnabled {
            get {
                return (bool)GetValue(TransformationEnabledProperty);
            }
            set {
                SetValue(TransformationEnabledProperty, value);
            }
        }

        /// <summary>
        /// Defaults to Automatic. The callback runs only on an actual change, so while the default
        /// stays in place nothing is written to the controller.
        /// </summary>
        public static readonly DependencyProperty DefaultTransformModeProperty = DependencyProperty.Register(
            "DefaultTransformMode", typeof(SiCUITransformationManager.SiETransformationMode), typeof(SiCBackgroundExtensionBottom), new FrameworkPropertyMetadata(SiCUITransformationManager.SiETransformationMode.Automatic, DefaultTransformModePropertyChanged));
        public SiCUITransformationManager.SiETransformationMode DefaultTransformMode {
            get {
                return (SiCUITransformationManager.SiETransformationMode)GetValue(DefaultTransformModeProperty);
            }
            set {
                SetValue(DefaultTransformModeProperty, value);
            }
        }

        #endregion

        #endregion
        #region Behaviors
        /// <summary>
        /// Makes the control look up its default style by its own type, so a theme style must
        /// supply the template with the two parts.
        /// </summary>
        static SiCBackgroundExtensionBottom() {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SiCBackgroundExtensionBottom),
                new System.Windows.FrameworkPropertyMetadata(typeof(SiCBackgroundExtensionBottom)));
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();

            // The `as` cast yields null for a missing or differently typed part, and then no
            // handler is hooked.
            this.ThumbnailContainer = this.GetTemplateChild(_thumbnailContainerName) as SiCThumbnailContainer;
            if (this.ThumbnailContainer != null) {
                this.ThumbnailContainer.IsVisibleChanged += DockRestorationSelectionBridgeElements_IsVisibleChanged;
            }

            this.SelectAreaDetailsModelBar = this.GetTemplateChild(_selectAreaDetailsModelBarName) as SiCTilePresenterAreaBar;
            if (this.SelectAreaDetailsModelBar != null) {
                this.SelectAreaDetailsModelBar.IsVisibleChanged += DockRestorationSelectionBridgeElements_IsVisibleChanged;
            }
        }

        private static void TransformationEnabledPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            SiCBackgroundExtensionBottom bottom = sender as SiCBackgroundExtensionBottom;
            if (bottom != null) {
                UpdateTransformationMode(bottom);
            }
        }

        private static void DefaultTransformModePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
            SiCBackgroundExtensionBottom bottom = sender as SiCBackgroundExtensionBottom;
            if (bottom != null) {
                // The controller is a single shared instance, so a value set here replaces
                // whatever any other instance stored before.
                SiCBackgroundExtensionController.Instance.BottomDefaultMode = (SiCUITransformationManager.SiETransformationMode)args.NewValue;
            }
        }

        /// <summary>
        /// The two parts are handled separately. The thumbnail gets a DoNothing wish only when
        /// TransformationEnabled is true, the thumbnail is visible and the bar is hidden; otherwise
        /// its wish is removed. The bar gets an Open wish when the thumbnail is hidden and the bar
        /// is visible, whatever TransformationEnabled says; otherwise its wish is removed. Example:
        /// thumbnail hidden, bar visible gives thumbnail removed, bar Open.
        /// </summary>
        private static void UpdateTransformationMode(SiCBackgroundExtensionBottom bottom) {
            if (!bottom.TransformationEnabled) {
				if (bottom.ThumbnailContainer != null) { SiCBackgroundExtensionController.Instance.RemoveWish(bottom.ThumbnailContainer); }
            } else if (bottom.ThumbnailContainer != null && bottom.SelectAreaDetailsModelBar != null && bottom.ThumbnailContainer.IsVisible && !bottom.SelectAreaDetailsModelBar.IsVisible) {
                SiCBackgroundExtensionController.Instance.SetWish(bottom.ThumbnailContainer, SiEBackgroundExtensionBottomWish.DoNothing);
            } else if (bottom.ThumbnailContainer != null) {
                SiCBackgroundExtensionController.Instance.RemoveWish(bottom.ThumbnailContainer);
            }

            // Needs both parts present; if only the bar exists, the else branch removes its wish.
            if (bottom.ThumbnailContainer != null && bottom.SelectAreaDetailsModelBar != null && !bottom.ThumbnailContainer.IsVisible && bottom.SelectAreaDetailsModelBar.IsVisible) {
                SiCBackgroundExtensionController.Instance.SetWish(bottom.SelectAreaDetailsModelBar, SiEBackgroundExtensionBottomWish.Open);
            } else if (bottom.SelectAreaDetailsModelBar != null) {
                SiCBackgroundExtensionController.Instance.RemoveWish(bottom.SelectAreaDetailsModelBar);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Shared by both parts, so a visibility change of either one recomputes the wishes for
        /// both.
        /// </summary>
        public void DockRestorationSelectionBridgeElements_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            UpdateTransformationMode(this);
        }
        #endregion
    }
}
