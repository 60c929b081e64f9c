/*
 * Connects core feature hint messages, the shared SiCFeatureHintManager and the user's stored hint
 * settings. Queued SiCAPIMessageGUIFeatureHint messages open or close hints by ID, and events from
 * SiCFeatureHintManager decide whether an opened hint is really shown and remember hints the user
 * dismissed. Button commands on hints and the global toggle report clicks back to the core as WFA
 * feature hint messages. All user choices live in the Usability section of the user configuration:
 * one AllowFeatureHints flag and one FeatureHint_<ID> flag per dismissed hint. InitInstance must
 * run before any of this works, because Instance alone only creates the object and does not
 * register anything.
 */
using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Controls;
using FenraNo;
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.CustomControls;
using FenraNo.Manager;
using FenraNo.Resources;
using FenraNo.StepMenu;
using System;
using System.ComponentModel;

namespace SiCommonGUI.Managers
{
    /// <summary>
    /// Handles feature hint messages, coming from the core, and the user's feature hint settings.
    /// </summary>
    public class SiCFeatureHintMessageManager : SiCCommandQueue<SiSFeatureHintInfo>
    {
        private static SiCFeatureHintMessageManager _instance;
        /// <summary>
        /// Name of the global on/off flag in the Usability section; it is the one key spared when
        /// checking whether all hints are visible.
        /// </summary>
        public static readonly string EnableFeatureHintsKeyName = "AllowFeatureHints";

        /// <summary>
        /// Public access function.
        /// </summary>
        public static SiCFeatureHintMessageManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SiCFeatureHintMessageManager();
                }

                return _instance;
            }
        }

        private SiCFeatureHintMessageManager()
        { }

        /// <summary>
        /// Creating instance
        /// </summary>
        public static void InitInstance()
        {
            // Registration happens here and not in the Instance getter, so merely touching
            // Instance does not subscribe to anything.
            SiCFeatureHintMessageManager.Instance.Register();
        }

        #region message handler

        /// <summary>
        /// Register this object to our API messages.
        /// </summary>
        private void Register()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIFeatureHint)).Register(Enqueue);
            //SiCFeatureHintManager is singleton
            SiCFeatureHintManager.Instance.OpenFeatureHint += OnOpenFeatureHint;
            SiCFeatureHintManager.Instance.CloseFeatureHint += OnCloseFeatureHint;
            SiCFeatureHintManager.Instance.FeatureHintPropertyChanged += OnFeatureHintPropertyChanged;
            // The toggle button starts from the stored flag, which defaults to true when it has
            // never been written.
            SiCFeatureHintManager.Instance.IsFeatureHintsButtonChecked = this.AreFeatureHintsEnabled();
            SiCRelayCommand command = new SiCRelayCommand(this.ToggleFeatureHints);
            SiCFeatureHintManager.Instance.ToggleFeatureHintsCommand = command;
        }

        /// <summary>
        /// Unregister this object from all API messages.
        /// </summary>
        private void Unregister()
        {
            SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIMessageGUIFeatureHint)).Unregister(Enqueue);
        }

        protected override void OnProcessCommand(SiCHandledEventArgs<SiSFeatureHintInfo> args)
        {
            // The base implementation runs first, before the hint is opened or closed.
            base.OnProcessCommand(args);
            SiSFeatureHintInfo data = args.Data;

            if (data != null)
            {
                if (data.m_bDisable)
                {
                    SiCFeatureHintManager.Instance.CloseHint(data.m_sID);
                }
                else
                {
                    // OpenHint can return null, in which case step and offset values from the
                    // message are dropped.
                    SiCFeatureHint hint = SiCFeatureHintManager.Instance.OpenHint(data.m_sID);
                    if (hint != null)
                    {
                        hint.CurrentFeatureHintStep = data.m_iCurrentStep;
                        hint.Popup.RelativeHorizontalOffset = data.m_dXOffset;
                        hint.Popup.RelativeVerticalOffset = data.m_dYOffset;
                        hint.TotalFeatureHintSteps = data.m_iTotalSteps;
                    }
                }
            }
        }

        public void OnOpenFeatureHint(object sender, EventArgs e)
        {
            SiCFeatureHint fih = sender as SiCFeatureHint;

            var mode = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;

            // A hint is shown only if the configuration allows hints at all and the user flag is
            // on; otherwise its state is left untouched.
            if (fih != null && SiCConfigurationManager.Instance.Configuration.FeatureHintsConfiguration.CanShowFeatureHints && AreFeatureHintsEnabled())
            {
                if (fih.Popup.IsControlledByCore)
                {
                    // Hints driven by the core ignore per-hint dismissals and are always opened,
                    // including the inner popup when it exists.
                    fih.Popup.IsActive = true;
                    fih.Popup.IsOpen = true;
                    if (fih.Popup.Popup != null)
                    {
                        fih.Popup.Popup.IsOpen = true;

                    }
                }
                else
                {
                    // A hint not driven by the core stays active unless the user closed it before;
                    // for ID X, closing writes FeatureHint_X = false and the next open reads false
                    // here.
                    bool configValue = SiCConfigurationManager.Instance.GetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, string.Format("FeatureHint_{0}", fih.ID), true, false);
                    fih.Popup.IsActive = configValue;
                }
            }
        }

        public void OnCloseFeatureHint(object sender, EventArgs e)
        {
            SiCFeatureHint fih = sender as SiCFeatureHint;

            if (fih?.Popup != null)
            {
                // Only hints not driven by the core record a dismissal; core hints are closed by
                // the core again via m_bDisable.
                if (!fih.Popup.IsControlledByCore)
                {
                    SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, string.Format("FeatureHint_{0}", fih.ID), false);
                }
            }
        }

        private void OnFeatureHintPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SiCFeatureHint hint = sender as SiCFeatureHint;

            if (hint != null)
            {
                // The button command is chosen when HasButton or IsControlledByCore changes: core
                // hints step through the tour, others report the click to the core.
                if (e.PropertyName == "HasButton")
                {
                    if (hint.Popup.IsControlledByCore)
                    {
                        hint.FeatureHintButtonCommand = new SiCRelayCommand(this.ShowNextHintMessage);
                    }
                    else
                    {
                        hint.FeatureHintButtonCommand = new SiCRelayCommand(this.SendButtonClickToCore);

                        if (hint.Popup?.PlacementTarget != null && hint.Popup.PlacementTarget.DataContext is SiCStepMenuItemProxy<SiEMenuItemFunction>)
                        {
                            SiCStepMenuItemProxy<SiEMenuItemFunction> button = hint.Popup.PlacementTarget.DataContext as SiCStepMenuItemProxy<SiEMenuItemFunction>;

                            SiEMenuItemFunction function = button.MenuItemFunction;
                            // The button text resource is built from the menu function name, so
                            // each step menu item needs its own translated string.
                            hint.FeatureHintButtonText = SiCLanguageManager.TranslateString($"IDS_Hint_StepMenu_ButtonText_{function}_Facelift");
                        }
                    }
                }
                else if (e.PropertyName == "IsControlledByCore")
                {
                    hint.FeatureHintButtonCommand = new SiCRelayCommand(this.ShowNextHintMessage);
                }
            }
        }

        #endregion message handler

        public void ResetFeatureHints(bool allowFeatureHints)
        {
            // Clearing the whole Usability section forgets every FeatureHint_<ID> dismissal, so
            // all hints may show again, before the global flag is written back.
            SiCConfigurationManager.Instance.CleanConfigurationSection(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability);
            SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, EnableFeatureHintsKeyName, allowFeatureHints);
        }

        public bool AreAllFeatureHintsVisible()
        {
            string[] stringExceptions = new string[1] { EnableFeatureHintsKeyName };
            // Hints count as all visible when the Usability section holds no set value other than
            // the global flag, that is, when no hint has been dismissed since the last reset.
            bool hasSetValues = SiCConfigurationManager.Instance.HasRegistryKeyAnySetValues(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, 0, stringExceptions);
            return !hasSetValues;
        }

        private bool AreFeatureHintsEnabled()
        {
            bool areFeatureHintsEnabled = SiCConfigurationManager.Instance.GetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.Usability, EnableFeatureHintsKeyName, true, true);
            return areFeatureHintsEnabled;
        }

        public void ShowNextHintMessage(object obj)
        {
            SiCFeatureHint hint = obj as SiCFeatureHint;
            if (hint == null)
            {
                return;
            }

            // The core gets the hint ID and the step being left, marked as a feature hint button
            // press.
            SiSFeatureHintInfo featureHint = new SiSFeatureHintInfo();
            featureHint.m_sID = hint.ID;
            featureHint.m_iCurrentStep = hint.CurrentFeatureHintStep;
            featureHint.m_eButtonType = SiEFeatureHintButtonType.eFHBT_FH;
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAFeatureHint(featureHint));

            // Finishing the last step turns hints off: with 3 total steps, a click on step 3 posts
            // step 3, clears the settings with the flag false and unchecks the toggle.
            if (hint.CurrentFeatureHintStep == hint.TotalFeatureHintSteps)
            {
                this.ResetFeatureHints(false);
                SiCFeatureHintManager.Instance.IsFeatureHintsButtonChecked = false;
            }
        }

        public void SendButtonClickToCore(object obj)
        {
            SiCFeatureHint hint = obj as SiCFeatureHint;

            if (hint == null || hint.Popup == null || hint.Popup.PlacementTarget == null || hint.Popup.PlacementTarget.DataContext == null)
            {
                return;
            }

            SiSFeatureHintInfo featureHint = new SiSFeatureHintInfo();
            featureHint.m_sID = hint.ID;

            // Only step menu targets set a button type and menu item; for any other data context
            // the type stays as created and the message is posted only if it differs from
            // eFHBT_None.
            if (hint.Popup.PlacementTarget.DataContext is SiCStepMenuItemProxy<SiEMenuItemFunction>)
            {
                SiCStepMenuItemProxy<SiEMenuItemFunction> button = hint.Popup.PlacementTarget.DataContext as SiCStepMenuItemProxy<SiEMenuItemFunction>;
                featureHint.m_eButtonType = SiEFeatureHintButtonType.eFHBT_StepMenu;

                SiEMenuItemFunction menuId = button.MenuItemFunction;

                // Of all menu functions only eMIF_AcqAuxLive_Facelift maps to a specific step menu
                // item; every other one is sent as eFHSM_None.
                if (menuId == SiEMenuItemFunction.eMIF_AcqAuxLive_Facelift)
                {
                    featureHint.m_eStepMenuItem = SiEFeatureHintStepMenuItem.eFHSMI_SI3D_Facelift;
                }
                else
                {
                    featureHint.m_eStepMenuItem = SiEFeatureHintStepMenuItem.eFHSM_None;
                }
            }

            if (featureHint.m_eButtonType != SiEFeatureHintButtonType.eFHBT_None)
            {
                SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAFeatureHint(featureHint));
            }
        }

        public void ToggleFeatureHints(object obj)
        {
            SiCToggleButton button = obj as SiCToggleButton;

            if (button == null)
            {
                 return;
            }

            // The button has already changed state, so its new value is stored: unchecking clears
            // all dismissals, writes false and sends m_bDisable = true to the core.
            this.ResetFeatureHints(button.IsChecked.Value);

            SiSFeatureHintInfo featureHint = new SiSFeatureHintInfo();
            featureHint.m_bDisable = !button.IsChecked.Value;
            featureHint.m_eButtonType = SiEFeatureHintButtonType.eFHBT_ToggleButton;
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWFAFeatureHint(featureHint));
        }
    }
}
