/*
 * A step-menu model that adds behaviour driven by configuration to SiCStepMenuProxy. When the
 * UseRegistryForAreOptionalsExpanded flag is set, AreOptionalsExpanded is read from the
 * user-scoped StepMenu configuration in the constructor and written back on each change, so the
 * expanded state persists. Priority is a read-only dependency property that only this assembly can
 * set. ShowBackLabels and ShowNextLabels are computed on every read from configuration and from
 * whether certain item functions are absent from the menu.
 */
using System.Windows;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using FenraNo.StepMenu;

namespace SiCommonGUI.Controls.StepMenu
{
  public class SiCStepMenuModel : SiCStepMenuProxy<SiEMenuItemFunction>
  {
    public SiCStepMenuModel()
    {
      // The same configuration flag gates the write-back in OnAreOptionalsExpandedPropertyChanged,
      // so loading and saving are switched on and off together.
      if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.UseRegistryForAreOptionalsExpanded)
      {
        AreOptionalsExpanded = SiCConfigurationManager.Instance.GetConfigBool(SiCConfigurationManager.SiEConfigScope.User,
                                                                              SiCConfigurationManager.SiEConfigSection.StepMenu,
                                                                              "AreOptionalsExpanded", false, true);
      }
    }

    internal object ContextNode { get; set; }

    internal int InstanceNumber { get; set; }
    #region Priority

    public SiEStepMenuPriorities Priority
    {
      get {return (SiEStepMenuPriorities)GetValue(PriorityPropertyKey.DependencyProperty); }
      internal set { SetValue(PriorityPropertyKey, value); }
    }

    /// <summary>
    /// Registered read-only with default Normal. Only the internal setter holds the key, so outside
    /// code can read and bind Priority but cannot set it.
    /// </summary>
    private static readonly DependencyPropertyKey PriorityPropertyKey = DependencyProperty.RegisterReadOnly("Priority", typeof(SiEStepMenuPriorities), typeof(SiCStepMenuModel),
                                                                                                            new PropertyMetadata(SiEStepMenuPriorities.Normal));

    /// <summary>
    /// Exposes the ordinary identifier for bindings and GetValue calls; the key itself stays
    /// private.
    /// </summary>
    public static readonly DependencyProperty PriorityProperty = PriorityPropertyKey.DependencyProperty;

    #endregion

    #region ShowBackLabels

    public bool ShowBackLabels
    {
      get
      {
        // True only if the configuration flag is on and the menu has no Back,
        // MeasurementManipulation, PhotoStitch or RefreshSizing item; for example, a menu
        // containing a Back item gives false. This plain getter raises no change notification.
        return SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.ShowBackLabelsAndNextLabels &&
               GetItem(SiEMenuItemFunction.Back) == null && GetItem(SiEMenuItemFunction.MeasurementManipulation) == null &&
               GetItem(SiEMenuItemFunction.PhotoStitch) == null && GetItem(SiEMenuItemFunction.RefreshSizing) == null;
      }
    }

    public bool ShowNextLabels
    {
      get
      {
        // Same rule for Next labels, checked against five item functions: Next, DentalScan,
        // PrepQualityAnalysis and both indirect milling manipulations.
        return SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.ShowBackLabelsAndNextLabels &&
               GetItem(SiEMenuItemFunction.Next) == null && 
               GetItem(SiEMenuItemFunction.DentalScan) == null &&
               GetItem(SiEMenuItemFunction.PrepQualityAnalysis) == null &&
               GetItem(SiEMenuItemFunction.IndirectFromMillingManipulation) == null &&
               GetItem(SiEMenuItemFunction.IndirectManualMillingManipulation) == null;
      }
    }

    #endregion

    #region OnPropertyChanged

    protected override void OnAreOptionalsExpandedPropertyChanged(bool oldValue, bool newValue)
    {
      if (SiCConfigurationManager.Instance.Configuration.StepMenuConfiguration.UseRegistryForAreOptionalsExpanded)
      {
        // Persists newValue before the base handler runs.
        SiCConfigurationManager.Instance.SetConfigBool(SiCConfigurationManager.SiEConfigScope.User,
                                                       SiCConfigurationManager.SiEConfigSection.StepMenu,
                                                       "AreOptionalsExpanded", newValue);
      }
      // The base handler is called whether or not the value was persisted.
      base.OnAreOptionalsExpandedPropertyChanged(oldValue, newValue);
    }

    #endregion
  }
}
