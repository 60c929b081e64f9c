using System;
using System.Windows;
using System.Windows.Controls;

using FenraNo;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Liste für Instanzen der Art SiCIconPresenterBarNoScroller. Listenklasse.
    /// </summary>
    public class SiCIconPresenterBar : SiCIconPresenter
    {
        #region Member
        /// <summary>
        /// Holds the scroll viewer found in the template by ValidateContentScrollViewer.
        /// </summary>
        public static readonly DependencyProperty ContentScrollViewerProperty = DependencyProperty.Register("ContentScrollViewer", typeof(SiCScrollViewerBase),
      typeof(SiCIconPresenterBar), new FrameworkPropertyMetadata(null,
      ContentScrollViewerPropertyChanged));


        #endregion
        #region Implementation

        /// <summary>
        /// Statischer Konstruktor.
        /// </summary>
        static SiCIconPresenterBar()
        {
            // Points the default style key at this type, so its theme style applies.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCIconPresenterBar),
              new FrameworkPropertyMetadata(typeof(SiCIconPresenterBar)));

        }

        /// <summary>
        /// Property für ScrollView.
        /// </summary>
        public SiCScrollViewerBase ContentScrollViewer
        {
            get { return (SiCScrollViewerBase)GetValue(ContentScrollViewerProperty); }
            set { SetValue(ContentScrollViewerProperty, value); }
        }

        /// <summary>
        /// Der Wert der abhängigen Eigenschaft ContentScrollViewer wird geändert.
        /// </summary>
        private static void ContentScrollViewerPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCIconPresenterBarNoScroller panel = sender as SiCIconPresenterBarNoScroller;
            if (panel != null)
            {
                SiCScrollViewerBase newScrollViewer = (SiCScrollViewerBase)args.NewValue;
            }
        }

        /// <summary>
        /// Die Instanz der ScrollViewer wird ermittelt.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A template without "scrollViewer" is rejected here. Subclasses whose template has
            // none must override ValidateContentScrollViewer.
            if (!ValidateContentScrollViewer())
            {
                throw new NotSupportedException("SiCIconPresenterBar: scrollViewer-Instanz not found!");
            }
        }


        /// <summary>
        /// Liefert den geforderten Containertyp.
        /// </summary>
        new public System.Type ContainerType
        {
            // "new" hides rather than overrides, so code holding a base-typed reference still
            // reaches the base ContainerType.
            get { return null; }
        }

        /// <summary>
        /// Flag, ob diese Instanz am Crystal angeheftet werden soll.
        /// </summary>
        public override bool ShowOnCrystalLayer()
        {
            return false;
        }

        /// <summary>
        /// Validiert die ContentScrollViewer-Prop.
        /// </summary>
        /// <returns>Flag, ob erfolgreich.</returns>
        protected virtual bool ValidateContentScrollViewer()
        {
            // Setting the property is a side effect of this check. The lookup needs Template to be
            // set, which holds when called from OnApplyTemplate.
            ContentScrollViewer = this.Template.FindName("scrollViewer", this) as SiCScrollViewerBase;
            return ContentScrollViewer != null;
        }

        #endregion
    }
}
