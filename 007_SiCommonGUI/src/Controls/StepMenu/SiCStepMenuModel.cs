using System;
using System.Linq;
using System.Windows;

using VelleVan;
using VelleVan.Consts;
using SiCommonGUI.Managers;


using FenraNo.StepMenu;

using FenraNo.Display.Coding.Converters;
using FenraNo.Controls;
using FenraNo.Diagnostics;
using FenraNo.StepMenu.Converters;
using FenraNo;


using SiConfiguration;
namespace SiCommonGUI.Controls.StepMenu
{
    /// <summary>
    /// Step menu model over SiEMenuItemFunction items. When the step menu configuration enables it,
    /// the optionals-expanded state is kept per user in the UserSettings section.
    /// </summary>
    public class SiCStepMenuModel : SiCStepMenuProxy<SiEMenuItemFunction>
    {
        #region Constructors

        public SiCStepMenuModel()
            : base()
        {
            if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.UseRegistryForAreOptionalsExpanded)
            {
                // The start value comes from the current user's stored setting, with false when
                // nothing is stored. Without the configuration flag, the base default applies.
                this.AreOptionalsExpanded = SiCConfigurationManager.Instance.GetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.StepMenu, "AreOptionalsExpanded", false, true);
            }
        }
        #endregion

        #region Properties
        internal Object ContextNode
        {
            get;
            set;
        }

        internal int InstanceNumber
        {
            get;
            set;
        }
        /// <summary>
        /// READONLY Property, wird im SiCBaseWindow gesetzt.
        /// Wenn der Wert zu einer StepMenu gehört die mit EStepMenuPriorities.HighLighted gekennzeichnet
        /// ist, wird ein anderes Template (ohne Hierarchie) ausgewählt.
        /// </summary>
        public SiEStepMenuPriorities Priority
        {
            get
            {
                return (SiEStepMenuPriorities)this.GetValue(PriorityPropertyKey.DependencyProperty);
            }
            internal set
            {
                this.SetValue(PriorityPropertyKey, value);
            }
        }


        /// <summary>
        /// gets BackLabels visible
        /// When available by CommonGUIConfiguration
        /// And StepMenu does not contain the SiCStepMenuItem GoPrevious And GoPreviousLevel
        /// </summary>
        public Boolean ShowBackLabels
        {
            get
            {
                // Back labels appear only when no item already offers a way back. GoPrevious,
                // GoPreviousLevel, ExistWorkFlow and CancelScanFinished each count as one.
                return
                        SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.ShowBackLabelsAndNextLabels
                        && GetItem(SiEMenuItemFunction.GoPrevious) == null
                        && GetItem(SiEMenuItemFunction.GoPreviousLevel) == null
                        && GetItem(SiEMenuItemFunction.ExistWorkFlow) == null
                        && GetItem(SiEMenuItemFunction.CancelScanFinished) == null;
                }
        }



        /// <summary>
        /// gets NextLabels visible
        /// When available by CommonGUIConfiguration
        /// And doesn't contain GoNext or Continue
        /// </summary>
        public Boolean ShowNextLabels
        {
            get
            {
                // Next labels appear only when no item already moves forward. GoNext, Continue,
                // GoNextLevel, SkipSelection and AssignSelection each count as one.
                return
                        SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.ShowBackLabelsAndNextLabels
                        && GetItem(SiEMenuItemFunction.GoNext) == null
                        && GetItem(SiEMenuItemFunction.Continue) == null
                        && GetItem(SiEMenuItemFunction.GoNextLevel) == null
                        && GetItem(SiEMenuItemFunction.SkipSelection) == null
                        && GetItem(SiEMenuItemFunction.AssignSelection) == null;
            }
        }


        /// <summary>
        /// Shows that the StepMenu has been created as an independent StepMenu in the GUI
        /// E.g. for debugging purposes or if it is to be used locally in an application
        /// </summary>
        public Boolean IsCreatedFromGUI
        {
            get;
            set;
        }

        public bool? OverrideIsVisible
        {
            get;
            set;
        }
        #endregion

        #region Methods

        protected override void OnAreOptionalsExpandedPropertyChanged(bool oldValue, bool newValue)
        {

            if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.UseRegistryForAreOptionalsExpanded)
            {
                // Every change is written while the flag is on, so the next model built reads the
                // last state the user chose.
                SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User, SiCConfigurationManager.SiEConfigSection.StepMenu, "AreOptionalsExpanded", newValue);
            }
            base.OnAreOptionalsExpandedPropertyChanged(oldValue, newValue);
        }


        public Boolean IsMenuTargetKind(SiEMenuTargetKind targetKind)
        {
            // A menu without a key has no placement and matches no target kind.
            if(this.GuiElementKey == null)
                return false;
            // Matching is textual. The kind's name found anywhere in the key's string counts as a
            // match.
            return this.GuiElementKey.ToString().Contains(targetKind.ToString());
        }


        public Boolean IsTargetRestoration(string restorationTargetId)
        {
            // Both checks are substring tests on the same text. An empty restorationTargetId
            // therefore matches every restoration menu, and a null one throws once the kind check
            // passes.
            return IsMenuTargetKind(SiEMenuTargetKind.Restoration) && this.GuiElementKey.ToString().Contains(restorationTargetId);
        }
        #endregion

        // Using a DependencyProperty as the backing store for Priority.  This enables animation, styling, binding, etc...
        private static readonly DependencyPropertyKey PriorityPropertyKey = DependencyProperty.RegisterReadOnly("Priority", typeof(SiEStepMenuPriorities), typeof(SiCStepMenuModel), new PropertyMetadata(SiEStepMenuPriorities.Normal));
        /// <summary>
        /// Public code can only read Priority. The private key and the internal setter limit writes
        /// to this assembly. The default is Normal.
        /// </summary>
        public static readonly DependencyProperty PriorityProperty = PriorityPropertyKey.DependencyProperty;
    }
}
