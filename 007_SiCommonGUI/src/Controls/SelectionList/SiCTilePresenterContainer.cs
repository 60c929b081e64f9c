using VelleVan.Common;
using SiCommonGUI.ViewModel.Data;
using FenraNo.CustomControls;
using System;
using System.ComponentModel;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// SiCommonGUI.SiCSelectionListContainer als Container für SiCTilePresenterControl welche ListBox ersetzen können. 
    /// Über die StylePattern Property wird gesteuert, wie SiCTilePresenterControls dargestellt werden.
    /// </summary>
    public class SiCTilePresenterContainer : SiCSelectionListContainer
    {
        #region STYLEPATTERN

        /// <summary> 
        /// Identifiziert die <see cref="StylePattern"/> Abhängigkeitseigenschaft.
        /// </summary>
        public static readonly DependencyProperty StylePatternProperty;

        #endregion STYLEPATTERN

        #region Fields

        // StylePattern
        /// <summary>
        /// Gibt das Template an, welches diese Kontrolle als Grundlage für seine Items verwenden soll.         
        /// </summary>
        /// <value>
        /// The style pattern.
        /// </value>
        [Browsable(true), Category("Evvovik"), Description("Gibt zurück oder setzt das visuelle Pattern welches dieser SiCTilePresenterContainer annehmen soll.")]
        public SiETilePresenterStyle StylePattern
        {
            get { return (SiETilePresenterStyle)GetValue(StylePatternProperty); }
            set { SetValue(StylePatternProperty, value); }
        }
        #endregion Fields

        #region Ctor

        /// <summary>
        /// Registers StylePattern with the default eTPS_IconListVertical and points the default
        /// style key to this type, so its own theme style applies.
        /// </summary>
        static SiCTilePresenterContainer()
        {
            StylePatternProperty = DependencyProperty.Register("StylePattern", typeof(SiETilePresenterStyle), typeof(SiCTilePresenterContainer),
                new FrameworkPropertyMetadata(SiETilePresenterStyle.eTPS_IconListVertical));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTilePresenterContainer),
            new FrameworkPropertyMetadata(typeof(SiCTilePresenterContainer)));
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public SiCTilePresenterContainer()
        {
        }
        #endregion Ctor

        #region Methoden

        /// <summary>
        /// Behandelt den Aufruf, wenn sich der Wert einer Abhängigkeitseigenschaft ändert. Egal, ob es sich um eine öffentliche oder private Abhängigkeitseigenschaft handelt.
        /// </summary>
        /// <param name="e">Ereignisdaten, die mit dem Ereignis DependencyPropertyChanged ausgegeben werden.</param>
        /// <exception cref="T:System.InvalidOperationException">Der Parameter <paramref name="e"/> ist <see langword="null"/>.</exception>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // A new StylePattern is pushed to every existing item so that all tiles and separators
            // match the container.
            if (e.Property == StylePatternProperty)
            {
                foreach (Object itemsobject in this.Items)
                {
                    SiCTilePresenterControl presenterControl = itemsobject as SiCTilePresenterControl;
                    SiCTilePresenterModel presenterModel = itemsobject as SiCTilePresenterModel;
                    SiCSeparator separatorItemControl = itemsobject as SiCSeparator;
                    if (presenterControl != null)
                    {
                        // SetCurrentValue keeps any binding that the tile has on its own
                        // StylePattern.
                        presenterControl.SetCurrentValue(SiCTilePresenterControl.StylePatternProperty, this.StylePattern);
                    }
                    else if (presenterModel != null)
                    {
                        presenterModel.StylePattern = this.StylePattern;
                    }
                    else if (separatorItemControl != null)
                    {
                        // Separators are collapsed in eTPS_ListBoxHorizontal and shown in
                        // every other style.
                        if (this.StylePattern != SiETilePresenterStyle.eTPS_ListBoxHorizontal)
                        {
                           separatorItemControl.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            separatorItemControl.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Erzeugt einen neuen Separator
        /// </summary>
        /// <param name="parentKey"></param>
        /// <returns></returns>
        protected override SiCSeparator CreateSeparator(string parentKey = null)
        {
            SiCSeparator returnValue = base.CreateSeparator(parentKey);

            // The different-background separator, with a glow spread of 120, is used only for
            // separators that have a parentKey, and only in that one style.
            if (parentKey != null && StylePattern == SiETilePresenterStyle.eTPS_IconListVerticalDifferentBackground)
            {
                returnValue.StylePattern = SiEStylePatternSeparator.eSPS_IconListVerticalDifferentBackground;
                returnValue.MaxGlowSpread = 120;
            }

            return returnValue;
        }

        /// <summary> Fügt dem Container ein neues Item hinzu, welches von SiCSelectionListData abgeleitet ist und SiCTilePresenterControl enthält. </summary>
        /// <param name="item">Neuer Eintrag in der Liste</param>
        public override void AddItem(object item, string parentKey = null)
        {
            // Only SiCTilePresenterModel items enter Items. Every item, of any type, is still
            // recorded in AllItems.
            if (item is SiCTilePresenterModel)
            {
                // A separator goes in front of each model except the first one, and not in
                // eTPS_ListBoxHorizontal. The separator is therefore created with the style that
                // is current when the item is added.
                if (this.HasItems && !(item is SiCSeparator) &&
                    StylePattern != SiETilePresenterStyle.eTPS_ListBoxHorizontal)
                {
                    this.Items.Add(CreateSeparator(parentKey));
                }

                this.Items.Add(item);
            }

            this.AllItems.Add(item);
        }

        /// <summary>
        /// Erzeugt ein neues SiCTilePresenterControl als Container für die Items
        /// </summary>
        /// <returns></returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Each item is wrapped in a SiCTilePresenterControl, which is the type that
            // OnPropertyChanged looks for when it passes on StylePattern.
            return new SiCTilePresenterControl();
        }

        #endregion Methoden
    }
}
