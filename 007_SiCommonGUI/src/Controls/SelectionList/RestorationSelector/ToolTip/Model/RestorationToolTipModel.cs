/*
 * Keeps one flat, bindable collection of tooltip information entries that mirrors three sources:
 * the restoration elements of the selector controller, its restoration notifications, and the mill
 * status progress parameters when the configuration enables milling progress in the tooltip. The
 * constructor fills the collection through InitTooltip and then subscribes to each available
 * source's CollectionChanged event. Each handler converts the changed source items with the
 * matching converter and adds, moves, removes or updates the entries it finds through IsEqualTo. A
 * Reset from any one source clears the whole collection and rebuilds it from all three sources.
 * Instance lazily creates a shared model on first access.
 */
using SiCommonGUI.Controls.Mill.Status;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations;
using SiCommonGUI.Managers;
using FenraNo.Manager;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model
{
    public partial class RestorationToolTipModel : DependencyObject
    {
        #region Properties

        /// <summary>
        /// Created on the first read of Instance and then returned by every later read; nothing in
        /// this class sets it back to null.
        /// </summary>
        private static RestorationToolTipModel _instance;
        /// <summary>
        /// The constructor is public too, so other instances can exist; each one fills its own
        /// collection and adds its own handlers to the same sources.
        /// </summary>
        public static RestorationToolTipModel Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new RestorationToolTipModel();
                return _instance;
            }
        }
        #endregion
    }

    /// <summary>
    /// This is the restoration ToolTip model.
    /// It handles the <see cref="ObservableCollection{RestorationInformation}"/> so it can contain all the
    /// restoration information.
    /// Notice that this is a Singleton!
    /// </summary>
    public partial class RestorationToolTipModel
    {
        #region Members

        /// <summary>
        /// Registered with a null default; the constructor assigns an empty collection before
        /// anything reads it.
        /// </summary>
        public static readonly DependencyProperty RestorationInformationsProperty
            = DependencyProperty.Register("RestorationInformations",
            typeof(ObservableCollection<SiCRestorationInformationBase>), typeof(RestorationToolTipModel),
            new FrameworkPropertyMetadata(null));

        public ObservableCollection<SiCRestorationInformationBase> RestorationInformations
        {
            get { return (ObservableCollection<SiCRestorationInformationBase>)GetValue(RestorationInformationsProperty); }
            set { SetValue(RestorationInformationsProperty, value); }
        }

        #endregion
        #region CTOR

        /// <summary>
        /// The collection must exist before InitTooltip, because InitTooltip only appends to it.
        /// Subscribing after the initial fill means the handlers only see changes made after that
        /// point.
        /// </summary>
        public RestorationToolTipModel()
        {
            RestorationInformations = new ObservableCollection<SiCRestorationInformationBase>();
            InitTooltip();

            // The elements model is checked only here; a model assigned to the controller after
            // construction is never observed by this instance.
            if (SiCRestorationSelectorController.Instance.RestorationElementsModel != null)
                SiCRestorationSelectorController.Instance.RestorationElementsModel.Items.CollectionChanged
                    += OnRestorationElementsModelChanged;
            if (SiCRestorationSelectorController.Notifications != null
                && SiCRestorationSelectorController.Notifications.RestorationNotifications != null)
                SiCRestorationSelectorController.Notifications.RestorationNotifications.CollectionChanged
                    += OnRestorationNotificationsChanged;
            // The configuration flag is read once here. If milling progress is off at
            // construction, this model never follows progress changes, even if the flag changes
            // later.
            if (SiCMillStatusManager.Instance.ProgressParamses != null
                && SiCConfigurationManager.Instance.Configuration.RestorationsConfiguration.ShowMillingProgessInToolTip)
                SiCMillStatusManager.Instance.ProgressParamses.CollectionChanged
                    += OnProgressParamsesChanged;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Initialize the tooltip - go through every item in the list and sets the tooltip
        /// </summary>
        private void InitTooltip()
        {
            // Appends without clearing, so a second call would duplicate entries; the Reset
            // branches clear first. Entries are added grouped by source: elements, then
            // notifications, then progress parameters.
            if (SiCRestorationSelectorController.Instance.RestorationElementsModel?.Items != null)
            {
                SiCRestorationElementInfoToToolTipInfoConverter converter
                    = new SiCRestorationElementInfoToToolTipInfoConverter();
                foreach (var item in SiCRestorationSelectorController.Instance.RestorationElementsModel.Items)
                {
                    // One element may expand into several entries. A result that is not a list of
                    // information entries adds nothing for that element.
                    object informations = converter.Convert
                        (item, typeof(SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture);
                    if (informations is List<SiCRestorationInformationBase> list)
                        foreach (SiCRestorationInformationBase info in list)
                            RestorationInformations.Add(info);
                }
            }
            // Unlike the element branch, each notification converts to a single entry and the
            // result is cast directly instead of being checked with a pattern.
            if (SiCRestorationSelectorController.Notifications?.RestorationNotifications != null)
            {
                SiCNotificationInfoToToolTipInfoConverter converter = new SiCNotificationInfoToToolTipInfoConverter();
                foreach (var notification in SiCRestorationSelectorController.Notifications.RestorationNotifications)
                    RestorationInformations.Add((SiCRestorationInformationBase)converter
                        .Convert(notification, typeof(SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture));
            }
            // Progress parameters are included only under the same flag that governs the
            // subscription in the constructor.
            if (SiCMillStatusManager.Instance.ProgressParamses != null
                && SiCConfigurationManager.Instance.Configuration.RestorationsConfiguration.ShowMillingProgessInToolTip)
            {
                SiCProgressParamsesToToolTipInfoConverter converter = new SiCProgressParamsesToToolTipInfoConverter();
                foreach (var param in SiCMillStatusManager.Instance.ProgressParamses)
                    RestorationInformations.Add((SiCRestorationInformationBase)converter
                        .Convert(param, typeof(SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture));
            }
        }
        #endregion
        #region Event Handling

        /// <summary>
        /// Handles the model changed event of the restorations ToolTip model
        /// </summary>
        private void OnRestorationElementsModelChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // A fresh converter is created per event; the same converter produces the entries to
            // add and the probe entries used for matching.
            SiCRestorationElementInfoToToolTipInfoConverter converter
                = new SiCRestorationElementInfoToToolTipInfoConverter();
            switch (args.Action)
            {
                #region Add

                // Each converted entry is appended only if no existing entry IsEqualTo it.
                // Duplicates are skipped, and args.NewStartingIndex is ignored, so new entries
                // always go at the end.
                case NotifyCollectionChangedAction.Add:
                    foreach (Object newItem in args.NewItems)
                    {
                        if (converter.Convert(newItem, typeof(SiCRestorationInformationBase), null,
                            SiCLanguageManager.CurrentCulture) is List<SiCRestorationInformationBase> newInformations)
                        {
                            foreach (SiCRestorationInformationBase newInformation in newInformations)
                            {
                                bool isNewAndShouldBeAdded = true;
                                // A linear scan over the whole collection runs for every new
                                // entry, so the cost grows with collection size times the number
                                // of added entries.
                                for (int i = 0; i < RestorationInformations.Count; i++)
                                {
                                    if (RestorationInformations[i].IsEqualTo(newInformation))
                                    {
                                        isNewAndShouldBeAdded = false;
                                        break;
                                    }
                                }
                                if (isNewAndShouldBeAdded)
                                    RestorationInformations.Add(newInformation);
                            }
                        }
                    }
                    break;
                #endregion
                #region Move

                // For each entry converted from a moved item, the first matching entry is shifted
                // by the source item's offset and clamped into range. Example: an element moved
                // from 2 to 5 (offset +3), with its entry at index 7 of 9, targets min(8, 10) = 8.
                case NotifyCollectionChangedAction.Move:
                    foreach (Object item in args.OldItems)
                        if (converter.Convert(item, typeof(SiCRestorationInformationBase), null,
                            SiCLanguageManager.CurrentCulture) is List<SiCRestorationInformationBase> oldInformations)
                            foreach (SiCRestorationInformationBase oldInformation in oldInformations)
                                for (int i = 0; i < RestorationInformations.Count; i++)
                                {
                                    if (RestorationInformations[i].IsEqualTo(oldInformation))
                                    {
                                        int target = Math.Max(0, Math.Min(RestorationInformations.Count - 1, i + args.NewStartingIndex - args.OldStartingIndex));
                                        RestorationInformations.Move(i, target);
                                        break;
                                    }
                                }
                    break;
                #endregion
                #region Remove

                // For each converted entry, only the first matching entry is removed. If none
                // matches, nothing changes.
                case NotifyCollectionChangedAction.Remove:
                    foreach (Object removedItem in args.OldItems)
                    {
                        if (converter.Convert(removedItem, typeof(SiCRestorationInformationBase), null,
                            SiCLanguageManager.CurrentCulture) is List<SiCRestorationInformationBase> removedRestorations)
                        {
                            foreach (SiCRestorationInformationBase removedRestoration in removedRestorations)
                            {
                                for (int i = 0; i < RestorationInformations.Count; i++)
                                {
                                    if (RestorationInformations[i].IsEqualTo(removedRestoration))
                                    {
                                        RestorationInformations.RemoveAt(i);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;
                #endregion
                #region Replace

                // OldItems[i] is paired with NewItems[i], and the j-th old entry is updated in
                // place with the j-th new entry. Example: old converts to 3 entries and new to 2,
                // so the first two matches are updated and the third is left as it was. Surplus
                // new entries are not added.
                case NotifyCollectionChangedAction.Replace:
                    for (int i = 0; i < args.OldItems.Count; i++)
                    {
                        if (converter.Convert(args.OldItems[i], typeof(SiCRestorationInformationBase), null,
                            SiCLanguageManager.CurrentCulture) is List<SiCRestorationInformationBase> oldRestorations
                        && converter.Convert(args.NewItems[i], typeof(SiCRestorationInformationBase), null,
                            SiCLanguageManager.CurrentCulture) is List<SiCRestorationInformationBase> newRestorations)
                        {
                            for (int j = 0; j < oldRestorations.Count; j++)
                            {
                                if (newRestorations.Count > j)
                                {
                                    for (int k = 0; k < RestorationInformations.Count; k++)
                                    {
                                        if (RestorationInformations[k].IsEqualTo(oldRestorations[j]))
                                        {
                                            // Updating rather than replacing keeps the same entry
                                            // object in the collection, so the list itself raises
                                            // no change and anything bound to that entry keeps its
                                            // reference.
                                            RestorationInformations[k].Update(newRestorations[j]);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                #endregion
                #region Reset

                // The rebuild reads all three sources, not only the elements, because the
                // collection holds entries from each of them.
                case NotifyCollectionChangedAction.Reset:
                    RestorationInformations.Clear();
                    InitTooltip();
                    break;
                    #endregion
            }
        }

        /// <summary>
        /// Handles the updating of the restorations ToolTip model
        /// </summary>
        private void OnRestorationNotificationsChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Notifications convert to one entry each, so this handler works with single entries
            // instead of lists.
            SiCNotificationInfoToToolTipInfoConverter converter = new SiCNotificationInfoToToolTipInfoConverter();
            switch (args.Action)
            {
                #region Add
                // Unlike the element handler, notification entries are appended without any
                // duplicate check.
                case NotifyCollectionChangedAction.Add:
                    foreach (Object newItem in args.NewItems)
                    {
                        if (converter.Convert(newItem, typeof(SiCRestorationInformationBase), null,
                            SiCLanguageManager.CurrentCulture) is SiCRestorationInformationBase newInformation)
                        {
                            RestorationInformations.Add(newInformation);
                        }
                    }
                    break;
                #endregion
                #region Move
                // Uses the same clamped offset move as the element handler: the first matching
                // entry moves by NewStartingIndex minus OldStartingIndex, kept between 0 and the
                // last index.
                case NotifyCollectionChangedAction.Move:
                    foreach (Object oldItem in args.OldItems)
                        if (converter.Convert(oldItem, typeof(SiCRestorationInformationBase), null,
                            SiCLanguageManager.CurrentCulture) is SiCRestorationInformationBase oldInformation)
                                for (int i = 0; i < RestorationInformations.Count; i++)
                                {
                                    if (RestorationInformations[i].IsEqualTo(oldInformation))
                                    {
                                        int target = Math.Max(0, Math.Min(RestorationInformations.Count - 1, i + args.NewStartingIndex - args.OldStartingIndex));
                                        RestorationInformations.Move(i, target);
                                        break;
                                    }
                            }
                    break;
                #endregion
                #region Remove
                // Only the first entry that IsEqualTo the converted notification is removed.
                case NotifyCollectionChangedAction.Remove:
                    foreach (Object removedItem in args.OldItems)
                    {
                        if (converter.Convert(removedItem, typeof(SiCRestorationInformationBase), null,
                            SiCLanguageManager.CurrentCulture) is SiCRestorationInformationBase removedRestoration)
                            {
                                for (int i = 0; i < RestorationInformations.Count; i++)
                                {
                                    if (RestorationInformations[i].IsEqualTo(removedRestoration))
                                    {
                                        RestorationInformations.RemoveAt(i);
                                        break;
                                    }
                                }
                            }
                    }
                    break;
                #endregion
                #region Replace
                // Here the converter is asked for the notification information type, and both old
                // and new results must be of that type. Otherwise the pair is skipped, and the
                // first matching entry is updated in place.
                case NotifyCollectionChangedAction.Replace:
                    for (int i = 0; i < args.OldItems.Count; i++)
                    {
                        if (converter.Convert(args.OldItems[i], typeof(SiCNotificationRestorationInformation), null,
                            SiCLanguageManager.CurrentCulture) is SiCNotificationRestorationInformation oldRestoration
                            && converter.Convert(args.NewItems[i], typeof(SiCNotificationRestorationInformation), null,
                            SiCLanguageManager.CurrentCulture) is SiCNotificationRestorationInformation newRestoration)
                            {
                                for (int j = 0; j < RestorationInformations.Count; j++)
                                {
                                    if (RestorationInformations[j].IsEqualTo(oldRestoration))
                                    {
                                        RestorationInformations[j].Update(newRestoration);
                                        break;
                                    }
                                }
                            }
                    }
                    break;
                #endregion
                #region Reset
                // As in the other handlers, the whole collection is cleared and rebuilt from every
                // source.
                case NotifyCollectionChangedAction.Reset:
                    RestorationInformations.Clear();
                    InitTooltip();
                    break;
                    #endregion
            }
        }

        /// <summary>
        /// Attached only when progress parameters existed and the tooltip flag was on at
        /// construction.
        /// </summary>
        private void OnProgressParamsesChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            SiCProgressParamsesToToolTipInfoConverter converter = new SiCProgressParamsesToToolTipInfoConverter();
            switch (args.Action)
            {
                #region Add
                // Progress entries are appended without a duplicate check, at the end of the
                // collection.
                case NotifyCollectionChangedAction.Add:
                    foreach (Object newItem in args.NewItems)
                    {
                        if (converter.Convert(newItem, typeof(SiCRestorationInformationBase), null,
                            SiCLanguageManager.CurrentCulture) is SiCRestorationInformationBase newInformation)
                        {
                            RestorationInformations.Add(newInformation);
                        }
                    }
                    break;
                #endregion
                #region Move
                // Uses the same clamped offset move as the other handlers, applied to the first
                // entry matching the converted progress item.
                case NotifyCollectionChangedAction.Move:
                    foreach (Object oldItem in args.OldItems)
                        if (converter.Convert(oldItem, typeof(SiCRestorationInformationBase), null,
                            SiCLanguageManager.CurrentCulture) is SiCRestorationInformationBase oldInformation)
                            for (int i = 0; i < RestorationInformations.Count; i++)
                            {
                                if (RestorationInformations[i].IsEqualTo(oldInformation))
                                {
                                    int target = Math.Max(0, Math.Min(RestorationInformations.Count - 1, i + args.NewStartingIndex - args.OldStartingIndex));
                                    RestorationInformations.Move(i, target);
                                    break;
                                }
                            }
                    break;
                #endregion
                #region Remove
                // This branch uses Remove, which finds the entry by Equals rather than IsEqualTo
                // as the other branches do. It removes the first such entry, or nothing if none is
                // equal.
                case NotifyCollectionChangedAction.Remove:
                    foreach (Object removedItem in args.OldItems)
                    {
                        if (converter.Convert(removedItem, typeof(SiCRestorationInformationBase), null,
                            SiCLanguageManager.CurrentCulture) is SiCRestorationInformationBase removedInformation)
                        {
                            RestorationInformations.Remove(removedInformation);
                        }
                    }
                    break;
                #endregion
                #region Replace
                // The old item is converted to find the entry by IsEqualTo. The new item is then
                // converted asking for the progress information type and cast directly.
                case NotifyCollectionChangedAction.Replace:
                    for (int i = 0; i < args.OldItems.Count; i++)
                    {
                        if (converter.Convert(args.OldItems[i], typeof(SiCRestorationInformationBase), null,
                            SiCLanguageManager.CurrentCulture) is SiCRestorationInformationBase oldInformation)
                        {
                            for (int j = 0; j < RestorationInformations.Count; j++)
                            {
                                if (RestorationInformations[j].IsEqualTo(oldInformation))
                                {
                                    SiCProgressRestorationInformation progressInformation
                                        = RestorationInformations[j] as SiCProgressRestorationInformation;
                                    SiCProgressRestorationInformation newProgressInformation
                                        = (SiCProgressRestorationInformation)converter
                                        .Convert(args.NewItems[i], typeof(SiCProgressRestorationInformation), null,
                                        SiCLanguageManager.CurrentCulture);
                                    // The update happens only when both the existing entry and the
                                    // converted new item are progress entries; otherwise the match
                                    // is left unchanged.
                                    if (progressInformation == null || newProgressInformation == null)
                                        break;
                                    progressInformation.Update(newProgressInformation);
                                    break;
                                }
                            }
                        }
                    }
                    break;
                #endregion
                #region Reset
                // Clearing and calling InitTooltip again re-reads elements and notifications as
                // well as progress parameters.
                case NotifyCollectionChangedAction.Reset:
                    RestorationInformations.Clear();
                    InitTooltip();
                    break;
                    #endregion
            }
        }

        #endregion
    }
}
