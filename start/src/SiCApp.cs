using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using SiCommonGUI;
using SiCommonGUI.Managers;
using SiConfiguration;
using VelleVan.Consts;

namespace Start
{
    /// <summary>
    /// The program that the launcher starts: the common application of the launcher's product, in
    /// the culture and region that the launcher's first-start dialog saved. Its API is the message
    /// layer to the core.
    /// </summary>
    public class SiCApp : SiCCommonApp, SiICommonAPIHandler
    {
        private SiSProductInfo _productInfo;

        public SiCApp()
            : base(EProduct.SiCerecOrthoGUI, SiCConfigurationManagerBase.Instance.GetCulture(), SiCConfigurationManagerBase.Instance.GetRegion())
        {
        }

        /// <summary>
        /// Whether the main window has registered its message handlers and Lua functions with the
        /// core (OnEvaluateAPI), until the program exits.
        /// </summary>
        public bool IsAPIEvaluated { get; private set; }

        [STAThread]
        public static void Main()
        {
            new SiCApp().Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new SiCMainWindow().Show();
        }

        /// <summary>
        /// The core takes the message handlers as they register, and needs no start of its own;
        /// the product information of the API is made for the region.
        /// </summary>
        protected override void OnInitAPI(int regionName)
        {
            AssemblyName name = Assembly.GetEntryAssembly().GetName();
            _productInfo = new SiSProductInfo
            {
                eProduct = SiCApplicationInformationManager.Instance.Product,
                sName = name.Name,
                sVersion = name.Version.ToString(3),
                iRegionCountryID = (ERegion)regionName
            };
        }

        public override void OnEvaluateAPI()
        {
            IsAPIEvaluated = true;
        }

        protected override void OnExitAPI()
        {
            IsAPIEvaluated = false;
        }

        public SiSProductInfo GetProductInfo()
        {
            return _productInfo;
        }

        /// <summary>
        /// Keeps the culture where the launcher's first-start dialog saved it, for the next start.
        /// </summary>
        public void OnCultureChanged(CultureInfo culture)
        {
            SiCConfigurationManagerBase.Instance.SetCulture(culture.Name);
        }
    }
}
