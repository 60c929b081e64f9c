/*
 * Blur effect layer for the 3D scene; its constructor fills the shared EffectEnabled setting from
 * the configuration manager.
 */
using System;
using SiCommonGUI;
using SiCommonGUI.Managers;
using SiCommonGUI.Converters;

namespace SiCommonGUI.Effects
{
    public class SiCCrystalBlurEffectLayer3DScene : SiEffects.Behavior.SiCEffectLayerBlurEffect
    {
        /// <summary>
        /// Configuration key, read in the System scope under the MainWindow section.
        /// </summary>
        private const String _blurEffectEnabledKey = "CrystalBlurEffectEnabled";
        
        public SiCCrystalBlurEffectLayer3DScene()
        {

            // is the Blur Effect enabled? Ask configuration manager
            if (SiEffects.Behavior.SiCEffectLayer.EffectEnabled == null)
            {
                // EffectEnabled is a static member of SiCEffectLayer, so configuration is read
                // only while it is null; later instances keep the value already set, whoever set
                // it.
                SiEffects.Behavior.SiCEffectLayer.EffectEnabled = SiCConfigurationManager.Instance.GetConfigBool
                (
                    SiCConfigurationManager.SiEConfigScope.System,
                    SiCConfigurationManager.SiEConfigSection.MainWindow,
                    _blurEffectEnabledKey,
                    true,
                    true
                );
            }
        }
    }
}
