using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using FenraNo.Position;


namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Listenklasse befüllt mit Live-View-Options.
    /// </summary>
    public class SiCIconPresenterBarAcqLiveViewOption : SiCIconPresenterBar,
      SiIMonolithicList
    {
        /// <summary>
        /// Statischer Konstruktor.
        /// </summary>
        static SiCIconPresenterBarAcqLiveViewOption()
        {
            // Points the default style key at this type, so the theme style defined for this bar
            // applies instead of the base bar's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCIconPresenterBarAcqLiveViewOption),
              new FrameworkPropertyMetadata(typeof(SiCIconPresenterBarAcqLiveViewOption)));
        }

        /// <summary>
        /// Minimum width per visible slot in device-independent units. A slider option takes two
        /// slots. For example, three visible options, one with a slider, make 4 × 115 = 460, so
        /// captions show only when the grid is at least 460 wide.
        /// </summary>
        private readonly uint _minItemSize = 115;


        /// <summary>
        /// Ctor.
        /// </summary>
        public SiCIconPresenterBarAcqLiveViewOption() : base()
        {

        }

        /// <summary>
        /// Validiert die ContentScrollViewer-Prop.
        /// </summary>
        /// <returns>Flag, ob erfolgreich.</returns>
        protected override bool ValidateContentScrollViewer()
        {
            // This template has no "scrollViewer". Returning true keeps the base OnApplyTemplate
            // from throwing.
            return true;
        }

        /// <summary>
        /// Liste läd sukzessive alle Items.
        /// </summary>
        public void ListUpdateStarted()
        {
            // While the list fills, size-driven checks are skipped. ListUpdateCompleted runs them
            // once at the end.
            _isUpdating = true;
        }

        /// <summary>
        /// Liste hat alle Items geladen.
        /// </summary>
        public void ListUpdateCompleted()
        {
            _isUpdating = false;
            ValidateTextVisibility();
            ValidateSeparatorVisibility();
        }

        /// <summary>
        /// Flag, ob diese Instanz am Crystal angeheftet werden soll.
        /// </summary>
        public override bool ShowOnCrystalLayer()
        {
            return false;
        }

        private bool _isUpdating;
        /// <summary>
        /// UniformGrid-Instanz in der Template.
        /// </summary>
        private UniformGrid _grid;

        /// <summary>
        /// Setzt den Positionsanker dieser Instanz.
        /// </summary>
        protected virtual void SetAnchor()
        {
            SiCPositionAnchor.SetKey(this, new SiCPositionKey("AcqModeAnchor"));
        }


        /// <summary>
        /// Ermittelt die UniformGrid-Instanz aus dem Template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Null if the template has no UniformGrid named "ContentGrid". All size handling below
            // is then skipped.
            _grid = this.GetTemplateChild("ContentGrid") as UniformGrid;
        }

        /// <summary>
        /// Eventhandler, wenn Control geladen wird.
        /// </summary>
        /// <param name="e">Eventdaten.</param>
        protected override void OnLoaded(RoutedEventArgs e)
        {
            base.OnLoaded(e);

            if (_grid != null)
            {
                _grid.SizeChanged += Grid_SizeChanged;
                // LayoutUpdated is only needed until the grid first has a width. The anchor is
                // then set once and the handler removed.
                _grid.LayoutUpdated += Grid_LayoutUpdated;
            }
        }

        private void Grid_LayoutUpdated(object sender, EventArgs e)
        {
            if (_grid.ActualWidth > 0)
            {
                SetAnchor();
                _grid.LayoutUpdated -= Grid_LayoutUpdated;
            }
        }

        /// <summary>
        /// Eventhandler wenn Control entladen wird.
        /// </summary>
        /// <param name="e">Eventargs.</param>
        protected override void OnUnloaded(RoutedEventArgs e)
        {
            base.OnUnloaded(e);

            if (_grid != null)
            {
                _grid.SizeChanged -= Grid_SizeChanged;
            }
        }


        /// <summary>
        /// Fängt die Größenänderung der UniformGrid ab und löst die AutoSizing-Funktionalitäten aus.
        /// </summary>
        /// <param name="sender">Instanz, die das Event ausgelöst hat.</param>
        /// <param name="e">Eventdaten.</param>
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_grid != null && !_isUpdating)
            {
                ValidateTextVisibility();
                ValidateSeparatorVisibility();
            }
        }

        /// <summary>
        /// Validiert die Text-Lbl-Visiblität aller Einträge. Ziel ist, Text-Lbl
        /// zu verstecken, falls die Breite der Instanz zu klein wird.
        /// </summary>
        private void ValidateTextVisibility()
        {
            if (_grid != null && !_isUpdating)
            {
                ValidateTextVisibility(
                  new Size(
                    _grid.ActualWidth,
                    _grid.ActualHeight)
                  );
            }
        }

        protected uint GetVisibilityCount()
        {
            uint itemcounter = 0;
            // The foreach casts every entry, so Items must hold only this button type. An unset
            // isVisible counts as not visible.
            foreach (SiCIconPresenterButtonAcqLiveViewOption item in this.Items)
            {
                var icon = item;
                if (icon != null)
                {
                    if (icon.OptionInfo.isVisible == true)
                    {
                        itemcounter++;
                        //PlusWinkel
                        if (icon.OptionInfo.m_SliderActive != null && icon.OptionInfo.m_SliderActive.Value == true)
                        {
                            // The slider occupies a second slot next to the button.
                            itemcounter++;
                        }
                    }
                }
            }
            return itemcounter;
        }

        /// <summary>
        /// Validiert die Text-Lbl-Visiblität aller Einträge. Ziel ist, Text-Lbl
        /// zu verstecken, falls die Breite der Instanz zu klein wird.
        /// </summary>
        /// <param name="newSize">NeueGröße, maßgeblich für Entscheidung.</param>
        private void ValidateTextVisibility(Size newSize)
        {
            // Zero when no option is visible. Item visibilities are then left unchanged.
            uint visibleCount = GetVisibilityCount() * _minItemSize;
            if (visibleCount > 0)
            {
                Visibility itemVisibility;

                if (newSize.Width >= visibleCount)
                {
                    itemVisibility = Visibility.Visible;
                }
                else
                {
                    itemVisibility = Visibility.Collapsed;
                }

                foreach (SiCIconPresenterButtonAcqLiveViewOption item in this.Items)
                {
                    // All items get the same visibility, so captions show on every button or on
                    // none.
                    item.TextVisibility = itemVisibility;

                }
            }

        }
        
        /// <summary>
        /// Validiert die Separator-Lbl-Visiblität aller Einträge. Ziel ist, Sep-Lbl
        /// zu verstecken, falls die Höhe der Instanz zu klein wird.
        /// </summary>
        protected virtual void ValidateSeparatorVisibility()
        {
           
        }

    }
}
