/*
 * Drives the option panel for the select, modify, advanced and filter thumbnail targets, all
 * served by one registered instance. AddItem records each tile presenter model in _listOfOptions.
 * For a model that has children, it marks the matching option as enabled, copies the model's
 * IsVisible into that option's visible flag, and keeps the flag in step through the model's
 * PropertyChanged event. Setting ActiveOption first shows or collapses the bar, then puts the
 * matching option model into Items and sets ActiveOrientation. All of these values are dependency
 * properties, and the eight enabled and visible flags start as false.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.Enums;
using FenraNo.SelectionList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Effects;
using System.ComponentModel;

namespace SiCommonGUI.Controls.SelectionList.Thumbnail
{
    public class SiCTilePresenterViewDetailsBar : SiCTilePresenterContainer
    {
        #region Fields (1) 

        /// <summary>
        /// Holds every SiCTilePresenterModel passed to AddItem, in the order added. ActiveOption
        /// picks the shown model from this list, and RemoveItem uses it to decide whether a removal
        /// counts.
        /// </summary>
        List<SiCTilePresenterModel> _listOfOptions;

        #endregion Fields 
        #region Constructor

        public SiCTilePresenterViewDetailsBar()
        {

            // With four keys pointing at one instance, models for all four targets arrive at the
            // same AddItem.
            SiCSelectionListManager.Instance.AddTilePresenterBarForKey(SiESelectionTarget.ThumbnailBarSelect, this);
            SiCSelectionListManager.Instance.AddTilePresenterBarForKey(SiESelectionTarget.ThumbnailBarAdvanced, this);
            SiCSelectionListManager.Instance.AddTilePresenterBarForKey(SiESelectionTarget.ThumbnailBarModify, this);
            SiCSelectionListManager.Instance.AddTilePresenterBarForKey(SiESelectionTarget.ThumbnailBarFilter, this);


            _listOfOptions = new List<SiCTilePresenterModel>();

        }

        static SiCTilePresenterViewDetailsBar()
        {

            // ActiveOption starts at the enum's zero value, and WPF runs the callback only when
            // the value actually changes. A bar whose ActiveOption is never set therefore keeps
            // its first visibility and content.
            ActiveOptionProperty = DependencyProperty.Register("ActiveOption", typeof(SiEThumbnailBarViewOptions),
                                                         typeof(SiCTilePresenterViewDetailsBar),
                                                         new FrameworkPropertyMetadata(
                                                         new PropertyChangedCallback(ActiveOptionPropertyChanged)));
            ActiveOrientationProperty = DependencyProperty.Register("ActiveOrientation", typeof(HorizontalAlignment), typeof(SiCTilePresenterViewDetailsBar),
                                                         new FrameworkPropertyMetadata(
                                                         new PropertyChangedCallback(ActiveOrientationPropertyChanged)));
            // AddItem and CurrentModel_PropertyChanged change these flags with SetCurrentValue,
            // which keeps any binding on them in place.
            IsSelectOptionEnabledProperty = DependencyProperty.Register("IsSelectOptionEnabled", typeof(bool), typeof(SiCTilePresenterViewDetailsBar),
                                                         new FrameworkPropertyMetadata(false));
            IsModifyOptionEnabledProperty = DependencyProperty.Register("IsModifyOptionEnabled", typeof(bool), typeof(SiCTilePresenterViewDetailsBar),
                                                         new FrameworkPropertyMetadata(false));
            IsFilterOptionEnabledProperty = DependencyProperty.Register("IsFilterOptionEnabled", typeof(bool), typeof(SiCTilePresenterViewDetailsBar),
                                                         new FrameworkPropertyMetadata(false));
            IsAdvancedOptionEnabledProperty = DependencyProperty.Register("IsAdvancedOptionEnabled", typeof(bool), typeof(SiCTilePresenterViewDetailsBar),
                                                         new FrameworkPropertyMetadata(false));
            IsSelectOptionVisibleProperty = DependencyProperty.Register("IsSelectOptionVisible", typeof(bool), typeof(SiCTilePresenterViewDetailsBar),
                                                         new FrameworkPropertyMetadata(false));
            IsModifyOptionVisibleProperty = DependencyProperty.Register("IsModifyOptionVisible", typeof(bool), typeof(SiCTilePresenterViewDetailsBar),
                                                         new FrameworkPropertyMetadata(false));
            IsFilterOptionVisibleProperty = DependencyProperty.Register("IsFilterOptionVisible", typeof(bool), typeof(SiCTilePresenterViewDetailsBar),
                                                         new FrameworkPropertyMetadata(false));
            IsAdvancedOptionVisibleProperty = DependencyProperty.Register("IsAdvancedOptionVisible", typeof(bool), typeof(SiCTilePresenterViewDetailsBar),
                                                         new FrameworkPropertyMetadata(false));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCTilePresenterViewDetailsBar), new FrameworkPropertyMetadata(typeof(SiCTilePresenterViewDetailsBar)));

        }

        #endregion

        #region dependency Properties

        public static readonly DependencyProperty ActiveOptionProperty;
        public static readonly DependencyProperty ActiveOrientationProperty;
        public static readonly DependencyProperty IsSelectOptionEnabledProperty;
        public static readonly DependencyProperty IsModifyOptionEnabledProperty;
        public static readonly DependencyProperty IsFilterOptionEnabledProperty;
        public static readonly DependencyProperty IsAdvancedOptionEnabledProperty;
        public static readonly DependencyProperty IsSelectOptionVisibleProperty;
        public static readonly DependencyProperty IsModifyOptionVisibleProperty;
        public static readonly DependencyProperty IsFilterOptionVisibleProperty;
        public static readonly DependencyProperty IsAdvancedOptionVisibleProperty;


        #endregion

        #region wrapper properties
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("beschreibt die ActiveViewOption ")]
        public SiEThumbnailBarViewOptions ActiveOption
        {
            get
            {
                return (SiEThumbnailBarViewOptions)GetValue(ActiveOptionProperty);
            }
            set
            {
                SetValue(ActiveOptionProperty, value);
            }
        }
        #endregion wrapper properties

        #region ActiveViewOptionProperty

        /// <summary>
        /// WPF calls this after storing the new value, so ActiveOption already returns that value
        /// inside the callback.
        /// </summary>
        private static void ActiveOptionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCTilePresenterViewDetailsBar;
            if (element != null)
            {
                if (args.NewValue != null)
                {
                    // Visibility is decided first. None and AddArea collapse the bar, and any
                    // other value shows it, even when no model of that kind has been added.
                    var value = (SiEThumbnailBarViewOptions)args.NewValue;
                    //add the TilePresenter accordingly
                    element.SetItemVisibility(element, value);
                    switch (value)
                    {
                        case SiEThumbnailBarViewOptions.None:
                            break;
                        case SiEThumbnailBarViewOptions.Modify:

                            // Each matching model is passed to SetItem in turn. Because SetItem
                            // replaces a different shown model, the last match in _listOfOptions
                            // ends up shown, and with no match the earlier content stays. For
                            // example, with matches A then B, Items ends as [B].
                            foreach (var item in element._listOfOptions)
                            {
                                // Models without children are skipped; only the first child is
                                // checked for its type.
                                if (item.Items?.Count > 0 && item.Items[0] is ViewModel.Data.SiCThumbnailModifyInfoViewModel)
                                {
                                    element.SetItem(element, item);
                                }
                            }
                            // Modify, Options and Select align left; Filter aligns right.
                            element.SetCurrentValue(ActiveOrientationProperty, HorizontalAlignment.Left);
                            break;
                        case SiEThumbnailBarViewOptions.Options:
                            foreach (var item in element._listOfOptions)
                            {
                                // Options picks models whose first child is an options view model.
                                if (item.Items?.Count > 0 && item.Items[0] is ViewModel.Data.SiCThumbnailOptionsInfoViewModel)
                                {
                                    element.SetItem(element, item);
                                }
                            }
                            element.SetCurrentValue(ActiveOrientationProperty, HorizontalAlignment.Left);

                            break;
                        case SiEThumbnailBarViewOptions.Select:

                            foreach (var item in element._listOfOptions)
                            {
                                if (item.Items?.Count > 0 && item.Items[0] is ViewModel.Data.SiCThumbnailSelectInfoViewModel)
                                {
                                    element.SetItem(element, item);
                                }
                            }
                            element.SetCurrentValue(ActiveOrientationProperty, HorizontalAlignment.Left);

                            break;
                        case SiEThumbnailBarViewOptions.Filter:
                            foreach (var item in element._listOfOptions)
                            {
                                // Filter is the only case that sets a right alignment.
                                if (item.Items?.Count > 0 && item.Items[0] is ViewModel.Data.SiCThumbnailFilterInfoViewModel)
                                {
                                    element.SetItem(element, item);
                                }
                            }
                            element.SetCurrentValue(ActiveOrientationProperty, HorizontalAlignment.Right);
                            break;
                        // None, and any value without a case such as AddArea, only change
                        // visibility and leave Items and ActiveOrientation as they were.
                        default:
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Makes item the shown model. An empty list gets it added, a list that already holds it is
        /// left as it is, and a list that holds something else is cleared first. For example, Items
        /// [A] with SetItem(B) gives [B], and calling SetItem(B) again still gives [B].
        /// </summary>
        private void SetItem(SiCTilePresenterViewDetailsBar element, SiCTilePresenterModel item)
        {
            if (element.Items.Count > 0)
            {
                if (!element.Items.Contains(item))
                {
                    element.Items.Clear();
                    element.Items.Add(item);
                }
            }
            else
            {
                element.Items.Add(item);
            }

        }

        /// <summary>
        /// Only None and AddArea collapse the bar; every other option value makes it visible.
        /// </summary>
        private void SetItemVisibility(SiCTilePresenterViewDetailsBar element, SiEThumbnailBarViewOptions value)
        {
            if (value.Equals(SiEThumbnailBarViewOptions.None) || value.Equals(SiEThumbnailBarViewOptions.AddArea))
            {
                Visibility = Visibility.Collapsed;
            }
            else // sonst
            {
                Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// ActiveOptionPropertyChanged changes this through SetCurrentValue, so a binding set on
        /// ActiveOrientation survives option changes.
        /// </summary>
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

        #endregion ActiveViewOptionProperty




        #region ActiveOrientationProperty

        private static void ActiveOrientationPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var element = sender as SiCTilePresenterViewDetailsBar;
            if (element != null)
            {
                if (args.NewValue != null)
                {
                    var value = (HorizontalAlignment)args.NewValue;

                }
            }
        }

        #endregion ActiveOrientationProperty

        #region Options
        /// <summary>
        /// AddItem sets this to true when a select model with children arrives; RemoveItem leaves
        /// it as it is.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("liegen Seleketionsoptionen vor?")]
        public bool IsSelectOptionEnabled
        {
            get
            {
                return (bool)GetValue(IsSelectOptionEnabledProperty);
            }
            set
            {
                SetValue(IsSelectOptionEnabledProperty, value);
            }
        }
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("liegen Seleketionsoptionen vor?")]
        public bool IsModifyOptionEnabled
        {
            get
            {
                return (bool)GetValue(IsModifyOptionEnabledProperty);
            }
            set
            {
                SetValue(IsModifyOptionEnabledProperty, value);
            }
        }
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("liegen Seleketionsoptionen vor?")]
        public bool IsFilterOptionEnabled
        {
            get
            {
                return (bool)GetValue(IsFilterOptionEnabledProperty);
            }
            set
            {
                SetValue(IsFilterOptionEnabledProperty, value);
            }
        }
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("liegen Seleketionsoptionen vor?")]
        public bool IsAdvancedOptionEnabled
        {
            get
            {
                return (bool)GetValue(IsAdvancedOptionEnabledProperty);
            }
            set
            {
                SetValue(IsAdvancedOptionEnabledProperty, value);
            }
        }


        /// <summary>
        /// Takes IsVisible from the newest select model added with children, and later follows
        /// IsVisible changes of any subscribed select model.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("liegen Seleketionsoptionen vor?")]
        public bool IsSelectOptionVisible
        {
            get
            {
                return (bool)GetValue(IsSelectOptionVisibleProperty);
            }
            set
            {
                SetValue(IsSelectOptionVisibleProperty, value);
            }
        }
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("liegen Seleketionsoptionen vor?")]
        public bool IsModifyOptionVisible
        {
            get
            {
                return (bool)GetValue(IsModifyOptionVisibleProperty);
            }
            set
            {
                SetValue(IsModifyOptionVisibleProperty, value);
            }
        }
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("liegen Seleketionsoptionen vor?")]
        public bool IsFilterOptionVisible
        {
            get
            {
                return (bool)GetValue(IsFilterOptionVisibleProperty);
            }
            set
            {
                SetValue(IsFilterOptionVisibleProperty, value);
            }
        }
        /// <summary>
        /// Takes IsVisible from models with the ThumbnailBarAdvanced target, the same way as the
        /// other three visible flags.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("liegen Seleketionsoptionen vor?")]
        public bool IsAdvancedOptionVisible
        {
            get
            {
                return (bool)GetValue(IsAdvancedOptionVisibleProperty);
            }
            set
            {
                SetValue(IsAdvancedOptionVisibleProperty, value);
            }
        }

        #endregion Options
        #region Methods

        public override void AddItem(object item, string parentkey = null)
        {
            // Items that are not models still go into AllItems, but they skip _listOfOptions, the
            // subscription and the flag updates.
            var model = item as SiCTilePresenterModel;
            if (model != null)
            {
                _listOfOptions.Add(model);
            }
            AllItems.Add(item);
            // A model without children is recorded but does not enable an option and is not
            // watched for IsVisible changes.
            if (model != null && model.Items?.Count > 0)
            {
                // Removing the handler before adding it keeps a single subscription when the same
                // model is added twice.
                model.PropertyChanged -= CurrentModel_PropertyChanged;
                model.PropertyChanged += CurrentModel_PropertyChanged;

                // Each target sets its own pair of flags. For example, a filter model with
                // IsVisible false gives IsFilterOptionEnabled true and IsFilterOptionVisible
                // false. Any other target returns after the list additions and the subscription.
                switch (model.GuiElementKey.GetTarget())
                {

                    case SiESelectionTarget.ThumbnailBarFilter:
                        SetCurrentValue(IsFilterOptionEnabledProperty, true);
                        SetCurrentValue(IsFilterOptionVisibleProperty, model.IsVisible);
                        break;
                    case SiESelectionTarget.ThumbnailBarModify:
                        SetCurrentValue(IsModifyOptionEnabledProperty, true);
                        SetCurrentValue(IsModifyOptionVisibleProperty, model.IsVisible);
                        break;
                    case SiESelectionTarget.ThumbnailBarAdvanced:
                        SetCurrentValue(IsAdvancedOptionEnabledProperty, true);
                        SetCurrentValue(IsAdvancedOptionVisibleProperty, model.IsVisible);
                        break;
                    case SiESelectionTarget.ThumbnailBarSelect:
                        SetCurrentValue(IsSelectOptionEnabledProperty, true);
                        SetCurrentValue(IsSelectOptionVisibleProperty, model.IsVisible);
                        break;
                    default:
                        return;
                }
            }
        }

        public override bool RemoveItem(object item)
        {
            var model = item as SiCTilePresenterModel;
            if (model != null)
            {
                // Unsubscribing first means a removed model no longer updates the visible flags.
                // The enabled and visible flags themselves are not reset here.
                model.PropertyChanged -=CurrentModel_PropertyChanged;

            }
            if (Items.Contains(item))
            {
                Items.Remove(item);
            }

            // The return value, and whether the item leaves AllItems, depend only on whether the
            // model was in _listOfOptions. An item that is not a model returns false and stays in
            // AllItems.
            if (_listOfOptions.Remove(model))
            {
                AllItems.Remove(item);
                return true;
            }

            return false;

        }

        private void CurrentModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var model = sender as SiCTilePresenterModel;
            // Only IsVisible changes are handled, and the enabled flags are not touched. A model
            // whose target is none of the four leaves every flag as it is.
            if (model != null && e.PropertyName == "IsVisible")
            {

                switch (model.GuiElementKey.GetTarget())
                {
                    case SiESelectionTarget.ThumbnailBarFilter:
                        SetCurrentValue(IsFilterOptionVisibleProperty, model.IsVisible);
                        break;
                    case SiESelectionTarget.ThumbnailBarModify:
                        SetCurrentValue(IsModifyOptionVisibleProperty, model.IsVisible);
                        break;
                    case SiESelectionTarget.ThumbnailBarAdvanced:
                        SetCurrentValue(IsAdvancedOptionVisibleProperty, model.IsVisible);
                        break;
                    case SiESelectionTarget.ThumbnailBarSelect:
                        SetCurrentValue(IsSelectOptionVisibleProperty, model.IsVisible);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion Methods
    }
}
