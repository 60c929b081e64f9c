/*
 * Shows one tile presenter model at a time in a bar that is registered for both the reference-area
 * and the acquisition-area thumbnail targets. AddItem keeps every model in AllItems, but it
 * replaces the shown Items with the newest model. It then collapses the bar when none of that
 * model's children is visible and sets ActiveOrientation from the model's target. RemoveItem drops
 * the model from both lists and works out visibility again from whatever is still shown.
 */
using VelleVan.Consts;
using FenraNo.SelectionList;
using System;
using System.Linq;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.Thumbnail
{
    public class SiCTilePresenterAreaBar : SiCTilePresenterContainer
    {
        #region Constructor

        public SiCTilePresenterAreaBar()
        {

            // The same instance is registered under two keys, so models for either target reach
            // this bar.
            SiCSelectionListManager.Instance.AddTilePresenterBarForKey(SiESelectionTarget.ThumbnailAreaBarRefArea, this);
            SiCSelectionListManager.Instance.AddTilePresenterBarForKey(SiESelectionTarget.ThumbnailAreaBarAcqArea, this);

        }

        static SiCTilePresenterAreaBar()
        {


            // The metadata gives no default value, so ActiveOrientation starts at
            // HorizontalAlignment's zero value, Left.
            ActiveOrientationProperty = DependencyProperty.Register("ActiveOrientation", typeof(HorizontalAlignment), typeof(SiCTilePresenterAreaBar),
                                                         new FrameworkPropertyMetadata(
                                                         new PropertyChangedCallback(ActiveOrientationPropertyChanged)));
            // Points the default style lookup at this type so that its own template is used
            // instead of the base container's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTilePresenterAreaBar), new FrameworkPropertyMetadata(typeof(SiCTilePresenterAreaBar)));

        }

        #endregion

        #region dependency Properties

        public static readonly DependencyProperty ActiveOrientationProperty;



        #endregion

        #region wrapper properties
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("beschreibt die ActiveViewOption ")]
        public HorizontalAlignment ActiveOrientation
        {
            get
            {
                return (HorizontalAlignment)GetValue(ActiveOrientationProperty);
            }
            set
            {
                SetValue(ActiveOrientationProperty, value);
            }
        }
        #endregion wrapper properties

        #region ActiveAreaProperty

        private static void ActiveOrientationPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCTilePresenterAreaBar;
            if (element != null)
            {
                if (args.NewValue != null)
                {
                    var value = (HorizontalAlignment)args.NewValue;

                }

            }
        }

        #endregion Options



        #region Methods
        public override void AddItem(object item, string parentkey = null)
        {
            AllItems.Add(item);
            // Items holds only the newest model. For example, adding a reference model after an
            // acquisition model leaves only the reference model shown, while both stay in
            // AllItems.
            Items.Clear();
            Items.Add(item);
            // The casts throw for anything that is not a SiCTilePresenterModel, so only such
            // models may be added here.
            SetVisibility((SiCTilePresenterModel)item);
            SetOrientation((SiCTilePresenterModel)item);
        }

        private void SetVisibility(SiCTilePresenterModel item)
        {
            if (item.Items.Any(it => it.IsVisible))
            {
                Visibility = Visibility.Visible;
            }
            else
            {
                Visibility = Visibility.Collapsed;
            }

        }

        private void SetOrientation(SiCTilePresenterModel item)
        {

            // Acquisition targets align left and reference targets center; any other target leaves
            // the orientation as it was. SetCurrentValue keeps a binding on the property in place.
            if (item.GuiElementKey.GetTarget().Equals(SiESelectionTarget.ThumbnailAreaBarAcqArea))
            {

                SetCurrentValue(ActiveOrientationProperty, HorizontalAlignment.Left);
            }
            else if (item.GuiElementKey.GetTarget().Equals(SiESelectionTarget.ThumbnailAreaBarRefArea))
            {

                SetCurrentValue(ActiveOrientationProperty, HorizontalAlignment.Center);
            }

        }


        private bool CheckItemVisibility(SiCTilePresenterModel item)
        {
            return item.Items.Any(it => it.IsVisible);
        }

        public override bool RemoveItem(object item)
        {
            if (Items.Contains(item))
            {
                Items.Remove(item);
            }
            AllItems.Remove(item);
            // With nothing shown, the bar collapses and false is returned. Otherwise it becomes
            // visible and returns true as soon as a shown model has a visible child, and it
            // collapses and returns false when none has.
            if (Items.Count < 1)
            {
                Visibility = Visibility.Collapsed;
            }
            else
            {
                foreach (var model in Items)
                {
                    if (CheckItemVisibility((SiCTilePresenterModel)model))
                    {
                        Visibility = Visibility.Visible;
                        return true;
                    }
                }

                Visibility = Visibility.Collapsed;
            }

            return false;
        }



        #endregion Methods
    }
}
