using VelleVan.Consts;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// A tile with extra indicators: a status brush, a download indicator, and a busy indicator
    /// that is driven by work-indicator messages carrying an ID.
    /// </summary>
    public class SiCTilePresenterAddonControl : SiCTilePresenterItemControl
    {
        #region Fields

        #region Basic

        // StatusIcon
        /// <summary>
        /// Identifiziert die <see cref="StatusIconProperty"/> Abhängigkeitseigenschaft.
        /// </summary>
        public static readonly DependencyProperty StatusIconProperty =
            DependencyProperty.Register("StatusIcon", typeof(Brush), typeof(SiCTilePresenterAddonControl));

        /// <summary>
        /// Gibt den Wert oder den VisualBrush der StatusIcon des Addins
        /// </summary>
        /// <value>
        /// The status icon.
        /// </value>
        public Brush StatusIcon
        {
            get { return (Brush)GetValue(StatusIconProperty); }
            set { SetValue(StatusIconProperty, value); }
        }

        #endregion Basic

        #region Downloadindicator

        // DownloadVisible
        /// <summary>
        /// Identifiziert die <see cref="DownloadVisibleProperty"/> Abhängigkeitseigenschaft.
        /// </summary>
        public static readonly DependencyProperty DownloadVisibleProperty =
            DependencyProperty.Register("DownloadVisible", typeof(Visibility), typeof(SiCTilePresenterAddonControl), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Gibt die Information ob der Downloadindikator sichtbar is
        /// </summary>
        /// <value>
        /// The download visible.
        /// </value>
        /// 
        public Visibility DownloadVisible
        {
            get { return (Visibility)GetValue(DownloadVisibleProperty); }
            set { SetValue(DownloadVisibleProperty, value); }
        }

        #endregion Downloadindicator

        #region WorkIndicatorMng

        // WorkindicatorStateVisibility
        /// <summary>
        /// Identifiziert die <see cref="WorkindicatorStateVisibilityProperty"/> Abhängigkeitseigenschaft.
        /// </summary>
        public static readonly DependencyProperty WorkindicatorStateVisibilityProperty =
            DependencyProperty.Register("WorkindicatorStateVisibility", typeof(Visibility), typeof(SiCTilePresenterAddonControl),
            new FrameworkPropertyMetadata(Visibility.Collapsed, ActualMsgDataPropertyChanged));

        /// <summary>
        /// Gibt den Status der WorkindicatorMng des Addins
        /// </summary>
        /// <value>
        /// The workindicator state visibility.
        /// </value>
        public Visibility WorkindicatorStateVisibility
        {
            get { return (Visibility)GetValue(WorkindicatorStateVisibilityProperty); }
            set { SetValue(WorkindicatorStateVisibilityProperty, value); }
        }


        // WorkindicatorData
        /// <summary>
        /// Identifiziert die <see cref="WorkindicatorDataProperty"/> Abhängigkeitseigenschaft.
        /// </summary>
        public static readonly DependencyProperty WorkindicatorDataProperty =
            DependencyProperty.Register("WorkindicatorData", typeof(SWorkIndicatorMsgData), typeof(SiCTilePresenterAddonControl),
            new FrameworkPropertyMetadata(ActualMsgDataPropertyChanged));

        /// <summary>
        /// Gibt das Workindicatordata
        /// </summary>
        public SWorkIndicatorMsgData WorkindicatorData
        {
            get { return (SWorkIndicatorMsgData)GetValue(WorkindicatorDataProperty); }
            set { SetValue(WorkindicatorDataProperty, value); }
        }

        // IdentificationData
        /// <summary>
        /// Identifiziert die <see cref="IdentificationDataProperty"/> Abhängigkeitseigenschaft.
        /// </summary>
        public static readonly DependencyProperty IdentificationDataProperty =
            DependencyProperty.Register("IdentificationData", typeof(string), typeof(SiCTilePresenterAddonControl),
            new FrameworkPropertyMetadata(ActualMsgDataPropertyChanged));

        /// <summary>
        /// Gibt die letzte Identifikationsnummer. Notwendig um später ein SetOnLocalProperty nutzen zu können. 
        // (ObservableCollection setzt Komponente nach letzen Eintrag)
        /// </summary>
        public string IdentificationData
        {
            get { return (string)GetValue(IdentificationDataProperty); }
            set { SetValue(IdentificationDataProperty, value); }
        }

        // WorkindicatorVisible
        /// <summary>
        /// Identifiziert die <see cref="WorkindicatorVisibleProperty"/> Abhängigkeitseigenschaft.
        /// </summary>
        public static readonly DependencyProperty WorkindicatorVisibleProperty =
            DependencyProperty.Register("WorkindicatorVisible", typeof(Visibility), typeof(SiCTilePresenterAddonControl), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Gibt ob der Workindicator sichtbar ist
        /// </summary>
        public Visibility WorkindicatorVisible
        {
            get { return (Visibility)GetValue(WorkindicatorVisibleProperty); }
            set { SetValue(WorkindicatorVisibleProperty, value); }
        }

        #endregion WorkIndicatorMng

        #endregion Fields

        #region Ctor

        /// <summary>
        /// Ctor
        /// </summary>
        /// 
        public SiCTilePresenterAddonControl()
        {
            // Keeps tooltips visible even when the tile is disabled.
            ToolTipService.SetShowOnDisabled(this, true);
        }

        #endregion Ctor

        #region Methods

        /// <summary>
        /// Shared change handler for WorkindicatorStateVisibility, WorkindicatorData and
        /// IdentificationData, so a change to any of the three recomputes WorkindicatorVisible.
        /// </summary>
        private static void ActualMsgDataPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            SiCTilePresenterAddonControl obj = sender as SiCTilePresenterAddonControl;

            if (obj != null)
            {
                // A message counts only if its sID equals IdentificationData. When
                // WorkindicatorData is set, IdentificationData must not be null, because ToString
                // would throw.
                if (obj.WorkindicatorData != null && obj.WorkindicatorData.sID.Equals(obj.IdentificationData.ToString()))
                {
                    // Any event other than STOP for this tile shows the indicator.
                    if (obj.WorkindicatorData.eEvent != EWorkIndicatorEvent.WORK_INDICATOR_EVENT_STOP)
                    {
                        obj.WorkindicatorVisible = Visibility.Visible;
                    }
                    else
                    {
                        // On STOP the indicator is hidden only when the state visibility is
                        // Collapsed; otherwise WorkindicatorVisible keeps its previous value.
                        if (obj.WorkindicatorStateVisibility.Equals(Visibility.Collapsed))
                        {
                            obj.WorkindicatorVisible = Visibility.Collapsed;
                        }
                    }
                }
                else
                {
                    // With no data, or data for another ID, the indicator simply mirrors
                    // WorkindicatorStateVisibility.
                    obj.WorkindicatorVisible = obj.WorkindicatorStateVisibility;
                }
            }
        }

        #endregion Methods
    }
}
