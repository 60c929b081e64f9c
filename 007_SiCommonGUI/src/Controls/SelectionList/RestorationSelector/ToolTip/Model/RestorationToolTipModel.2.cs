/*
 * Collects into one observable list the tooltip entries derived from three sources: the
 * restoration selection list items, the restoration notifications and the mill progress
 * parameters. The constructor fills the list through InitTooltip and then subscribes to each
 * source's CollectionChanged, so later source edits are mirrored incrementally. Each handler
 * converts the changed source items with the matching converter and finds existing entries with
 * IsEqualTo rather than by reference. A Reset from any one source clears the whole list and
 * rebuilds entries from all three sources. A source that is null when the model is built is never
 * subscribed by that model.
 */
using System;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Windows;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Converter;
using SiCommonGUI.Controls.Mill.Status;
using FenraNo.Manager;
using System.Collections.Generic;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model
{
    /// <summary>
    /// Class for all RestorationInformations for tooltip
    /// </summary>
    public class RestorationToolTipModel : DependencyObject
    {
        /// <summary>
        /// instance of RestorationToolTipModel
        /// </summary>
        public static RestorationToolTipModel Instance
        {
            // The instance is created on first access, without locking, so the first caller also
            // triggers the initial fill and the event subscriptions.
            get
            {
                if (_instance == null)
                {
                    _instance = new RestorationToolTipModel();
                }
                return _instance;
            }
        }
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        private static RestorationToolTipModel _instance;

        /// <summary>
        /// Dependency Property
        /// </summary>
        public static readonly DependencyProperty RestorationInformationsProperty =
            DependencyProperty.Register("RestorationInformations", typeof(ObservableCollection<Informations.SiCRestorationInformationBase>), typeof(RestorationToolTipModel), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Collection of all RestorationInformations
        /// </summary>
        public ObservableCollection<Informations.SiCRestorationInformationBase> RestorationInformations
        {
            get
            {
                return (ObservableCollection<Informations.SiCRestorationInformationBase>)GetValue(RestorationInformationsProperty);
            }
            set
            {
                SetValue(RestorationInformationsProperty, value);
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        public RestorationToolTipModel()
        {
            // Create instances
            RestorationInformations = new ObservableCollection<Informations.SiCRestorationInformationBase>();
            // The list must exist before InitTooltip adds to it. The initial fill runs before any
            // source handlers are attached.
            InitTooltip();

            // Each instance attaches its own handlers, so a second instance built with the public
            // constructor keeps its own list in step with the same sources.
            if (SiCRestorationSelectorController.Instance.RestorationElementsModel != null)
            {
                // register CollectionChanged-handler on RestorationElementsModel
                SiCRestorationSelectorController.Instance.RestorationElementsModel.Items.CollectionChanged += new NotifyCollectionChangedEventHandler(OnRestorationElementsModelChanged);
            }
            // Both the static Notifications holder and its collection must be present at this
            // moment; otherwise notification changes are not mirrored by this instance.
            if (SiCRestorationSelectorController.Notifications != null && SiCRestorationSelectorController.Notifications.RestorationNotifications != null)
            {
                // The handler is attached to the notification collection itself, whose Values are
                // read again on every rebuild.
                SiCRestorationSelectorController.Notifications.RestorationNotifications.CollectionChanged += new NotifyCollectionChangedEventHandler(OnRestorationNotificationsChanged);
            }
            // Mill progress changes are mirrored only if SiCMillStatusManager.Instance already
            // exposes ProgressParamses when the model is built.
            if (SiCMillStatusManager.Instance.ProgressParamses != null)
            {
                SiCMillStatusManager.Instance.ProgressParamses.CollectionChanged += new NotifyCollectionChangedEventHandler(OnProgressParamsesChanged);
            }
        }

        /// <summary>
        /// init tooltip with RestorationInformations based on current data
        /// </summary>
        private void InitTooltip()
        {
            // create tooltip with RestorationInformations from RestorationElements
            if (SiCRestorationSelectorController.Instance.RestorationElementsModel?.Items != null)
            {
                // This converter returns a list for each element, since one selection list item
                // can yield several entries; any other result is skipped.
                SiCRestorationElementInfoToToolTipInfoConverter converter = new SiCRestorationElementInfoToToolTipInfoConverter();

                // loop over all elements in RestorationElementsModel
                foreach (FenraNo.SelectionList.SiISelectionListItem siRestorationElement in SiCRestorationSelectorController.Instance.RestorationElementsModel.Items)
                {
                    // create RestorationInformation from RestorationElement
                    object info = converter.Convert(siRestorationElement, typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture);
                    // add RestorationInformation to RestorationInformations
                    if (info is List<Model.Informations.SiCRestorationInformationBase> infos)
                    {
                        foreach (var toolTipInfo in infos)
                        {
                            // Entries are appended in source order with no IsEqualTo check, unlike
                            // the Add branch of the element handler.
                            RestorationInformations.Add(toolTipInfo);
                        }
                    }
                }
            }

            // Only the Values of the notification collection are converted, each into one entry.
            if (SiCRestorationSelectorController.Notifications?.RestorationNotifications != null)
            {
                SiCNotificationInfoToToolTipInfoConverter converter = new SiCNotificationInfoToToolTipInfoConverter();

                // loop over all elements in RestorationNotifications
                foreach (var restorationNotification in SiCRestorationSelectorController.Notifications.RestorationNotifications.Values)
                {
                    // The converter result is cast directly here rather than type-tested as in the
                    // change handlers, so a result of another type throws InvalidCastException.
                    RestorationInformations.Add((Informations.SiCRestorationInformationBase)converter.Convert(restorationNotification, typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture));
                }
            }
            // This block is checked separately from the two above, so each source contributes its
            // entries whether or not the others exist.
            if (SiCMillStatusManager.Instance.ProgressParamses != null)
            {
                SiCProgressParamsesToToolTipInfoConverter converter = new SiCProgressParamsesToToolTipInfoConverter();

                // loop over all elements in millstatus
                foreach (var paramPair in SiCMillStatusManager.Instance.ProgressParamses)
                {
                    // Each enumerated progress entry becomes one tooltip entry, appended after the
                    // element and notification entries.
                    RestorationInformations.Add((Informations.SiCRestorationInformationBase)converter.Convert(paramPair, typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture));
                }
            }
        }

        /// <summary>
        /// Handle changes of RestorationElementsModel
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="args">NotifyCollectionChangedEventArgs</param>
        private void OnRestorationElementsModelChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // A fresh converter is created for each event. It turns each source item into a list
            // of entries, which are then matched against the list by IsEqualTo.
            SiCRestorationElementInfoToToolTipInfoConverter converter = new SiCRestorationElementInfoToToolTipInfoConverter();

            // Add, Move, Remove, Replace and Reset each keep the list in step; the default branch
            // covers any other action value and changes nothing.
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        // restorationenmodell is connected with this tooltipmodell here -   no init needed
                        foreach (var item in args.NewItems)
                        {
                            if (converter.Convert(item, typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture) is List<Model.Informations.SiCRestorationInformationBase> infos)
                            {
                                foreach (var info in infos)
                                {
                                    // An entry already present by IsEqualTo is not added again, so
                                    // identical entries produced by two selection items appear
                                    // only once.
                                    bool sameInfoFound = false;
                                    // This is a linear scan for each converted entry, so an add
                                    // costs the list length times the number of entries per item.
                                    for (int i = 0; i < RestorationInformations.Count; i++)
                                    {
                                        if (RestorationInformations[i].IsEqualTo(info))
                                        {
                                            sameInfoFound = true;
                                            break;
                                        }
                                    }

                                    if (!sameInfoFound)
                                    {
                                        RestorationInformations.Add(info);
                                    }
                                }
                            } 
                        }
                    }
                    break;

                // For a Move, OldItems holds the moved items. Each of their entries found in the
                // list is shifted by the same offset the item moved in the source.
                case NotifyCollectionChangedAction.Move:
                    // restorationenmodell is connected with this tooltipmodell here -   no init needed
                    foreach (var item in args.OldItems)
                    {
                        if (converter.Convert(item, typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture) is List<Model.Informations.SiCRestorationInformationBase> infos)
                        {
                            foreach (var info in infos)
                            {
                                // The scan stops at the first match, so only one entry moves for
                                // each converted info.
                                for (int i = 0; i < RestorationInformations.Count; i++)
                                {
                                    if (RestorationInformations[i].IsEqualTo(info))
                                    {
                                        // The offset is applied to the entry's own index and
                                        // clamped to the list bounds. For example, a source move
                                        // from 2 to 5 takes an entry at index 7 to index 10, or to
                                        // 8 when the list holds 9 entries.
                                        int target = Math.Max(0, Math.Min(RestorationInformations.Count - 1, i + args.NewStartingIndex - args.OldStartingIndex));
                                        RestorationInformations.Move(i, target);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;

                // Removes the first IsEqualTo match for each converted entry; an entry that is not
                // found is ignored.
                case NotifyCollectionChangedAction.Remove:
                    // restorationenmodell is connected with this tooltipmodell here -   no init needed
                    foreach (var item in args.OldItems)
                    {
                        if (converter.Convert(item, typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture) is List<Model.Informations.SiCRestorationInformationBase> infos)
                        {
                            foreach (var info in infos)
                            {
                                for (int i = 0; i < RestorationInformations.Count; i++)
                                {
                                    if (RestorationInformations[i].IsEqualTo(info))
                                    {
                                        // this info is in the list and has to be deleted
                                        RestorationInformations.RemoveAt(i);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Replace:
                    // Old and new items are paired by position, and their converted entries are
                    // paired by index j. New entries beyond the old count are not added, and old
                    // entries without a counterpart stay untouched.
                    for (int i = 0; i < args.OldItems.Count; i++)
                    {
                        if (converter.Convert(args.OldItems[i], typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture) is List<Model.Informations.SiCRestorationInformationBase> oldInfos 
                            && converter.Convert(args.NewItems[i], typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture) is List<Model.Informations.SiCRestorationInformationBase> newInfos)
                        {
                            for (int j = 0; j < oldInfos.Count; j++)
                            {
                                // This guard keeps j within newInfos when the new item converts to
                                // fewer entries than the old one.
                                if (newInfos.Count > j)
                                {
                                    // there is a new info for this old info
                                    for (int k = 0; k < RestorationInformations.Count; k++)
                                    {
                                        // The matching entry is updated in place with Update, so
                                        // its object and its position in the list stay the same.
                                        if (RestorationInformations[k].IsEqualTo(oldInfos[j]))
                                        {
                                            // this info is in the list and has to be updated with the info for replacement
                                            RestorationInformations[k].Update(newInfos[j]);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;

                // Clears entries from all three sources, not just the elements, and InitTooltip
                // then rebuilds every one of them.
                case NotifyCollectionChangedAction.Reset:
                    RestorationInformations.Clear();
                    InitTooltip();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Handle changes of RestorationNotifications
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="args">NotifyCollectionChangedEventArgs</param>
        private void OnRestorationNotificationsChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // The notification converter yields a single entry per item, not a list.
            SiCNotificationInfoToToolTipInfoConverter converter = new SiCNotificationInfoToToolTipInfoConverter();

            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // restorationenmodell is connected with this tooltipmodell here -   no init needed
                    foreach (var item in args.NewItems)
                    {
                        // The entry is added without the IsEqualTo duplicate check used for
                        // selection list elements.
                        if (converter.Convert(item, typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture) is Informations.SiCRestorationInformationBase info)
                        {
                            RestorationInformations.Add(info);
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Move:
                    // restorationenmodell is connected with this tooltipmodell here -   no init needed
                    foreach (var item in args.OldItems)
                    {
                        // The entry is located by IsEqualTo with the converted moved item, and
                        // only the first match moves.
                        if (converter.Convert(item, typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture) is Informations.SiCRestorationInformationBase info)
                        {
                            for (int i = 0; i < RestorationInformations.Count; i++)
                            {
                                if (RestorationInformations[i].IsEqualTo(info))
                                {
                                    // Uses the same clamped offset as the element handler's Move
                                    // branch.
                                    int target = Math.Max(0, Math.Min(RestorationInformations.Count - 1, i + args.NewStartingIndex - args.OldStartingIndex));
                                    RestorationInformations.Move(i, target);
                                    break;
                                }
                            }
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    // restorationenmodell is connected with this tooltipmodell here -   no init needed
                    foreach (var item in args.OldItems)
                    {
                        // Only the first matching entry is removed for each item.
                        if (converter.Convert(item, typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture) is Informations.SiCRestorationInformationBase info)
                        {
                            for (int i = 0; i < RestorationInformations.Count; i++)
                            {
                                if (RestorationInformations[i].IsEqualTo(info))
                                {
                                    // this info is in the list and has to be deleted
                                    RestorationInformations.RemoveAt(i);
                                    break;
                                }
                            }
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Replace:
                    // Both sides are converted to the notification information type and
                    // type-tested for it, so Update runs only when both items give notification
                    // entries.
                    for (int i = 0; i < args.OldItems.Count; i++)
                    {
                        if (converter.Convert(args.OldItems[i], typeof(Informations.SiCNotificationRestorationInformation), null, SiCLanguageManager.CurrentCulture) is Informations.SiCNotificationRestorationInformation oldInfo
                            && converter.Convert(args.NewItems[i], typeof(Informations.SiCNotificationRestorationInformation), null, SiCLanguageManager.CurrentCulture) is Informations.SiCNotificationRestorationInformation newInfo)
                        {
                            for (int j = 0; j < RestorationInformations.Count; j++)
                            {
                                // Only the first entry matching the old item is updated.
                                if (RestorationInformations[j].IsEqualTo(oldInfo))
                                {
                                    // this info is in the list and has to be updated with the info for replacement
                                    RestorationInformations[j].Update(newInfo);
                                    break;
                                }
                            }
                        }
                    }
                    break;

                // Like the element handler's Reset, this rebuilds entries from all three sources.
                case NotifyCollectionChangedAction.Reset:
                    RestorationInformations.Clear();
                    InitTooltip();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Handle changes of ProgressParamses
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="args">NotifyCollectionChangedEventArgs</param>
        private void OnProgressParamsesChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // The progress converter yields one entry per item, and added entries are appended
            // without a duplicate check.
            SiCProgressParamsesToToolTipInfoConverter converter = new SiCProgressParamsesToToolTipInfoConverter();

            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // restorationenmodell is connected with this tooltipmodell here -   no init needed
                    foreach (var item in args.NewItems)
                    {
                        if (converter.Convert(item, typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture) is Informations.SiCRestorationInformationBase info)
                        {
                            RestorationInformations.Add(info);
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Move:
                    // restorationenmodell is connected with this tooltipmodell here -   no init needed
                    foreach (var item in args.OldItems)
                    {
                        if (converter.Convert(item, typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture) is Informations.SiCRestorationInformationBase info)
                        {
                            for (int i = 0; i < RestorationInformations.Count; i++)
                            {
                                if (RestorationInformations[i].IsEqualTo(info))
                                {
                                    // The offset comes from the source move and is clamped to the
                                    // list bounds, as in the other Move branches.
                                    int target = Math.Max(0, Math.Min(RestorationInformations.Count - 1, i + args.NewStartingIndex - args.OldStartingIndex));
                                    RestorationInformations.Move(i, target);
                                    break;
                                }
                            }
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    // restorationenmodell is connected with this tooltipmodell here -   no init needed
                    foreach (var item in args.OldItems)
                    {
                        if (converter.Convert(item, typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture) is Informations.SiCRestorationInformationBase info)
                        {
                            // Uses Collection.Remove, which matches by Equals rather than by
                            // IsEqualTo as the other branches do. It removes the first match and
                            // does nothing when none is found.
                            RestorationInformations.Remove(info);
                        }
                    }
                    break;

                case NotifyCollectionChangedAction.Replace:
                    // The old item is converted with the base type requested. The new item is
                    // converted only after a matching entry is found, and with the progress type
                    // requested.
                    for (int i = 0; i < args.OldItems.Count; i++)
                    {
                        if (converter.Convert(args.OldItems[i], typeof(Informations.SiCRestorationInformationBase), null, SiCLanguageManager.CurrentCulture) is Informations.SiCRestorationInformationBase oldInfo)
                        {
                            for (int j = 0; j < RestorationInformations.Count; j++)
                            {
                                if (RestorationInformations[j].IsEqualTo(oldInfo))
                                {
                                    // this info is in the list and has to be updated with the info for replacement
                                    Informations.SiCProgressRestorationInformation oldProgress = RestorationInformations[j] as Informations.SiCProgressRestorationInformation;
                                    // This is a direct cast, so a conversion result of another
                                    // type throws InvalidCastException, while null reaches the
                                    // check below.
                                    Informations.SiCProgressRestorationInformation newProgress = (Informations.SiCProgressRestorationInformation)converter.Convert(args.NewItems[i], typeof(Informations.SiCProgressRestorationInformation), null, SiCLanguageManager.CurrentCulture);
                                    // If the list entry is not a progress entry, or the new item
                                    // converts to null, the search ends and the entry stays
                                    // unchanged.
                                    if (oldProgress == null || newProgress == null)
                                    {
                                        break;
                                    }
                                    // The existing entry object is kept and updated, so its list
                                    // position does not change.
                                    oldProgress.Update(newProgress);
                                    break;
                                }
                            }
                        }
                    }
                    break;

                // A Reset of the progress collection also clears and rebuilds the element and
                // notification entries.
                case NotifyCollectionChangedAction.Reset:
                    RestorationInformations.Clear();
                    InitTooltip();
                    break;

                default:
                    break;
            }
        }
    }
}
