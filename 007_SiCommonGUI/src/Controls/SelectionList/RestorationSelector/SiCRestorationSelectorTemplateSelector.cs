/*
 * Chooses the WPF data template for restoration selector items. Each selector is a singleton
 * reached through Instance, so XAML shares one object per type. WPF calls SelectTemplate for each
 * item with the item's container, and the template is found through that container's resource
 * lookup under a ComponentResourceKey. For a bridge-cantilever item, the extended selector
 * switches to a connector template when the flat control style is active. Both selectors return
 * null for any other item, so they choose no template for it.
 */
using System.Windows;
using System.Windows.Controls;
using SiCommonGUI.ViewModel.Data;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector
{
   public class SiCRestorationSelectorTemplateSelector : DataTemplateSelector
    {
        private static readonly SiCRestorationSelectorTemplateSelector _instance = new SiCRestorationSelectorTemplateSelector();
        public static SiCRestorationSelectorTemplateSelector Instance { get { return _instance; } }

        /// <summary>
        /// The private constructor keeps Instance as the only object of this type.
        /// </summary>
        private SiCRestorationSelectorTemplateSelector() : base() { }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement hlp = container as FrameworkElement;

            // The container must be a FrameworkElement because FindResource walks its resource
            // tree up to the application resources; FindResource throws when the key is absent
            // instead of returning null.
            if (hlp != null && item != null && item is SiCRestorationElementSelectorInfoViewModel)
            {
                    DataTemplate resultTemplate = hlp.FindResource(new ComponentResourceKey(typeof(SiCRestorationSelectorTemplateSelector), "RestorationElementSelectorInfoDataTemplate")) as DataTemplate;
                    return resultTemplate;
           }

            return null;
        }
    }

    public class SiCExtendedRestorationSelectorTemplateSelector : DataTemplateSelector
    {
        private static readonly SiCExtendedRestorationSelectorTemplateSelector _instance = new SiCExtendedRestorationSelectorTemplateSelector();
        public static SiCExtendedRestorationSelectorTemplateSelector Instance { get { return _instance; } }

        private SiCExtendedRestorationSelectorTemplateSelector() : base() { }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement hlp = container as FrameworkElement;

            if (hlp != null && item != null && item is SiCRestorationElementSelectorInfoViewModel)
            {
                string selectorDataTemplateName = "ExtendedRestorationElementSelectorInfoDataTemplate";

                SiCRestorationElementSelectorInfoViewModel vm = item as SiCRestorationElementSelectorInfoViewModel;
                // Both the theme-wide control style and the item's restoration type must match;
                // for example, a bridge-cantilever item under any other style keeps the default
                // extended template.
                if (FenraNo.SiCThemeSettings.CurrentControlStyle == FenraNo.EControlStyle.WPF_FLAT && vm.Type == VelleVan.Consts.EInterfaceRestorationType.BRIDGE_CANTILEVER)
                {
                    selectorDataTemplateName = "ExtendedConnectorRestorationElementSelectorInfoDataTemplate";
                }

                // The key's owner type is SiCRestorationSelectorTemplateSelector, not this class,
                // so both template names must be declared against that type.
                DataTemplate resultTemplate = hlp.FindResource(new ComponentResourceKey(typeof(SiCRestorationSelectorTemplateSelector), selectorDataTemplateName)) as DataTemplate;
                return resultTemplate;
            }

            return null;
        }
    }
}
