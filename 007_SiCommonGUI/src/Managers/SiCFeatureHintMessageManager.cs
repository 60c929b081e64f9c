/*
 * Keeps the application's feature hints in step with the core. Incoming GUI feature-hint messages
 * are registered with the base command queue, and each message is applied in OnProcessCommand: it
 * stores whether the hint may be shown, closes it or opens it, and sets its type, steps, position,
 * button and guide list. Clicks from users travel the other way: closing a hint, pressing its
 * button or toggling the feature-hint button each post a feature-hint message back to the core.
 * Per-hint and global on/off states live in the user-scope Usability configuration section, under
 * "FeatureHint_" plus the hint ID and under AllowFeatureHints. Register must run once, through
 * InitInstance, before any of this happens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SiConfiguration;
using FenraNo;
using FenraNo.Base;
using FenraNo.CustomControls;
using FenraNo.Manager;
using VelleVan;
using VelleVan.Consts;
using System.Collections.ObjectModel;
using System.Windows.Data;
using FenraNo.Commands;
using FenraNo.StepMenu;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Model;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.Controller;
using SiCommonGUI.Controls.SelectionList;
using VelleVan.Interface;
using System.Windows.Controls;

namespace SiCommonGUI.Managers
{
    public class SiCFeatureHintMessageManager : SiCCommandQueue<SiSFeatureHintInfo>
    {
        // Internes klassenstatisches Attribut, das diese Klasse als Singleton ausweist
        private static SiCFeatureHintMessageManager s_instance = null;

        // Öffentliches klassenstatisches Attribut um auf die Singleton-Instanzierung zuzugreifen
        public static SiCFeatureHintMessageManager Instance
        {
            get
            {
                s_instance = s_instance ?? new SiCFeatureHintMessageManager();
                return s_instance;
            }
        }

        // Privater Constructor: Im Singleton-Pattern kann von sonst wo nichts instanziert werden.
        // Die einzige Möglichkeit eine neue Instanz zu erhalten ist über den klassenstatischen Getter.
        private SiCFeatureHintMessageManager() { }

        /// <summary>
        /// Each call subscribes the open and close handlers again, so two calls would make every
        /// open or close event run its handler twice.
        /// </summary>
        public static void InitInstance()
        {
            Instance.Register();
        }

        private void Register()
        {
            // Incoming GUI feature-hint messages are handed to the inherited Enqueue, and the
            // queued data later arrives in OnProcessCommand.
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIFeatureHint)).Register(new SiCAPIMessageHandler<SiSFeatureHintInfo>.MsgDelegate(Enqueue));
            SiCFeatureHintManager.Instance.OpenFeatureHint += OnOpenFeatureHint;
            SiCFeatureHintManager.Instance.CloseFeatureHint += OnCloseFeatureHint;
            // The button's first state comes from the stored AllowFeatureHints value, which
            // defaults to true when nothing is stored.
            SiCFeatureHintManager.Instance.IsFeatureHintsButtonChecked = AreFeatureHintsEnabled();
            SiCRelayCommand toggleFeatureHintsCommand = new SiCRelayCommand(ToggleFeatureHints);
            SiCFeatureHintManager.Instance.ToggleFeatureHintsCommand = toggleFeatureHintsCommand;
        }

        private void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIFeatureHint)).Unregister((SiCAPIMessageHandler<SiSFeatureHintInfo>.MsgDelegate)Enqueue);
        }

        // Muss abgeleitet werden. Hier wird abgearbeitet, was im realen Thread auszuführen ist
        // z.B.: Eingehende Arguments interpretieren, Method mit Params aufrufen, etc.
        protected override void OnProcessCommand(SiCHandledEventArgs<SiSFeatureHintInfo> args)
        {
            // The base class runs before this handler reads args.Data; a null payload is ignored.
            base.OnProcessCommand(args);

            SiSFeatureHintInfo messageData = args.Data;
            if (messageData != null)
            {
                // First step - check if any FeatureHints should be displayed
                if (messageData.m_tsAreFeatureHintsAvailable != null)
                {
                    // Hints count as available only when the core says so and the user's global
                    // switch is on. A null flag leaves the previous availability unchanged.
                    if (messageData.m_tsAreFeatureHintsAvailable.Value
                        && AreFeatureHintsEnabled())
                    {
                        SiCFeatureHintManager.Instance.AreFeatureHintsAvailable = true;
                    }
                    else
                    {
                        SiCFeatureHintManager.Instance.AreFeatureHintsAvailable = false;
                    }
                }

                // Second step, if the feature hint is activated
                if (messageData.m_tsIsFeatureHintActivated != null)
                {
                    // Decoupled hints are never written to configuration. For the rest, the key
                    // gets the product appended: m_sID "Abc" with product value P is stored as
                    // "FeatureHint_Abc_P", which is the form CanShowHint reads back through
                    // hint.ID.
                    if (SiCFeatureHintManager.Instance.IsDecoupled(messageData.m_sID) == false)                        
                    {
                        ToggleFeatureHint(messageData.m_sID + $"_{SiCApplicationInformationManager.Instance.ProductInfo.eProduct}", messageData.m_tsIsFeatureHintActivated.Value);
                    }
                }

                // Third step, disable hint if specified
                if (messageData.m_bDisable)
                {
                    // A disable request only closes the product-suffixed hint and returns, so none
                    // of the properties below are applied.
                    SiCFeatureHintManager.Instance.CloseHint(messageData.m_sID + $"_{SiCApplicationInformationManager.Instance.ProductInfo.eProduct}");
                    return;
                }

                // Forth step, open fh
                SiCFeatureHint hint = SiCFeatureHintManager.Instance.OpenHint(messageData.m_sID);
                // OpenHint receives the raw message ID without the product suffix; a null result
                // means there is nothing to configure.
                if (hint != null)
                {
                    // The type before any change is kept so that the collapse check at the end can
                    // tell whether the representation changed.
                    SiEFeatureHintType oldType = hint.Type;

                    // An ignore-template variant ID clears the variant instead of storing the
                    // template text.
                    hint.VariantID = SiSStringTemplates.IsIgnore(messageData.m_sVariantID) ? string.Empty : messageData.m_sVariantID;
                                        
                    // Change the representation of the message, if set
                    if (messageData.m_eInformationType != SiEFeatureHintInformationType.Unknown)
                    {
                        // Unknown keeps the hint's current type; any other value replaces it.
                        hint.Type = ConvertType(messageData.m_eInformationType);
                    }

                    if (messageData.m_tsIsClosable != null)
                    {
                        hint.IsClosable = (bool)messageData.m_tsIsClosable;
                    }

                    // Step counters are copied on every message, including zero when the message
                    // is not part of a guidance.
                    hint.CurrentFeatureHintStep = messageData.m_iCurrentStep;

                    // Offsets from the core are applied only when the popup's position is
                    // controlled by the core; otherwise the message's offsets are ignored.
                    if (hint.Popup.IsPositionControlledByCore == true)
                    {
                        hint.Popup.RelativeHorizontalOffset = messageData.m_dXOffset;
                        hint.Popup.RelativeVerticalOffset = messageData.m_dYOffset;
                    }

                    hint.TotalFeatureHintSteps = messageData.m_iTotalSteps;
                    if (messageData.m_tsHasArrow != null)
                    {
                        hint.Popup.HasArrow = (bool)messageData.m_tsHasArrow;
                    }

                    // FHs without explicit SetButtonType (SiEFeatureHintButtonType.Unknown) switch to Next if they are part of a guidance
                    if (messageData.m_iTotalSteps > 0
                        && messageData.m_eButtonType == SiEFeatureHintButtonType.Unknown)
                    {
                        // This rewrites the incoming message itself. For example, m_iTotalSteps 3
                        // with button type Unknown becomes Next, so the hint gets a Next button
                        // wired to ShowNextHintMessage.
                        messageData.m_eButtonType = SiEFeatureHintButtonType.Next;
                    }
                    // Add button to the hint
                    if (messageData.m_eButtonType != SiEFeatureHintButtonType.Unknown)
                    {
                        hint.HasButton = true;
                        SetButtonCommand(hint, messageData.m_eButtonType);
                    }

                    // If the hint is in an insufficient guide, adjust the displayed step counter
                    if (messageData.m_InsufficientGuideIDs != null && messageData.m_InsufficientGuideIDs.Count > 0)
                    {
                        // Non-empty lists are filtered and ordered by the restoration selector's
                        // visible groups. With no list given, an existing list is cleared only if
                        // it holds entries.
                        hint.InsufficientGuideIDs = SortAndFilterGuideIDs(messageData.m_InsufficientGuideIDs);
                    }
                    else if (hint.InsufficientGuideIDs.Count > 0)
                    {
                        hint.InsufficientGuideIDs = new List<string>();
                    }

                    
                    // A collapsed hint is expanded when the converted type differs from the old
                    // one. Unknown converts to Informational, so a collapsed Warning hint given no
                    // information type is expanded too.
                    if (hint.IsCollapsed == true && ConvertType(messageData.m_eInformationType) != oldType)
                    {
                        hint.IsCollapsed = false;
                    }
                }
            }
        }

        /// <summary>
        /// Raised by a hint as sender; any other sender is ignored.
        /// </summary>
        public void OnOpenFeatureHint(object sender, EventArgs e)
        {
            SiCFeatureHint hint = sender as SiCFeatureHint;
            if (hint != null)
            {
                // Decoupled hints are only lazily added and therefore always must be enabled
                if (CanShowHint(hint) == false && hint.IsDecoupled == false)
                {
                    SiCFeatureHintManager.Instance.IsFeatureHintsButtonChecked = false;
                    return;
                }
                // Coupled hints need both the configured CanShowFeatureHints flag and the user's
                // global switch. Decoupled hints open regardless of either.
                if ((SiCConfigurationManager.Instance.Configuration.FeatureHintsConfiguration.CanShowFeatureHints == true && AreFeatureHintsEnabled())
                    || hint.IsDecoupled == true)
                {
                    // Both the wrapper and its inner WPF Popup are opened. The cast assumes
                    // Popup.Popup is a WPF Popup whenever it is set.
                    hint.Popup.IsActive = true;
                    hint.Popup.IsOpen = true;
                    if (hint.Popup.Popup != null)
                    {
                        // The inner popup must be opened as well
                        ((System.Windows.Controls.Primitives.Popup)hint.Popup.Popup).IsOpen = true;
                    }
                    // Only coupled hints drive the checked state of the global button.
                    if (hint.IsDecoupled == false)
                    {
                        SiCFeatureHintManager.Instance.IsFeatureHintsButtonChecked = true;
                    }                    
                }
            }
        }

        public void OnCloseFeatureHint(object sender, EventArgs e)
        {
            SiCFeatureHint hint = sender as SiCFeatureHint;
            if (hint != null)
            {
                // Non-closable hints ignore the close event entirely, so nothing is posted or
                // stored.
                if (hint.IsClosable == true)
                {
                    // Tell the core that this FeatureHint is disabled
                    SiSFeatureHintInfo data = new SiSFeatureHintInfo();

                    data.m_bDisable = true;
                    // The core receives the ID with the product suffix removed, paired with
                    // DoNotShowAgain, while the local key below keeps the full hint.ID.
                    data.m_sID = RemoveProductFromID(hint.ID);
                    data.m_eButtonType = SiEFeatureHintButtonType.DoNotShowAgain;

                    SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAFeatureHint(data));

                    if (hint.IsClosable == true && hint.IsDecoupled == false)
                    {
                        // Storing false makes CanShowHint block this hint on later opens, until
                        // the Usability section is reset.
                        ToggleFeatureHint(hint.ID, false);
                    }

                    SiCFeatureHintManager.Instance.UpdateFeatureHintContextBarbutton();
                }
            }
        }

        private void SetButtonCommand(SiCFeatureHint hint, SiEFeatureHintButtonType buttonType)
        {
            // Only Next and Ok assign a command. Data sets only the button text, and all other
            // types leave the hint's button as it was.
            if (buttonType == SiEFeatureHintButtonType.Next)
            {
                hint.FeatureHintButtonCommand = new SiCRelayCommand(ShowNextHintMessage);
            }
            else if (buttonType == SiEFeatureHintButtonType.Ok)
            {
                hint.FeatureHintButtonCommand = new SiCRelayCommand(SendButtonClickToCore);
                if (hint.Popup != null && hint.Popup.PlacementTarget != null && hint.Popup.PlacementTarget.DataContext is SiCStepMenuItemProxy<SiEMenuItemFunction>)
                {
                    SiCStepMenuItemProxy<SiEMenuItemFunction> proxy = hint.Popup.PlacementTarget.DataContext as SiCStepMenuItemProxy<SiEMenuItemFunction>;
                    SiEMenuItemFunction menuItemFunction = proxy.MenuItemFunction;
                    // The enum name forms the text key; for example, Notes gives
                    // "IDS_Hint_StepMenu_ButtonText_Notes_Facelift".
                    hint.FeatureHintButtonText = SiCLanguageManager.TranslateString("IDS_Hint_StepMenu_ButtonText_" + menuItemFunction + "_Facelift");
                }
            }
            else if (buttonType == SiEFeatureHintButtonType.Data)
            {
                if (hint.Popup != null && hint.Popup.PlacementTarget != null && hint.Popup.PlacementTarget is SiCToggleButton)
                {
                    SiCToggleButton toggleButton = hint.Popup.PlacementTarget as SiCToggleButton;

                    var buttonId = SiCToggleButtonContainer.GetButtonId(toggleButton);
                    // The text key is built from the container's ID for the toggle button the hint
                    // is placed on.
                    hint.FeatureHintButtonText = SiCLanguageManager.TranslateString($"IDS_Hint_PhaseButton_ButtonText_{buttonId}");
                }
            }
        }

        public void ResetFeatureHints(bool allowFeatureHints)
        {
            // The whole user Usability section is cleaned first, and AllowFeatureHints is written
            // only afterwards with the requested value.
            SiCConfigurationManager.Instance.CleanConfigurationSection(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability);
            SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, EnableFeatureHintsKeyName, allowFeatureHints);
        }

        public bool AreAllFeatureHintsVisible()
        {
            string[] enableName = { EnableFeatureHintsKeyName };
            // Negated result: true when HasRegistryKeyAnySetValues reports no set values in the
            // user Usability section, given AllowFeatureHints as its name list.
            return !SiCConfigurationManager.Instance.HasRegistryKeyAnySetValues(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, 0, enableName);
        }

        private bool AreFeatureHintsEnabled()
        {
            // The global switch defaults to true when no value is stored.
            return SiCConfigurationManager.Instance.GetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, EnableFeatureHintsKeyName, true, true);
        }

        private bool CanShowHint(SiCFeatureHint hint)
        {
            // hint.ID already carries the product suffix, matching the key written in
            // OnProcessCommand.
            return SiCConfigurationManager.Instance.GetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, "FeatureHint_" + hint.ID, true, false);
        }

        private void ToggleFeatureHint(string hintID, bool canBeShown)
        {
            // Callers pass either m_sID with the product appended or hint.ID, so both write the
            // same key form.
            SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, "FeatureHint_" + hintID, canBeShown);
        }

        /// <summary>
        /// The command parameter is expected to be the hint; anything else is ignored.
        /// </summary>
        public void ShowNextHintMessage(object obj)
        {
            SiCFeatureHint hint = obj as SiCFeatureHint;
            if (hint == null)
            {
                return;
            }

            SiSFeatureHintInfo featureHintInfo = new SiSFeatureHintInfo();
            featureHintInfo.m_sID = RemoveProductFromID(hint.ID);
            featureHintInfo.m_iCurrentStep = hint.CurrentFeatureHintStep;
            featureHintInfo.m_eButtonType = SiEFeatureHintButtonType.Next;

            // The core is told which step was current, and it decides what comes next.
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAFeatureHint(featureHintInfo));

            // On the last step, for example step 3 of 3, the global button is unchecked because
            // the guidance ends.
            if (hint.CurrentFeatureHintStep == hint.TotalFeatureHintSteps)
            {
                SiCFeatureHintManager.Instance.IsFeatureHintsButtonChecked = false;
            }

            return;
        }

        public void SendButtonClickToCore(object obj)
        {
            SiCFeatureHint hint = obj as SiCFeatureHint;
            // Without a placement target and its DataContext there is nothing to identify the
            // clicked item, so no message is sent.
            if (hint == null || hint.Popup == null || hint.Popup.PlacementTarget == null || hint.Popup.PlacementTarget.DataContext == null)
            {
                return;
            }

            SiSFeatureHintInfo featureHintInfo = new SiSFeatureHintInfo();
            featureHintInfo.m_sID = RemoveProductFromID(hint.ID);

            if (hint.Popup.PlacementTarget.DataContext is SiCStepMenuItemProxy<SiEMenuItemFunction>)
            {
                SiCStepMenuItemProxy<SiEMenuItemFunction> proxy = hint.Popup.PlacementTarget.DataContext as SiCStepMenuItemProxy<SiEMenuItemFunction>;
                featureHintInfo.m_eButtonType = SiEFeatureHintButtonType.Ok;
                SiEMenuItemFunction menuItemFunction = proxy.MenuItemFunction;
                // Only Notes is mapped to a specific step-menu item; every other function is sent
                // as Unknown.
                if (menuItemFunction == SiEMenuItemFunction.Notes)
                {
                    featureHintInfo.m_eStepMenuItem = SiEFeatureHintStepMenuItem.Notes;
                }
                else
                {
                    featureHintInfo.m_eStepMenuItem = SiEFeatureHintStepMenuItem.Unknown;
                }
            }

            // Only the step-menu branch sets Ok, so the post is skipped while the button type is
            // still Unknown.
            if (featureHintInfo.m_eButtonType != SiEFeatureHintButtonType.Unknown)
            {
                SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAFeatureHint(featureHintInfo));
            }

            return;
        }

        public void ToggleFeatureHints(object obj)
        {
            SiCToggleButton featureHintButton = obj as SiCToggleButton;
            if (featureHintButton == null)
            {
                return;
            }

            SiSFeatureHintInfo featureHintInfo = new SiSFeatureHintInfo();
            // IsChecked must hold a value here, because Value on an empty nullable throws. An
            // unchecked button sends m_bDisable true.
            featureHintInfo.m_bDisable = featureHintButton.IsChecked.Value == false;
            featureHintInfo.m_eButtonType = SiEFeatureHintButtonType.FeatureHintButton;

            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAFeatureHint(featureHintInfo));
        }

        private string RemoveProductFromID(string id)
        {
            // Cuts everything from the first "_ePROD_" onward; for example, "Abc_ePROD_X" becomes
            // "Abc", and IDs without that marker are returned unchanged.
            if (id.Contains("_ePROD_"))
            {
                id = id.Substring(0, id.IndexOf("_ePROD_"));
            }

            return id;
        }

        private static SiEFeatureHintType ConvertType(SiEFeatureHintInformationType type)
        {
            // Unknown and any unmapped value fall through to Informational.
            switch (type)
            {
                case SiEFeatureHintInformationType.Informational:
                    return SiEFeatureHintType.Informational;

                case SiEFeatureHintInformationType.Warning:
                    return SiEFeatureHintType.Warning;

                case SiEFeatureHintInformationType.Error:
                    return SiEFeatureHintType.Error;

                case SiEFeatureHintInformationType.Confirmation:
                    return SiEFeatureHintType.Confirmation;
            }

            return SiEFeatureHintType.Informational;
        }

        /// <summary>
        /// The result follows the order of the restoration selector's visible groups and drops IDs
        /// that name no group. For example, groups [A, B, C] with guideIDs [C, X, A] give [A, C].
        /// </summary>
        private List<string> SortAndFilterGuideIDs(List<string> guideIDs)
        {
            List<string> sortedCollectionPageGuideIDs = new List<string>();
            ReadOnlyObservableCollection<object> navigationElementGroups = SiCRestorationSelectorController.Instance.RestorationElementsModel.VisibleItems.Groups;

            for (int i = 0; i < navigationElementGroups.Count; i++)
            {
                CollectionViewGroup group = navigationElementGroups[i] as CollectionViewGroup;
                string groupName = group?.Name as string;

                // Groups whose name is not a string yield null and are compared as null.
                if (group != null && guideIDs.Exists(ID => ID == groupName))
                {
                    sortedCollectionPageGuideIDs.Add(groupName);
                }
            }

            return sortedCollectionPageGuideIDs;
        }

        /// <summary>
        /// Key of the global on/off switch in the user Usability section. ResetFeatureHints writes
        /// it, and AreAllFeatureHintsVisible passes it as the name list.
        /// </summary>
        public static readonly string EnableFeatureHintsKeyName = "AllowFeatureHints";
    }
}
