/*
 * Side-panel item that shows an image with a caption. The image comes from the provider given at
 * construction. The caption is refreshed from the adapter's description whenever a scan-object
 * update arrives, and other update kinds leave it as it is.
 */
using System.Windows;

using VelleVan.Consts;
using VelleVan.Managers;
using SiCommonGUI.ViewModel.SidePanel.Adapters;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
	public class SiCImageViewModel : SiCSidePanelItemViewModel
	{
		#region Properties

        public static readonly DependencyProperty ImageProviderProperty = DependencyProperty.Register
	    (
		    "ImageProvider", typeof(SiIImageSourceProvider), typeof(SiCImageViewModel), new FrameworkPropertyMetadata(null)
        );

        [System.ComponentModel.Description("Datenprovider für das Bild"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
        public SiIImageSourceProvider ImageProvider
        {
            get { return (SiIImageSourceProvider)GetValue(ImageProviderProperty); }
            set { SetValue(ImageProviderProperty, value); }
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register
        (
            "Text", typeof(string), typeof(SiCImageViewModel), new FrameworkPropertyMetadata(string.Empty)
        );

        [System.ComponentModel.Description("Text über dem Bild"), System.ComponentModel.Category("Evvovik"), System.ComponentModel.Browsable(true)]
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

		#endregion

        #region Constructor

        /// <summary>
        /// The provider is stored in a dependency property so views can bind to it. Passing null
        /// leaves the default null in place.
        /// </summary>
        public SiCImageViewModel(SiIListItemInfoAdapterViewModel itemInfoAdapter, SiIImageSourceProvider imageSourceProvider) : base(itemInfoAdapter)
	    {
            this.ImageProvider = imageSourceProvider;
	    }

        #endregion
        
        #region Methods
        public override void Update(SiSListItemInfoBase updateInfo)
		{
			base.Update(updateInfo);

            if (updateInfo is SiSScanObjectInfo)
            {
                // The caption is read from the adapter after base.Update has run, not from the
                // update info itself.
                Text = Adapter.Description;
            }
		}

        #endregion
    }
}
