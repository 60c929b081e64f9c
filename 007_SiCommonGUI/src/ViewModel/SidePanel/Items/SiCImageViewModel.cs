/*
 * Side panel item view model that shows an image from a provider with a text caption. Both are WPF
 * dependency properties, so bindings are notified of changes. The constructor hands the adapter to
 * the base class and stores the provider. Update lets the base class process the info first, then
 * refreshes the caption.
 */
using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using System.ComponentModel;
using System.Windows;

namespace SiCommonGUI.ViewModel.SidePanel.Items
{
    public class SiCImageViewModel : SiCSidePanelItemViewModel
	{
		/// Identifies the ImageProvider property.
		public static readonly DependencyProperty ImageProviderProperty =
			DependencyProperty.Register(
				"ImageProvider",
				typeof(SiIImageSourceProvider),
				typeof(SiCImageViewModel),
				new FrameworkPropertyMetadata(null)
				);

		/// Identifies the Text dependency property.
		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register(
				"Text",
				typeof(string),
				typeof(SiCImageViewModel),
				new FrameworkPropertyMetadata(string.Empty)
				);

		/// Datenprovider für das Bild
		[Browsable(true), Category("Evvovik"), Description("Datenprovider für das Bild")]
		public SiIImageSourceProvider ImageProvider
		{
			get { return (SiIImageSourceProvider)GetValue(ImageProviderProperty); }
			set { SetValue(ImageProviderProperty, value); }
		}

		/// Text über dem Bild
		[Browsable(true), Category("Evvovik"), Description("Text über dem Bild")]
		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		/// Creates a new image view model for a side panel item
		public SiCImageViewModel(SiIListItemInfoAdapterViewModel itemInfoAdapter, SiIImageSourceProvider imageSourceProvider) : base(itemInfoAdapter)
		{
			ImageProvider = imageSourceProvider;
		}

		public override void Update(SiSListItemInfoBase updateInfo)
		{
			// Runs first, so the caption below is read only after the base class has handled this
			// update.
			base.Update(updateInfo);

			// Other info types leave Text at its previous value, which starts as an empty string.
			if (updateInfo is SiSScanObjectInfo)
			{
                Text = Adapter.Description;
            }
		}
	}
}
