/*
 * Abstract WPF view model for master/detail selection lists, which keeps a master child view model
 * and a detail child view model in step with incoming item data. The constructor creates the two
 * commands, asks the subclass for both child view models and both item template selectors, and
 * only then builds the view control around itself. Items arriving through AddRange, AddItem or
 * UpdateItem flow in a fixed order: first into this view model's own Update, then into both
 * children, then into the apply-for-all checkbox state. Toggling that checkbox updates the local
 * flag and sends a configuration message through the selection list manager singleton. The
 * abstract factory methods run from this base constructor, before any subclass constructor body,
 * so overrides must not rely on state that the subclass constructor sets up.
 */
using FenraNo.Base;
using FenraNo.Commands;
using FenraNo.CustomControls;
using FenraNo.SelectionList;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.ComponentModel;

namespace SiCommonGUI.ViewModel
{
    /// <summary>
    /// Implementation der SiIMasterDetailEditor-Methoden. Dieser ViewModel-Typ kann für alle Auswahllisten verwendet werden, die Master&Details darstellen.
    /// </summary>
    public abstract class SiCMasterDetailEditorViewModel<T> : SiCModelBasedViewModel<T>, SiIMasterDetailEditor, SiISelectionList, SiISelectionList<SiSListItemInfoBase, SiESelectionListType>, SiIViewModelFirst where T : SiSItemInfoBase
    {
        #region Locals
        /// <summary>
        /// Each property is registered with the closed generic type as owner, so every distinct T
        /// gets its own registration and the same names never collide across element types.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(String), typeof(SiCMasterDetailEditorViewModel<T>), new FrameworkPropertyMetadata(String.Empty));
        public static readonly DependencyProperty HeaderImageProperty = DependencyProperty.Register("HeaderImage", typeof(ImageSource), typeof(SiCMasterDetailEditorViewModel<T>), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// All three apply-for-all flags start false, so the checkbox is disabled, unchecked and
        /// hidden until a parameter set arriving through UpdateApplyForAll says otherwise.
        /// </summary>
        public static readonly DependencyProperty IsApplyForAllEnabledProperty = DependencyProperty.Register("IsApplyForAllEnabled", typeof(Boolean), typeof(SiCMasterDetailEditorViewModel<T>), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty IsApplyForAllCheckedProperty = DependencyProperty.Register("IsApplyForAllChecked", typeof(Boolean), typeof(SiCMasterDetailEditorViewModel<T>), new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty IsApplyForAllVisibleProperty = DependencyProperty.Register("IsApplyForAllVisible", typeof(Boolean), typeof(SiCMasterDetailEditorViewModel<T>), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Assigned once in the constructor through the private setter; the view binds to it rather
        /// than creating its own command.
        /// </summary>
        public static readonly DependencyProperty ApplyForAllCommandProperty = DependencyProperty.Register("ApplyForAllCommand", typeof(SiCRelayCommand), typeof(SiCMasterDetailEditorViewModel<T>), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// The collapsible, enabled and show flags below all default to true, so both panes start
        /// out fully usable unless a caller changes them.
        /// </summary>
        public static readonly DependencyProperty IsMasterCollapsibleProperty = DependencyProperty.Register("IsMasterCollapsible", typeof(Boolean), typeof(SiCMasterDetailEditorViewModel<T>), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty IsDetailCollapsibleProperty = DependencyProperty.Register("IsDetailCollapsible", typeof(Boolean), typeof(SiCMasterDetailEditorViewModel<T>), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty IsMasterEnabledProperty = DependencyProperty.Register("IsMasterEnabled", typeof(Boolean), typeof(SiCMasterDetailEditorViewModel<T>), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty IsDetailEnabledProperty = DependencyProperty.Register("IsDetailEnabled", typeof(Boolean), typeof(SiCMasterDetailEditorViewModel<T>), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty PreviewKeyDownCommandProperty = DependencyProperty.Register("PreviewKeyDownCommand", typeof(SiCRelayCommand), typeof(SiCMasterDetailEditorViewModel<T>), new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty ShowMastersProperty = DependencyProperty.Register("ShowMasters", typeof(Boolean), typeof(SiCMasterDetailEditorViewModel<T>), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty ShowDetailsProperty = DependencyProperty.Register("ShowDetails", typeof(Boolean), typeof(SiCMasterDetailEditorViewModel<T>), new FrameworkPropertyMetadata(true));

        #endregion

        #region Properties
        /// <summary>
        /// Gibt das ViewModel für das Master-Control der Master&Details-Ansicht zurück (in sich bereits komplett initialisiert).
        /// </summary>
        public SiCMasterDetailControlViewModel<T> CurrentMasterControlDataContext { get; private set; }

        /// <summary>
        /// Gibt das ViewModel für das Details-Control der Master&Details-Ansicht zurück (in sich bereits komplett initialisiert).
        /// </summary>
        public SiCMasterDetailControlViewModel<T> CurrentDetailControlDataContext { get; private set; }

        /// <summary>
        /// Gibt das DataTemplateSelector-Control des Master-Controls der Master&Details-Ansicht zurück.
        /// </summary>
        public DataTemplateSelector MasterItemTemplateSelector { get; private set; }

        /// <summary>
        /// Gibt das DataTemplateSelector-Control des Details-Controls der Master&Details-Ansicht zurück.
        /// </summary>
        public DataTemplateSelector DetailItemTemplateSelector { get; private set; }

        /// <summary>
        /// Angezeigter Titel des SiIMasterDetailEditor.
        /// </summary>
        [Browsable(false)]
        public String Title
        {
            get { return (String)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Gibt das oder setzt das angezeigte Bild des SiIMasterDetailEditor.
        /// </summary>
        [Browsable(false), Category("Evvovik"), Description("Gibt zurück oder setzt das angezeigte Bild des SiIMasterDetailEditor.")]
        public ImageSource HeaderImage
        {
            get { return (ImageSource)GetValue(HeaderImageProperty); }
            set { SetValue(HeaderImageProperty, value); }
        }

        /// <summary>
        /// Also serves as the can-execute check of ApplyForAllCommand, so disabling it blocks the
        /// command as well as the checkbox.
        /// </summary>
        [Browsable(false), Category("Evvovik"), Description("Ob Apply Checkbox enabled ist ")]
        public Boolean IsApplyForAllEnabled
        {
            get { return (Boolean)GetValue(IsApplyForAllEnabledProperty); }
            set { SetValue(IsApplyForAllEnabledProperty, value); }
        }

        /// <summary>
        /// Written both by the command handler on a user toggle and by UpdateApplyForAll when
        /// incoming data carries a checked state.
        /// </summary>
        [Browsable(false), Category("Evvovik"), Description("Ob Apply Checkbox checked ist ")]
        public Boolean IsApplyForAllChecked
        {
            get { return (Boolean)GetValue(IsApplyForAllCheckedProperty); }
            set { SetValue(IsApplyForAllCheckedProperty, value); }
        }

        /// <summary>
        /// UpdateApplyForAll writes this with SetCurrentValue whenever a parameter set supplies a
        /// visibility value.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Ob Apply Checkbox sichtbar ist ")]
        public Boolean IsApplyForAllVisible
        {
            get { return (Boolean)GetValue(IsApplyForAllVisibleProperty); }
            set { SetValue(IsApplyForAllVisibleProperty, value); }
        }

        /// <summary>
        /// Gibt dir Aktion wenn Apply Checkbox geändert wird
        /// </summary>
        [Browsable(false)]
        public SiCRelayCommand ApplyForAllCommand
        {
            get { return (SiCRelayCommand)GetValue(ApplyForAllCommandProperty); }
            private set { SetValue(ApplyForAllCommandProperty, value); }
        }

        [Browsable(false)]
        public Boolean IsMasterCollapsible
        {
            get { return (Boolean)GetValue(IsMasterCollapsibleProperty); }
            set { SetValue(IsMasterCollapsibleProperty, value); }
        }

        [Browsable(false)]
        public Boolean IsDetailCollapsible
        {
            get { return (Boolean)GetValue(IsDetailCollapsibleProperty); }
            set { SetValue(IsDetailCollapsibleProperty, value); }
        }

        /// <summary>
        /// Gibt an ob das MasterControl Enabled ist.
        /// </summary>
        [Browsable(true), Category("Evvovik"), Description("Gibt an ob das MasterControl Enabled ist.")]
        public Boolean IsMasterEnabled
        {
            get { return (Boolean)GetValue(IsMasterEnabledProperty); }
            set { SetValue(IsMasterEnabledProperty, value); }
        }

        public Boolean IsDetailEnabled
        {
            get { return (Boolean)GetValue(IsDetailEnabledProperty); }
            set { SetValue(IsDetailEnabledProperty, value); }
        }

        [Browsable(false)]
        public SiCRelayCommand PreviewKeyDownCommand
        {
            get { return (SiCRelayCommand)GetValue(PreviewKeyDownCommandProperty); }
            private set { SetValue(PreviewKeyDownCommandProperty, value); }
        }

        [Browsable(false)]
        public Boolean ShowMasters
        {
            get { return (Boolean)GetValue(ShowMastersProperty); }
            set { SetValue(ShowMastersProperty, value); }
        }

        [Browsable(false)]
        public Boolean ShowDetails
        {
            get { return (Boolean)GetValue(ShowDetailsProperty); }
            set { SetValue(ShowDetailsProperty, value); }
        }
        #endregion

        #region Constructor (Initialisierung)

        public SiCMasterDetailEditorViewModel()
            : base()
        {
            // No can-execute predicate is passed; every call is routed to
            // PreviewKeyDownCommandExecuted, which filters on the argument type.
            PreviewKeyDownCommand = new SiCRelayCommand(PreviewKeyDownCommandExecuted, null);
            // Whether this command can run follows IsApplyForAllEnabled through CanApplyForAll.
            ApplyForAllCommand = new SiCRelayCommand(ApplyForAllExecuted, CanApplyForAll);
            // These four calls are virtual or abstract dispatches from the base constructor, so
            // subclass field initializers have run but subclass constructor bodies have not yet.
            CurrentMasterControlDataContext = GetMasterControlDataContext();
            CurrentDetailControlDataContext = GetDetailControlDataContext();
            MasterItemTemplateSelector = GetMasterItemTemplateSelector();
            DetailItemTemplateSelector = GetDetailItemTemplateSelector();
            // Built last because the view receives this instance and should find the child data
            // contexts and template selectors already in place.
            ViewControl = new SiCMasterDetailEditor(this);
        }
        #endregion

        #region Methods**********************************

        /// <summary>
        /// Gibt das ViewModel für das Master-Control der Master&Details-Ansicht zurück (in sich bereits komplett initialisiert).
        /// </summary>
        protected abstract SiCMasterDetailControlViewModel<T> GetMasterControlDataContext();

        /// <summary>
        /// Gibt das ViewModel für das Details-Control der Master&Details-Ansicht zurück (in sich bereits komplett initialisiert).
        /// </summary>
        protected abstract SiCMasterDetailControlViewModel<T> GetDetailControlDataContext();

        /// <summary>
        /// Gets called whenever the PreviewKeyDown gets fired.
        /// </summary>
        protected virtual void OnPreviewKeyDown(KeyEventArgs args)
        {

        }

        /// <summary>
        /// Updated die Detail und Master
        /// </summary>
        protected virtual void OnUpdateMasterDetail(SiSListItemInfoBase info)
        {
            // Either child may be null if the subclass factory returned null, hence the checks
            // below.
            var masterCntrlDataContext = this.CurrentMasterControlDataContext;
            var detailCntrlDataContext = this.CurrentDetailControlDataContext;

            if (masterCntrlDataContext != null)
            {
                // An info object that is not a T arrives here as null through the "as" cast.
                masterCntrlDataContext.Update(info as T);
            }
            if (detailCntrlDataContext != null)
            {
                detailCntrlDataContext.Update(info as T);
            }
        }

        /// <summary>
        /// Gibt den DataTemplateSelector-Control des Master-Controls der Master&Details-Ansicht zurück
        /// </summary>
        protected virtual DataTemplateSelector GetMasterItemTemplateSelector()
        {
            // The default of null leaves the master item templates to the view's own defaults;
            // subclasses override this to supply a selector.
            return null;
        }

        /// <summary>
        /// Gibt den DataTemplateSelector-Control des Details-Controls der Master&Details-Ansicht zurück 
        /// </summary>
        protected virtual DataTemplateSelector GetDetailItemTemplateSelector()
        {
            return null;
        }
        #endregion*************************************************

        #region Command Handlers

        private void PreviewKeyDownCommandExecuted(object parameter)
        {
            // Any parameter that is not a KeyEventArgs, including null, is ignored and
            // OnPreviewKeyDown is not called.
            KeyEventArgs keyArgs = parameter as KeyEventArgs;
            if ( keyArgs != null )
            {
                OnPreviewKeyDown(keyArgs);
            }
        }

        private bool CanApplyForAll(object obj)
        {
            return IsApplyForAllEnabled;
        }

        private void ApplyForAllExecuted(object parameter)
        {
            // Only a boxed Boolean does anything; for example, a null parameter leaves both the
            // flag and the backend untouched.
            if (parameter is Boolean)
            {
                // The local flag is set before the message goes out, so the checkbox shows the new
                // state even before any reply arrives.
                IsApplyForAllChecked = (Boolean)parameter;

                // The message carries an Update action for the CheckBoxApplyForAll parameter, with
                // enabled and visible forced to true and selected set to the new checked state.
                SiSConfigParametersInfo paramInfo = new SiSConfigParametersInfo();
                paramInfo.eMsgAction = SiEMessageAction.Update;
                paramInfo.m_eParameters = SiEConfigParameters.CheckBoxApplyForAll;
                paramInfo.m_checkedInfo = new SiSItemInfoBase()
                {
                    isEnabled = true,
                    isVisible = true,
                    isSelected = (Boolean)parameter
                };
                // The target key is fixed to Opti3D with an EmptyList click type, independent of
                // this instance's GuiElementKey.
                var wfaRequest = new SiSMessageWFASelectionListData()
                {
                    selectionListKey = new SiCSelectionListKey(SiESelectionTarget.Opti3D),
                    selectionClickType = SiESelectionClickType.EmptyList,
                    m_ParameterInfo = paramInfo
                };
                // Delivery goes through the process-wide manager singleton.
                SiCSelectionListManager.Instance.Send(wfaRequest);

            }
        }
        #endregion

        /// <summary>
        /// Not read anywhere in this class; the apply-for-all message uses its own fixed key.
        /// </summary>
        public SiCSelectionListKey GuiElementKey { get; set; }
        /// <summary>
        /// Passing a null list throws when the foreach begins; elements that are not
        /// SiSListItemInfoBase become null and go through AddItem as null.
        /// </summary>
        public void AddRange(System.Collections.IList list)
        {
            foreach (var item in list)
            {
                AddItem(item as SiSListItemInfoBase);
            }
        }

        /// <summary>
        /// Adding does not append to a collection here; it follows the same three steps as
        /// UpdateItem: own model, then both children, then the checkbox state.
        /// </summary>
        public void AddItem(SiSListItemInfoBase info)
        {
            Update(info as T);
            OnUpdateMasterDetail(info);
            UpdateApplyForAll(info);
        }

        /// <summary>
        /// Reports true for any input, including null or an info of the wrong type.
        /// </summary>
        public bool UpdateItem(SiSListItemInfoBase info)
        {
            Update(info as T);
            OnUpdateMasterDetail(info);
            UpdateApplyForAll(info);
            return true;
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            return true;
        }

        /// <summary>
        /// Only a SiSParameterSetDTOInfo can change the checkbox; every other info type leaves all
        /// three flags as they were.
        /// </summary>
        private void UpdateApplyForAll(SiSListItemInfoBase info)
        {
            SiSParameterSetDTOInfo paramInfo = (info as SiSParameterSetDTOInfo);
            if (paramInfo != null)
            {
                //Gibt es ein ApplyForAllCheckboxParameter ?
                foreach (SiSConfigParametersInfo par in paramInfo.m_Parameters)
                {
                    // The first CheckBoxApplyForAll entry with non-null checked info wins, and the
                    // break below skips any later ones. Each nullable field is applied only when
                    // it holds a value: for example, isEnabled false with isSelected null disables
                    // the checkbox but keeps its current checked state.
                    if (par.m_eParameters == SiEConfigParameters.CheckBoxApplyForAll && par.m_checkedInfo != null)
                    {
                        if (par.m_checkedInfo.isEnabled.HasValue)
                        {
                            // SetCurrentValue changes the effective value without replacing an
                            // existing binding or value source on the property, unlike SetValue.
                            SetCurrentValue(IsApplyForAllEnabledProperty, par.m_checkedInfo.isEnabled.Value);
                        }
                        if (par.m_checkedInfo.isSelected.HasValue)
                        {
                            SetCurrentValue(IsApplyForAllCheckedProperty, par.m_checkedInfo.isSelected.Value);
                        }
                        if (par.m_checkedInfo.isVisible.HasValue)
                        {
                            SetCurrentValue(IsApplyForAllVisibleProperty, par.m_checkedInfo.isVisible.Value);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only the two children are cleared; this view model's OriginalValue and its apply-for-all
        /// flags keep their values.
        /// </summary>
        public void ClearItems()
        {
            var masterCntrlDataContext = this.CurrentMasterControlDataContext;
            var detailCntrlDataContext = this.CurrentDetailControlDataContext;
            if (masterCntrlDataContext != null)
            {
                masterCntrlDataContext.ClearItems();
            }
            if (detailCntrlDataContext != null)
            {
                detailCntrlDataContext.ClearItems();
            }
        }

        public SiESelectionListType SelectionListType { get; set; }

        /// <summary>
        /// Subclasses override this to return false; the base always answers true.
        /// </summary>
        public virtual bool ShowOnCrystalLayer()
        {
            return true;
        }

        public Type ContainerType
        {
            get { return null; }
        }

        public object GetSelectedItem()
        {
            return null;
        }

        /// <summary>
        /// Set once at the end of the constructor and never replaced afterwards.
        /// </summary>
        public FrameworkElement ViewControl { get; private set; }

        /// <summary>
        /// Explicit interface implementations expose the typed child view models through the
        /// SiIMasterDetailEditor interface as SiIMasterDetailControl.
        /// </summary>
        SiIMasterDetailControl SiIMasterDetailEditor.CurrentMasterControlDataContext
        {
            get { return CurrentMasterControlDataContext; }
        }

        SiIMasterDetailControl SiIMasterDetailEditor.CurrentDetailControlDataContext
        {
            get { return CurrentDetailControlDataContext; }
        }
    }
}
