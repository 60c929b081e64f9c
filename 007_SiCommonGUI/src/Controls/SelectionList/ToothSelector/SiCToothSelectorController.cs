/*
 * Holds the shared state of a tooth selector: a sorted list of tooth representations and one of
 * smarty overlays, both keyed by number, plus a display mode fixed from the product when the
 * single instance is built. ApplyDescriptions clears smarty types, disables teeth by element
 * group, then applies descriptions in SortPriority order, so later kinds overwrite what earlier
 * kinds set on the same teeth. Interval descriptions locate teeth and smarties by their positions
 * in the sorted keys, not by numeric distance. ElementClicked maps a clicked representation back
 * to its key, raises ToothClicked and sends one selection message to the selection list manager.
 */
using System;
using System.Collections.Generic;
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Descriptions;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Manager;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Model;
using SiCommonGUI.Managers;
using FenraNo.SelectionList;
using Cell.NLogExt;
using System.Windows;
using System.ComponentModel;
using System.Text;
using System.Windows.Data;
using System.Linq;
using SiCommonGUI.ViewModel.Data;
using FenraNo.CustomControls.ToothSelector;


namespace SiCommonGUI.Controls.SelectionList.ToothSelector
{
    public class SiCToothSelectorController : INotifyPropertyChanged
    {
        #region member
        /// <summary>
        /// The constructor picks one of these two modes, and connector modes map to different
        /// smarty types in each.
        /// </summary>
        enum EDisplayMode { CERECMode, inLabMode }

        /// <summary>
        /// A restoration element as the bridge sorter orders it: its tooth, and whether it is the
        /// connector after that tooth.
        /// </summary>
        public class SiCRestorationElementInfo
        {
            public int ToothNumber { get; set; }
            public bool IsConnector { get; set; }
            public string RestorationElementID { get; set; }
        }

        /// <summary>
        /// Created by the static initializer, so the constructor reads the product when the class
        /// is first used; the display mode cannot change afterwards.
        /// </summary>
        private static readonly SiCToothSelectorController _instance = new SiCToothSelectorController();

        private EDisplayMode _currentDisplayMode;
        /// <summary>
        /// SortedList copies the entries of the cloned initializer dictionary into its own storage,
        /// ordered by SiCSmartiesComparer; the interval helpers below rely on positions in Keys
        /// under that order.
        /// </summary>
        private SortedList<int, SiCSmartyRespresentation> _smarties = new SortedList<int, SiCSmartyRespresentation>((IDictionary<int, SiCSmartyRespresentation>)SiCToothSelectorInitializer.Smarties.Clone(), new SiCSmartiesComparer());
        /// <summary>
        /// Built the same way for teeth, ordered by SiCToothComparer; adding or removing keys here
        /// leaves the cloned dictionary as it was.
        /// </summary>
        private SortedList<int, SiCToothRespresentation> _tooths = new SortedList<int, SiCToothRespresentation>((IDictionary<int, SiCToothRespresentation>)SiCToothSelectorInitializer.Tooths.Clone(), new SiCToothComparer());
        private SiEToothRestorationType _activeRestorationType;
        private SiEToothOverlaySmartyType _activeSmartyType;
        #endregion

        #region construction
        private SiCToothSelectorController()
        {
            // The five listed products all get inLabMode, split over two case groups with the same
            // result; any other product gets CERECMode.
            switch (SiCApplicationInformationManager.Instance.Product)
            {
                case EProduct.CONNECTION:
                case EProduct.INLAB:
                case EProduct.VWORKS:
                    _currentDisplayMode = EDisplayMode.inLabMode;
                    break;
                case EProduct.CONNECTANDINLAB:
                case EProduct.HANDVERSION:
                    _currentDisplayMode = EDisplayMode.inLabMode;
                    break;
                default:
                    _currentDisplayMode = EDisplayMode.CERECMode;
                    break;

            }


        }
        #endregion

        #region static helper
        private static SiCSmartyRespresentation GetSmartyFromInterval(int start, int stop, SortedList<int, SiCSmartyRespresentation> smarties)
        {
            // Integer division by 100 is nonzero for 100 and above (and for -100 and below), so
            // those values are rejected, as is any value that is not a smarty key.
            if (((start / 100) != 0) || ((stop / 100) != 0) || (!smarties.ContainsKey(start) || !smarties.ContainsKey(stop)))
            {
                throw new ArgumentException("Start and Stop Values must be Toothnumbers.");
            }

            int startIndex = smarties.Keys.IndexOf(start);
            int stopIndex = smarties.Keys.IndexOf(stop);

            // The smarty halfway between the two positions, rounded down: start at index 4 and
            // stop at index 7 give (4+7)/2 = 5; the order of start and stop does not matter.
            int meanIndex = (startIndex + stopIndex) / 2;

            return smarties[smarties.Keys[meanIndex]];
        }

        private static int GetToothStartIndexFromInterval(int start, int stop, SortedList<int, SiCToothRespresentation> tooths)
        {
            if (((start / 100) != 0) || ((stop / 100) != 0) || (!tooths.ContainsKey(start) || !tooths.ContainsKey(stop)))
            {
                throw new ArgumentException("Start and Stop Values must be Toothnumbers.");
            }

            int startIndex = tooths.Keys.IndexOf(start);
            int stopIndex = tooths.Keys.IndexOf(stop);

            // Returns the smaller position, so callers may pass start and stop in either order.
            return (startIndex <= stopIndex) ? startIndex : stopIndex;
        }

        private static int GetToothStopIndexFromInterval(int start, int stop, SortedList<int, SiCToothRespresentation> tooths)
        {
            if (((start / 100) != 0) || ((stop / 100) != 0) || (!tooths.ContainsKey(start) || !tooths.ContainsKey(stop)))
            {
                throw new ArgumentException("Start and Stop Values must be Toothnumbers.");
            }

            int startIndex = tooths.Keys.IndexOf(start);
            int stopIndex = tooths.Keys.IndexOf(stop);

            // Returns the larger position; together with GetToothStartIndexFromInterval it
            // brackets the interval.
            return (startIndex >= stopIndex) ? startIndex : stopIndex;
        }

        private static void SetRstorationTypeInterval(int start, int stop, SortedList<int, SiCToothRespresentation> tooths, SiEToothRestorationType restorationType)
        {
            if (((start / 100) != 0) || ((stop / 100) != 0) || (!tooths.ContainsKey(start) || !tooths.ContainsKey(stop)))
            {
                throw new ArgumentException("Start and Stop Values must be Toothnumbers.");
            }

            // The +1 and the strict < make both ends exclusive: start at index 3 and stop at index
            // 6 change indexes 4 and 5 only, and adjacent teeth change nothing.
            int startIndex = GetToothStartIndexFromInterval(start, stop, tooths) + 1;
            int stopIndex = GetToothStopIndexFromInterval(start, stop, tooths);
            for (int currentToothIndex = startIndex; currentToothIndex < stopIndex; currentToothIndex++)
            {
                tooths[tooths.Keys[currentToothIndex]].ToothRestorationType = restorationType;
            }
        }

        private static int GetAttachmentSmartyIndex(int start, int stop, SortedList<int, SiCSmartyRespresentation> smarties)
        {
            if (((start / 100) != 0) || ((stop / 100) != 0) || (!smarties.ContainsKey(start) || !smarties.ContainsKey(stop)))
            {
                throw new ArgumentException("Start and Stop Values must be Toothnumbers. One of them seems to be a Smarty Number.");
            }

            int startIndex = smarties.Keys.IndexOf(start);
            int stopIndex = smarties.Keys.IndexOf(stop);

            // Picks the smarty next to start on the side facing stop: start index 5 with stop
            // index 8 gives 6, with stop index 2 gives 4; equal positions step down to start - 1.
            return startIndex >= stopIndex ? startIndex - 1 : startIndex + 1;
        }
        #endregion

        #region properties
        public static SiCToothSelectorController Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// The display mode that the product chose when the controller was built.
        /// </summary>
        public static SiEToothSelectorDisplayMode ToothSelectorDisplayMode
        {
            get
            {
                return _instance._currentDisplayMode == EDisplayMode.inLabMode ? SiEToothSelectorDisplayMode.LabModeSinglePage : SiEToothSelectorDisplayMode.Cerec;
            }
        }

        /// <summary>
        /// The odontogram the tooth numbers are shown in; the odontogram manager sets it.
        /// </summary>
        public static SiEOdontogramType ToothFormType { get; set; }
        #endregion

        #region Descriptions
        /// <summary>
        /// Rebuilds the overlay state from a full set of descriptions; tooth restoration types and
        /// tooth IsEnabled values from an earlier call stay unless the group or a new description
        /// overwrites them.
        /// </summary>
        public void ApplyDescriptions(List<SiCToothSelectorDescriptionBase> descriptions, SiEElementGroups elementEnableGroup)
        {
            // reset all smarties
            foreach (SiCSmartyRespresentation sr in _smarties.Values)
            {
                // Only smarty types are cleared; RestorationElementId, IsEnabled, IsTypeVisible
                // and IsTurned keep their old values until a description sets them.
                if (sr.SmartyType != SiEToothOverlaySmartyType.None)
                {
                    sr.SmartyType = SiEToothOverlaySmartyType.None;
                }
            }

            // disable all except veneer or inlay
            switch (elementEnableGroup)
            {
                // Group disabling runs before the descriptions, so a tooth description later sets
                // IsEnabled for its tooth again and can re-enable a tooth disabled here; None,
                // Edit and other groups leave all teeth as they were.
                case SiEElementGroups.Veneer:
                    DisableAllExceptVeneer(_smarties, _tooths);
                    break;
                case SiEElementGroups.Inlay:
                    DisableAllExceptInlay(_smarties, _tooths);
                    break;
                case SiEElementGroups.NoneTooths:
                    DisableAllTooths(_tooths);
                    break;
                case SiEElementGroups.None:
                    break;
                case SiEElementGroups.Edit:
                    break;
                default:
                    break;
            }

            // The view sorts ascending by the property found under the name "SortPriority", so
            // connectors (9) come before attachments (10) and bars (11); the descriptions list
            // itself keeps its order.
            System.Windows.Data.ListCollectionView myView = new System.Windows.Data.ListCollectionView(descriptions) { SortDescriptions = { new System.ComponentModel.SortDescription("SortPriority", System.ComponentModel.ListSortDirection.Ascending) } };
            foreach (object item in myView)
            {
                if (item is SiCToothSelectorToothDescription)
                {
                    // Tooth Description
                    SiCToothSelectorToothDescription ti = (SiCToothSelectorToothDescription)item;
                    // A tooth number missing from either list is skipped without error, whereas
                    // the interval descriptions below throw for unknown numbers.
                    if (_tooths.ContainsKey(ti.Tooth) && _smarties.ContainsKey(ti.Tooth))
                    {
                        _tooths[ti.Tooth].RestorationElementId = ti.RestorationId;
                        _smarties[ti.Tooth].RestorationElementId = ti.RestorationId;

                        _tooths[ti.Tooth].TooltipData.RestorationID = ti.RestorationId;
                        _tooths[ti.Tooth].TooltipData.ToothNumber = ti.Tooth;
                        _tooths[ti.Tooth].RestorationInformations = ti.RestorationInformations;
                        // Copied only when the description carries a value; otherwise the tooth
                        // keeps its earlier one.
                        if (ti.HasLayerWithRestoration.HasValue)
                        {
                            if (ti.HasLayerWithRestoration.HasValue)
                            {
                                _tooths[ti.Tooth].HasLayerWithRestoration = (bool)ti.HasLayerWithRestoration;
                            }
                        }


                        _tooths[ti.Tooth].IsEnabled = ti.IsEnabled;
                        // The smarty is clickable only for a focused and enabled tooth, while the
                        // tooth itself follows IsEnabled alone.
                        _smarties[ti.Tooth].IsEnabled = ((ti.ToothSelectionState == SiEToothSelectionState.Focus) && ti.IsEnabled) ? true : false;
                        // Null and empty ids both hide the type.
                        _smarties[ti.Tooth].IsTypeVisible = string.IsNullOrEmpty(ti.RestorationId) ? false : true;

                        switch (ti.ToothRestorationType)
                        {
                            // Missing sets both tooth and smarty and leaves the tooth's
                            // SelectionState unchanged; every other type copies type and selection
                            // state but leaves the smarty type as cleared above.
                            case SiEToothRestorationType.Missing:
                                _tooths[ti.Tooth].ToothRestorationType = SiEToothRestorationType.Missing;
                                _smarties[ti.Tooth].SmartyType = SiEToothOverlaySmartyType.Missing;
                                break;
                            default:
                            {
                                _tooths[ti.Tooth].ToothRestorationType = ti.ToothRestorationType;
                                _tooths[ti.Tooth].SelectionState = ti.ToothSelectionState;
                            }
                            break;
                         }
                      }
                }
                else if (item is SiCToothSelectorConnectorDescription)
                {
                    // Connector Description
                    SiCToothSelectorConnectorDescription ti = (SiCToothSelectorConnectorDescription)item;
                    // Throws ArgumentException when Start or Stop is not a smarty key below 100.
                    SiCSmartyRespresentation sr = GetSmartyFromInterval(ti.Start, ti.Stop, _smarties);
                    sr.RestorationElementId = ti.RestorationId;
                    sr.IsEnabled = ((ti.ToothSelectionState == SiEToothSelectionState.Focus) && ti.IsEnabled) ? true : false;

                    // In CERECMode anatomic and intersection connectors get their Unavailable
                    // smarty types; any other mode throws ArgumentOutOfRangeException, leaving
                    // earlier descriptions applied and the rest not applied.
                    switch (ti.ConnectorMode)
                    {
                        case SiEConnectorMode.Indeterminate:
                            sr.SmartyType = SiEToothOverlaySmartyType.ConnectorIndeterminate;
                            break;
                        case SiEConnectorMode.Anatomic:
                            switch (_currentDisplayMode)
                            {
                                case EDisplayMode.inLabMode:
                                    sr.SmartyType = SiEToothOverlaySmartyType.ConnectorAnatomic;
                                    break;
                                case EDisplayMode.CERECMode:
                                    sr.SmartyType = SiEToothOverlaySmartyType.ConnectorUnavailableAnatomic;
                                    break;
                            }
                            break;
                        case SiEConnectorMode.Intersection:
                            switch (_currentDisplayMode)
                            {
                                case EDisplayMode.inLabMode:
                                    sr.SmartyType = SiEToothOverlaySmartyType.ConnectorIntersection;
                                    break;
                                case EDisplayMode.CERECMode:
                                    sr.SmartyType = SiEToothOverlaySmartyType.ConnectorUnavailableIntersection;
                                    break;
                            }
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    // Teeth strictly between the connector ends lose their restoration type; with
                    // adjacent ends nothing changes.
                    SetRstorationTypeInterval(ti.Start, ti.Stop, _tooths, SiEToothRestorationType.None);
                }
                else if (item is SiCToothSelectorBarDescription)
                {
                    // Bar Description
                    SiCToothSelectorBarDescription ti = (SiCToothSelectorBarDescription)item;
                    SiCSmartyRespresentation sr = GetSmartyFromInterval(ti.Start, ti.Stop, _smarties);
                    sr.RestorationElementId = ti.RestorationId;
                    sr.IsEnabled = ((ti.ToothSelectionState == SiEToothSelectionState.Focus) && ti.IsEnabled) ? true : false;
                    sr.SmartyType = SiEToothOverlaySmartyType.Bar;
                    // Bars sort after connectors, so on the same span this dotted line replaces
                    // the None a connector set.
                    SetRstorationTypeInterval(ti.Start, ti.Stop, _tooths, SiEToothRestorationType.DottedLine);
                }
                else if (item is SiCToothSelectorMultiToothDescription)
                {
                    // MultiTooth Description
                    SiCToothSelectorMultiToothDescription mti = (SiCToothSelectorMultiToothDescription)item;
                    // Only teeth strictly between the ends change, and no smarty is touched; the
                    // end teeth keep what their own tooth descriptions set.
                    SetRstorationTypeInterval(mti.Start, mti.Stop, _tooths, mti.ToothRestorationType);
                }
                else if (item is SiCToothSelectorAttachmentDescription)
                {
                    // Attachment Description
                    SiCToothSelectorAttachmentDescription ati = (SiCToothSelectorAttachmentDescription)item;
                    // Throws for numbers that are not smarty keys below 100; the result is a
                    // position in Keys, not a key.
                    int attachmentSmartyIndex = GetAttachmentSmartyIndex(ati.Start, ati.Stop, _smarties);
                    _smarties[_smarties.Keys[attachmentSmartyIndex]].SmartyType = SiEToothOverlaySmartyType.Attachment;
                    _smarties[_smarties.Keys[attachmentSmartyIndex]].RestorationElementId = ati.RestorationId;
                    _smarties[_smarties.Keys[attachmentSmartyIndex]].IsEnabled = ((ati.ToothSelectionState == SiEToothSelectionState.Focus) && ati.IsEnabled) ? true : false;
                    // Turned unless the last two digits of the chosen smarty's key equal Start: a
                    // key of 1213 stays unturned for Start 13 and is turned for Start 12.
                    _smarties[_smarties.Keys[attachmentSmartyIndex]].IsTurned = !(ati.Start == _smarties.Keys[attachmentSmartyIndex] % 100);

                    // The ids "POSITIVE" and "NEGATIVE" hide the type; any other id, null
                    // included, shows it.
                    _smarties[_smarties.Keys[attachmentSmartyIndex]].IsTypeVisible = (ati.RestorationId != "POSITIVE" && ati.RestorationId != "NEGATIVE");
                }
            }
        }

        /// <summary>
        /// Only teeth are disabled; smarties keep their IsEnabled until a description sets it.
        /// </summary>
        private void DisableAllTooths(SortedList<int, SiCToothRespresentation> tooths)
        {
            foreach (KeyValuePair<int, SiCToothRespresentation> tooth in tooths)
            {
                tooth.Value.IsEnabled = false;
            }
        }

        /// <summary>
        /// Teeth that fail IsInlayPossibleTooth are disabled; the others keep their current state
        /// and are not enabled here.
        /// </summary>
        private void DisableAllExceptInlay(SortedList<int, SiCSmartyRespresentation> smarties, SortedList<int, SiCToothRespresentation> tooths)
        {
            foreach (KeyValuePair<int, SiCToothRespresentation> tooth in tooths)
            {
                int toothNumber = tooth.Key;
                if (!IsInlayPossibleTooth(toothNumber))
                {
                    tooth.Value.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Finds the representation by Equals among all teeth and returns its key, or -1 when none
        /// matches; callers treat anything not above zero as unknown.
        /// </summary>
        private int GetToothNumber(SiCToothRespresentation toothRep)
        {
            var toothNumberQuery = from kvp
                                   in Tooths
                                   where kvp.Value.Equals(toothRep)
                                   select kvp;
            if (toothNumberQuery.Count() > 0)
            {
                return toothNumberQuery.FirstOrDefault().Key;
            }
            return -1;
        }

        /// <summary>
        /// False when the representation is not one of the teeth, because GetToothNumber then
        /// returns -1.
        /// </summary>
        public bool IsInlayPossibleTooth(SiCToothRespresentation toothRep)
        {
            bool result = false;

            int toothNumber = GetToothNumber(toothRep);
            if (toothNumber > 0)
            {
                result = IsInlayPossibleTooth(toothNumber);
            }

            return result;
        }

        /// <summary>
        /// Only the last decimal digit counts: 36 gives 6 and passes, 12 gives 2 and fails;
        /// negative numbers give a negative remainder and fail.
        /// </summary>
        public bool IsInlayPossibleTooth(int tooth)
        {
            int mod10tooth = tooth % 10;

            return (mod10tooth >= 4 && mod10tooth <= 8);
        }

        /// <summary>
        /// Same pattern as DisableAllExceptInlay, with IsVeneerPossibleTooth as the test.
        /// </summary>
        private void DisableAllExceptVeneer(SortedList<int, SiCSmartyRespresentation> smarties, SortedList<int, SiCToothRespresentation> tooths)
        {
            foreach (KeyValuePair<int, SiCToothRespresentation> tooth in tooths)
            {
                int toothNumber = tooth.Key;
                if (!IsVeneerPossibleTooth(toothNumber))
                {
                    tooth.Value.IsEnabled = false;
                }
            }
        }

        public bool IsVeneerPossibleTooth(SiCToothRespresentation toothRep)
        {
            bool result = false;

            int toothNumber = GetToothNumber(toothRep);
            if (toothNumber > 0)
            {
                result = IsVeneerPossibleTooth(toothNumber);
            }

            return result;
        }

        /// <summary>
        /// Last digits 1 to 4 pass, so 13 passes and 15 fails; a number ending in 4 passes both
        /// this test and IsInlayPossibleTooth.
        /// </summary>
        public bool IsVeneerPossibleTooth(int tooth)
        {
            int mod10tooth = tooth % 10;

            return (mod10tooth >= 1 && mod10tooth <= 4);
        }

        private void DisableAll(SortedList<int, SiCSmartyRespresentation> smarties, SortedList<int, SiCToothRespresentation> tooths)
        {
            foreach (KeyValuePair<int, SiCToothRespresentation> tooth in tooths)
            {
                tooth.Value.IsEnabled = false;
            }
        }
        #endregion


        #region data accessors
        /// <summary>
        /// The private setter raises PropertyChanged, but ApplyDescriptions changes entries in
        /// place and raises no event at controller level.
        /// </summary>
        public SortedList<int, SiCToothRespresentation> Tooths
        {
            get { return _tooths; }
            private set
            {
                _tooths = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Tooths"));
            }
        }

        public SortedList<int, SiCSmartyRespresentation> Smarties
        {
            get { return _smarties; }
            private set
            {
                _smarties = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Smarties"));
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public SiEToothRestorationType ActiveRestorationType
        {
            get { return _activeRestorationType; }
            set
            {
                _activeRestorationType = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ActiveRestorationType"));
            }
        }

        public SiEToothOverlaySmartyType ActiveSmartyType
        {
            get { return _activeSmartyType; }
            set
            {
                _activeSmartyType = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ActiveSmartyType"));
            }
        }
        #endregion


        #region overrides
        /// <summary>
        /// For debugging purposes, prints the current state of the Toothselector (string).
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(this.GetType().Name);
            sb.AppendLine("vvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvvv");

            sb.AppendLine("Tooth States:");
            foreach (KeyValuePair<int, SiCToothRespresentation> tooth in Tooths)
            {
                // Teeth print in SiCToothComparer order and smarties in SiCSmartiesComparer order,
                // one line each.
                sb.AppendFormat("{0}: {1}, {2}", tooth.Key, tooth.Value.ToothRestorationType, tooth.Value.SelectionState);
                sb.AppendLine();
            }
            sb.AppendLine();
            sb.AppendLine("Smarties States:");
            foreach (KeyValuePair<int, SiCSmartyRespresentation> smarty in Smarties)
            {
                sb.AppendFormat("{0}: {1}", smarty.Key, smarty.Value.SmartyType);
                sb.AppendLine();
            }
            sb.AppendLine("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^");
            return sb.ToString();
        }
        #endregion

        #region INotifyPropertyChanged-Implementation
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying to a local means a handler removed between the null check and the call
            // cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        #region ELEMENT CLICKED

        /// <summary>
        /// Raised on each click of an element with what the clicked tooth allows in the biogeneric
        /// reference tooth list; that list asks on it what the tooth is to become.
        /// </summary>
        public event Action<SiCToothSelectorController, SiCToothSelectorClickEventArgs> ToothClicked;

        public event Action<SiCToothSelectorController, SiCToothSelectorClickEventArgs> JawClicked;

        /// <summary>
        /// Maps the clicked tooth or smarty back to its key, informs ToothClicked subscribers, then
        /// sends one selection message: with the restoration element id when a selection list item
        /// has the same id, otherwise without it.
        /// </summary>
        public void ElementClicked(SiCToothSelectorElementRepresentationBase toothSelectorElementRepresentationBase, bool isLeftButton)
        {
            // Stays 0 when the element is neither a smarty nor a tooth representation.
            Int32 key = 0;

            if (toothSelectorElementRepresentationBase is SiCSmartyRespresentation)
            {
                SiCSmartyRespresentation smartyRep = (SiCSmartyRespresentation)toothSelectorElementRepresentationBase;
                // IndexOfValue finds the position by Equals, and Keys at that position gives the
                // key.
                key = Smarties.Keys[Smarties.IndexOfValue(smartyRep)];
            }
            else if (toothSelectorElementRepresentationBase is SiCToothRespresentation)
            {
                SiCToothRespresentation toothRep = (SiCToothRespresentation)toothSelectorElementRepresentationBase;
                key = Tooths.Keys[Tooths.IndexOfValue(toothRep)];
            }

            // With no biogeneric item for this key, both flags passed to ToothClicked are false.
            SiCToothInfoViewModel tooth = SiCToothSelectorBioGenRefToothModel.Instance.Items.OfType<SiCToothInfoViewModel>().FirstOrDefault(t => t.ToothNo == key);
            // Subscribers run synchronously, before any message is sent.
            ToothClicked?.Invoke(this, new SiCToothSelectorClickEventArgs(key, toothSelectorElementRepresentationBase.RestorationElementId, isLeftButton,
                tooth != null && tooth.CanContralateralCopy, tooth != null && tooth.CanBiogenRef));

            // The first item whose "RestorationElementID" entry equals the element's id wins; the
            // method returns after sending, so the fallback message below is not sent as well.
            foreach (SiISelectionListItem item in SiCToothSelectorModel.Instance.Items)
            {
                IDictionary<string, object> dic = (item as SiCSelectionListItemAutoModel).Data;

                if (toothSelectorElementRepresentationBase.RestorationElementId == (string)dic["RestorationElementID"])
                {
                    // Start is key / 100 when that is positive, else key % 100; stop is key % 100.
                    // A key of 1213 gives start 12 and stop 13, and a key of 36 gives 36 for both.
                    SiSMessageWFASelectionListData msgSelectionListData = new SiSMessageWFASelectionListData()
                    {
                        selectionListKey = new SiCSelectionListKey(SiESelectionTarget.TOOTHSELECTOR),
                        selectionClickType = SiESelectionClickType.SINGLE_CLICK,
                        m_ToothSelectorItemResponseInfo = new SiSToothSelectorItemResponseInfo
                        {
                            m_nStartTooth = (key / 100) > 0 ? (key / 100) : key % 100 /*80201080 -> 80 otherwise Tooth*/,
                            m_nStopTooth = key % 100,
                            m_sRestorationElementID = (string)dic["RestorationElementID"],
                            m_eResponseType = isLeftButton ? SiEResponseType.LEFT_MOUSE : SiEResponseType.RIGHT_MOUSE
                        }
                    };

                    SiCSelectionListManager.Instance.Send(msgSelectionListData);
                    return;
                }
            }

            {
                // Reached when no item's id matches; the message carries the same tooth range but
                // no restoration element id.
                SiSMessageWFASelectionListData msgSelectionListData = new SiSMessageWFASelectionListData()
                {
                    selectionListKey = new SiCSelectionListKey(SiESelectionTarget.TOOTHSELECTOR),
                    selectionClickType = SiESelectionClickType.SINGLE_CLICK,
                    m_ToothSelectorItemResponseInfo = new SiSToothSelectorItemResponseInfo
                    {
                        m_nStartTooth = (key / 100) > 0 ? (key / 100) : key % 100 /*80201080 -> 80 otherwise Tooth*/,
                        m_nStopTooth = key % 100,
                        m_eResponseType = isLeftButton ? SiEResponseType.LEFT_MOUSE : SiEResponseType.RIGHT_MOUSE
                    }
                };

                SiCSelectionListManager.Instance.Send(msgSelectionListData);
            }
        }
        #endregion


    }
}
