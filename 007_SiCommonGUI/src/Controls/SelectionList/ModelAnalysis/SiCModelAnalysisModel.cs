/*
 * Keeps one shared selection-list model for model-analysis entries and turns its item list into
 * WPF dependency properties that a view can bind to. After each add, update, remove or clear, the
 * base list calls the OnItem* overrides, which pass the message on to ChangedItem or ResetItems.
 * These copy a visible entry's title and help text into HeaderText and HelpText and switch one
 * Show* flag per entry type. Flags are switched on only by add or update, and switched off only by
 * removing that type or by a clear.
 */
using VelleVan.Consts;
using FenraNo.SelectionList;
using SiCommonGUI.ViewModel.Data;
using System.Windows;
using System.Windows.Data;

namespace SiCommonGUI.Controls.SelectionList.ModelAnalysis
{
    /// <summary>
    /// Model fuer SelectionListe "SiCModelAnalysisSelectionList"
    /// </summary>
    public class SiCModelAnalysisModel : SiCSelectionListModel<SiSModelAnalysisItemInfo>
    {
        /// <summary>
        /// Sole instance, built when the class is first used. The constructor is private, so
        /// Instance is the only way in, and ChangedItem's Instance.Items reads this same object's
        /// list.
        /// </summary>
        private static readonly SiCModelAnalysisModel _instance = new SiCModelAnalysisModel();

        /// <summary>
        /// View over Items, built once in the constructor. Replacing it through CollectionView
        /// raises a notification; assigning the field directly does not.
        /// </summary>
        private ListCollectionView _collectionView;

        /// <summary>
        /// Defaults to null until an added or updated visible entry supplies a title that
        /// SiSStringTemplates.IsIgnore does not reject.
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty =
            DependencyProperty.Register(nameof(HeaderText), typeof(string), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty HelpTextProperty =
            DependencyProperty.Register(nameof(HelpText), typeof(string), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Each Show* flag defaults to false and pairs with one SiEModelAnalysisItemType value.
        /// Adding a new type needs a property here, a case in both switches of ChangedItem and a
        /// line in ResetItems.
        /// </summary>
        public static readonly DependencyProperty ShowUpperJawProperty =
            DependencyProperty.Register(nameof(ShowUpperJaw), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ShowLowerJawProperty =
            DependencyProperty.Register(nameof(ShowLowerJaw), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ShowTuberculumRetromolarLeftProperty =
            DependencyProperty.Register(nameof(ShowTuberculumRetromolarLeft), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ShowTuberculumRetromolarRightProperty =
            DependencyProperty.Register(nameof(ShowTuberculumRetromolarRight), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ShowFirstPremolarLeftUpperJawProperty =
            DependencyProperty.Register(nameof(ShowFirstPremolarLeftUpperJaw), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ShowFirstPremolarRightUpperJawProperty =
            DependencyProperty.Register(nameof(ShowFirstPremolarRightUpperJaw), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ShowFirstPremolarLeftLowerJawProperty =
            DependencyProperty.Register(nameof(ShowFirstPremolarLeftLowerJaw), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ShowFirstPremolarRightLowerJawProperty =
            DependencyProperty.Register(nameof(ShowFirstPremolarRightLowerJaw), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ShowTuberMaxilaeLeftProperty =
            DependencyProperty.Register(nameof(ShowTuberMaxilaeLeft), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ShowTuberMaxilaeRightProperty =
            DependencyProperty.Register(nameof(ShowTuberMaxilaeRight), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ShowRaphePterygomandibularisLeftProperty =
            DependencyProperty.Register(nameof(ShowRaphePterygomandibularisLeft), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ShowRaphePterygomandibularisRightProperty =
            DependencyProperty.Register(nameof(ShowRaphePterygomandibularisRight), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ShowPapillaIncisivaProperty =
            DependencyProperty.Register(nameof(ShowPapillaIncisiva), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty ShowFrenulumLinguaeProperty =
            DependencyProperty.Register(nameof(ShowFrenulumLinguae), typeof(bool), typeof(SiCModelAnalysisModel), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Gibt die Instanz dieser Klasse zurueck
        /// </summary>
        public static SiCModelAnalysisModel Instance => _instance;

        /// <summary>
        /// CollectionView auf Sortierung aus "SiCSelectionListModel"
        /// </summary>
        public ListCollectionView CollectionView
        {
            get { return _collectionView; }
            set
            {
                // The notification under the name "CollectionView" tells bindings to switch to the
                // newly assigned view.
                _collectionView = value;
                OnPropertyChanged("CollectionView");
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        SiCModelAnalysisModel()
        {
            // Items is the base class's collection, so the view shows the same entries the list
            // model adds and removes. Assigning the field rather than the property raises no
            // change notification during construction.
            _collectionView = new ListCollectionView(Items);
            // Starts hidden. ChangedItem hides it again whenever the list becomes empty.
            IsVisible = false;
        }

        /// <summary>
        /// The info argument is not read here, so the returned view model carries none of its data
        /// yet.
        /// </summary>
        protected override SiISelectionListItem CreateItemModel(SiSModelAnalysisItemInfo info)
        {
            var itemModel = new SiCModelAnalysisItemInfoViewModel();
            return itemModel;
        }

        /// <summary>
        /// Looks up the existing view model by item type, so the first entry in Items order with a
        /// matching SiEModelAnalysisItemType wins, and null means none. The foreach casts every
        /// element, so Items must hold only SiCModelAnalysisItemInfoViewModel instances, which is
        /// what CreateItemModel produces.
        /// </summary>
        protected override SiISelectionListItem GetItemModel(SiSModelAnalysisItemInfo info)
        {
            foreach (SiCModelAnalysisItemInfoViewModel itemModel in Items)
            {
                if (info.m_eItemType == itemModel.ItemType)
                {
                    return itemModel;
                }
            }
            return null;
        }

        protected override void OnItemAdded(SiSModelAnalysisItemInfo info, SiISelectionListItem itemModel)
        {
            // The base runs first, so Items already contains the new entry when ChangedItem counts
            // and scans it.
            base.OnItemAdded(info, itemModel);
            ChangedItem(info);
        }

        protected override void OnItemUpdated(SiSModelAnalysisItemInfo info, SiISelectionListItem itemModel)
        {
            // The base runs first, so ChangedItem sees Items in its state after the update.
            base.OnItemUpdated(info, itemModel);
            ChangedItem(info);
        }

        protected override void OnItemRemoved(SiSModelAnalysisItemInfo info, SiISelectionListItem itemModel)
        {
            base.OnItemRemoved(info, itemModel);
            // Called after the base removal. For the last entry the count is then 0, so
            // ChangedItem hides the list and also switches off that entry's Show* flag.
            ChangedItem(info);
        }

        protected override void OnItemsCleared()
        {
            base.OnItemsCleared();
            // Once the base has emptied Items, every Show* flag is switched off and the list is
            // hidden. HeaderText and HelpText keep their last values.
            ResetItems();
        }

        /// <summary>
        /// Maps one list message onto the bound properties. For example, after the last UpperJaw
        /// entry is removed, Items is empty, so IsVisible becomes false. Because the action is
        /// Remove, the switch still runs and sets ShowUpperJaw to false. An AddNew or Update with
        /// an empty list only hides the list and returns. Actions other than Update, AddNew and
        /// Remove change nothing beyond the empty-list check.
        /// </summary>
        private void ChangedItem(SiSModelAnalysisItemInfo info)
        {
            if (Instance.Items.Count == 0)
            {
                IsVisible = false;
                // Remove has to reach the switch below, so the removed type's flag is cleared even
                // when no entries are left.
                if (info.eMsgAction != SiEMessageAction.Remove)
                {
                    return;
                }
            }
            switch (info.eMsgAction)
            {
                case SiEMessageAction.Update:
                case SiEMessageAction.AddNew:
                    // Rescans every entry, not only the one in info. After any add or update, the
                    // flags for all types present are therefore true, and no flag is ever set to
                    // false on this path.
                    foreach (SiCModelAnalysisItemInfoViewModel itemInfo in Instance.Items)
                    {
                        if (itemInfo == null)
                        {
                            continue;
                        }

                        // Only visible entries feed the header and help text. When several are
                        // visible, the last one in Items order wins. A text that IsIgnore rejects
                        // leaves the previous value in place.
                        if (itemInfo.IsVisible)
                        {
                            var headerText = itemInfo.Title;
                            if (!SiSStringTemplates.IsIgnore(headerText))
                            {
                                // SetCurrentValue changes the effective value without replacing a
                                // binding or local value already set on the property, unlike the
                                // wrapper setters further down.
                                SetCurrentValue(HeaderTextProperty, headerText);
                            }

                            // The headerText variable is reused for the help text, and the same
                            // IsIgnore filter applies.
                            headerText = itemInfo.HelpText;
                            if (!SiSStringTemplates.IsIgnore(headerText))
                            {
                                SetCurrentValue(HelpTextProperty, headerText);
                            }
                        }

                        // Runs for visible and hidden entries alike, so a present entry turns its
                        // flag on whatever its IsVisible is. A type without a case leaves every
                        // flag unchanged.
                        switch (itemInfo.ItemType)
                        {
                            case SiEModelAnalysisItemType.FirstPremolarLeftLowerJaw:
                                SetCurrentValue(ShowFirstPremolarLeftLowerJawProperty, true);
                                break;
                            case SiEModelAnalysisItemType.FirstPremolarLeftUpperJaw:
                                SetCurrentValue(ShowFirstPremolarLeftUpperJawProperty, true);
                                break;
                            case SiEModelAnalysisItemType.FirstPremolarRightLowerJaw:
                                SetCurrentValue(ShowFirstPremolarRightLowerJawProperty, true);
                                break;
                            // The enum member is spelled FirstPremolarRightUpperjaw, yet it drives
                            // ShowFirstPremolarRightUpperJawProperty like its three siblings.
                            case SiEModelAnalysisItemType.FirstPremolarRightUpperjaw:
                                SetCurrentValue(ShowFirstPremolarRightUpperJawProperty, true);
                                break;
                            case SiEModelAnalysisItemType.FrenulumLinguae:
                                SetCurrentValue(ShowFrenulumLinguaeProperty, true);
                                break;
                            case SiEModelAnalysisItemType.LowerJaw:
                                SetCurrentValue(ShowLowerJawProperty, true);
                                break;
                            case SiEModelAnalysisItemType.PapillaIncisiva:
                                SetCurrentValue(ShowPapillaIncisivaProperty, true);
                                break;
                            case SiEModelAnalysisItemType.RaphePterygomandibularisLeft:
                                SetCurrentValue(ShowRaphePterygomandibularisLeftProperty, true);
                                break;
                            case SiEModelAnalysisItemType.RaphePterygomandibularisRight:
                                SetCurrentValue(ShowRaphePterygomandibularisRightProperty, true);
                                break;
                            case SiEModelAnalysisItemType.TuberMaxilaeLeft:
                                SetCurrentValue(ShowTuberMaxilaeLeftProperty, true);
                                break;
                            case SiEModelAnalysisItemType.TuberMaxilaeRight:
                                SetCurrentValue(ShowTuberMaxilaeRightProperty, true);
                                break;
                            case SiEModelAnalysisItemType.TuberculumRetromolarLeft:
                                SetCurrentValue(ShowTuberculumRetromolarLeftProperty, true);
                                break;
                            case SiEModelAnalysisItemType.TuberculumRetromolarRight:
                                SetCurrentValue(ShowTuberculumRetromolarRightProperty, true);
                                break;
                            case SiEModelAnalysisItemType.UpperJaw:
                                SetCurrentValue(ShowUpperJawProperty, true);
                                break;
                        }
                    }
                    break;
                case SiEMessageAction.Remove:
                    // Takes the type from info, because the base removal has already run. Only
                    // that type's flag is cleared, even if another entry of the same type remains,
                    // and header and help text stay as they were. For example, with UpperJaw and
                    // LowerJaw entries present, removing UpperJaw leaves one entry, so the empty
                    // check is skipped: ShowUpperJaw becomes false and ShowLowerJaw stays true.
                    switch (info.m_eItemType)
                    {
                        case SiEModelAnalysisItemType.FirstPremolarLeftLowerJaw:
                            SetCurrentValue(ShowFirstPremolarLeftLowerJawProperty, false);
                            break;
                        case SiEModelAnalysisItemType.FirstPremolarLeftUpperJaw:
                            SetCurrentValue(ShowFirstPremolarLeftUpperJawProperty, false);
                            break;
                        case SiEModelAnalysisItemType.FirstPremolarRightLowerJaw:
                            SetCurrentValue(ShowFirstPremolarRightLowerJawProperty, false);
                            break;
                        case SiEModelAnalysisItemType.FirstPremolarRightUpperjaw:
                            SetCurrentValue(ShowFirstPremolarRightUpperJawProperty, false);
                            break;
                        case SiEModelAnalysisItemType.FrenulumLinguae:
                            SetCurrentValue(ShowFrenulumLinguaeProperty, false);
                            break;
                        case SiEModelAnalysisItemType.LowerJaw:
                            SetCurrentValue(ShowLowerJawProperty, false);
                            break;
                        case SiEModelAnalysisItemType.PapillaIncisiva:
                            SetCurrentValue(ShowPapillaIncisivaProperty, false);
                            break;
                        case SiEModelAnalysisItemType.RaphePterygomandibularisLeft:
                            SetCurrentValue(ShowRaphePterygomandibularisLeftProperty, false);
                            break;
                        case SiEModelAnalysisItemType.RaphePterygomandibularisRight:
                            SetCurrentValue(ShowRaphePterygomandibularisRightProperty, false);
                            break;
                        case SiEModelAnalysisItemType.TuberMaxilaeLeft:
                            SetCurrentValue(ShowTuberMaxilaeLeftProperty, false);
                            break;
                        case SiEModelAnalysisItemType.TuberMaxilaeRight:
                            SetCurrentValue(ShowTuberMaxilaeRightProperty, false);
                            break;
                        case SiEModelAnalysisItemType.TuberculumRetromolarLeft:
                            SetCurrentValue(ShowTuberculumRetromolarLeftProperty, false);
                            break;
                        case SiEModelAnalysisItemType.TuberculumRetromolarRight:
                            SetCurrentValue(ShowTuberculumRetromolarRightProperty, false);
                            break;
                        case SiEModelAnalysisItemType.UpperJaw:
                            SetCurrentValue(ShowUpperJawProperty, false);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Switches off all fourteen Show* flags and hides the list. It is used after a clear,
        /// which arrives through OnItemsCleared rather than through ChangedItem.
        /// </summary>
        private void ResetItems()
        {
            SetCurrentValue(ShowFirstPremolarLeftLowerJawProperty, false);
            SetCurrentValue(ShowFirstPremolarLeftUpperJawProperty, false);
            SetCurrentValue(ShowFirstPremolarRightLowerJawProperty, false);
            SetCurrentValue(ShowFirstPremolarRightUpperJawProperty, false);
            SetCurrentValue(ShowFrenulumLinguaeProperty, false);
            SetCurrentValue(ShowLowerJawProperty, false);
            SetCurrentValue(ShowPapillaIncisivaProperty, false);
            SetCurrentValue(ShowRaphePterygomandibularisLeftProperty, false);
            SetCurrentValue(ShowRaphePterygomandibularisRightProperty, false);
            SetCurrentValue(ShowTuberMaxilaeLeftProperty, false);
            SetCurrentValue(ShowTuberMaxilaeRightProperty, false);
            SetCurrentValue(ShowTuberculumRetromolarLeftProperty, false);
            SetCurrentValue(ShowTuberculumRetromolarRightProperty, false);
            SetCurrentValue(ShowUpperJawProperty, false);
            IsVisible = false;
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Property fuer den im Header angezeigten Text.")]
        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            // SetValue stores a local value and replaces a one-way binding on this property.
            // ChangedItem's SetCurrentValue can still override the effective value later.
            set { SetValue(HeaderTextProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Property fuer den im Footer angezeigten Hilfetext.")]
        public string HelpText
        {
            get { return (string)GetValue(HelpTextProperty); }
            // Filled in ChangedItem from the help text of the last visible entry whose text
            // IsIgnore accepts.
            set { SetValue(HelpTextProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob der Oberkiefer sichtbar ist.")]
        public bool ShowUpperJaw
        {
            // Becomes true once an UpperJaw entry has been added or updated, and false again after
            // that entry's removal or a clear.
            get { return (bool)GetValue(ShowUpperJawProperty); }
            set { SetValue(ShowUpperJawProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob der Unterkiefer sichtbar ist.")]
        public bool ShowLowerJaw
        {
            // Same lifecycle as ShowUpperJaw, keyed on LowerJaw entries.
            get { return (bool)GetValue(ShowLowerJawProperty); }
            set { SetValue(ShowLowerJawProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob die Markierung fuer TuberculumRetromolarLeft sichtbar ist.")]
        public bool ShowTuberculumRetromolarLeft
        {
            // Set true by any add or update while a TuberculumRetromolarLeft entry is in Items,
            // even a hidden one.
            get { return (bool)GetValue(ShowTuberculumRetromolarLeftProperty); }
            set { SetValue(ShowTuberculumRetromolarLeftProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob die Markierung fuer TuberculumRetromolarRight sichtbar ist.")]
        public bool ShowTuberculumRetromolarRight
        {
            get { return (bool)GetValue(ShowTuberculumRetromolarRightProperty); }
            set { SetValue(ShowTuberculumRetromolarRightProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob die Markierung fuer den 4er im Oberkiefer links sichtbar ist.")]
        public bool ShowFirstPremolarLeftUpperJaw
        {
            get { return (bool)GetValue(ShowFirstPremolarLeftUpperJawProperty); }
            // Switched on and off through the FirstPremolarLeftUpperJaw cases of ChangedItem, and
            // cleared by ResetItems.
            set { SetValue(ShowFirstPremolarLeftUpperJawProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob die Markierung fuer den 4er im Oberkiefer rechts sichtbar ist.")]
        public bool ShowFirstPremolarRightUpperJaw
        {
            get { return (bool)GetValue(ShowFirstPremolarRightUpperJawProperty); }
            // Bound to entries of the type spelled FirstPremolarRightUpperjaw.
            set { SetValue(ShowFirstPremolarRightUpperJawProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob die Markierung fuer den 4er im Unterkiefer links sichtbar ist.")]
        public bool ShowFirstPremolarLeftLowerJaw
        {
            get { return (bool)GetValue(ShowFirstPremolarLeftLowerJawProperty); }
            set { SetValue(ShowFirstPremolarLeftLowerJawProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob die Markierung fuer den 4er im Unterkiefer rechts sichtbar ist.")]
        public bool ShowFirstPremolarRightLowerJaw
        {
            get { return (bool)GetValue(ShowFirstPremolarRightLowerJawProperty); }
            set { SetValue(ShowFirstPremolarRightLowerJawProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob die Markierung fuer den Oberkieferhoecker links sichtbar ist.")]
        public bool ShowTuberMaxilaeLeft
        {
            get { return (bool)GetValue(ShowTuberMaxilaeLeftProperty); }
            // Stays true after a TuberMaxilaeRight entry is added until a Remove message of that
            // type or a clear arrives.
            set { SetValue(ShowTuberMaxilaeLeftProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob die Markierung fuer den Oberkieferhoecker rechts sichtbar ist.")]
        public bool ShowTuberMaxilaeRight
        {
            get { return (bool)GetValue(ShowTuberMaxilaeRightProperty); }
            set { SetValue(ShowTuberMaxilaeRightProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob de Markierung fuer die Rachenblaeserfalte im Oberkiefer links sichtbar ist.")]
        public bool ShowRaphePterygomandibularisLeft
        {
            get { return (bool)GetValue(ShowRaphePterygomandibularisLeftProperty); }
            set { SetValue(ShowRaphePterygomandibularisLeftProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob die Markierung fuer die Rachenblaeserfalte im Oberkiefer rechts sichtbar ist.")]
        public bool ShowRaphePterygomandibularisRight
        {
            get { return (bool)GetValue(ShowRaphePterygomandibularisRightProperty); }
            set { SetValue(ShowRaphePterygomandibularisRightProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob die Markierung fuer Schneidezahnpapille sichtbar ist.")]
        public bool ShowPapillaIncisiva
        {
            // Switched only through the PapillaIncisiva cases in ChangedItem and by ResetItems.
            get { return (bool)GetValue(ShowPapillaIncisivaProperty); }
            set { SetValue(ShowPapillaIncisivaProperty, value); }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("Evvovik")]
        [System.ComponentModel.Description("Flag, ob die Markierung fuer das Zungenbaendchen sichtbar ist.")]
        public bool ShowFrenulumLinguae
        {
            get { return (bool)GetValue(ShowFrenulumLinguaeProperty); }
            // A direct set here is overridden by the next add, update or remove message that
            // touches FrenulumLinguae.
            set { SetValue(ShowFrenulumLinguaeProperty, value); }
        }
    }
}
