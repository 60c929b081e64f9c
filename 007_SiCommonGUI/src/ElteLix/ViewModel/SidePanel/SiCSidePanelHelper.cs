using VelleVan.Consts;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo;
using FenraNo.Manager;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using SiCWin32Helper = SiCommonGUI.Helpers.SiCWin32Helper;
using SiCommonGUI.ViewModel.SidePanel;

namespace ElteLix.ViewModel.SidePanel
{
	/// <summary>
	/// Stateless helpers shared by side panel view models: collection view setup, resource lookups
	/// with fallbacks, and syncing adapter view models with item info updates.
	/// </summary>
	public static class SiCSidePanelHelper
	{
		/// <summary>
		/// Set the filter and filtered / sorted properties (for live filtering / sorting) of a collection view.
		/// </summary>
		/// <typeparam name="TItem"></typeparam>
		/// <param name="collectionView"></param>
		/// <param name="filterExpression"></param>
		/// <param name="filterProperties"></param>
		/// <param name="sortProperties"></param>
		public static void InitializeCollectionView<TItem>(ICollectionView collectionView, Func<TItem, bool> filterExpression, IEnumerable<string> filterProperties = null, IEnumerable<string> sortProperties = null)
		  where TItem : class
		{
			// Filtering.
			if (collectionView != null
			  && collectionView.CanFilter)
			{
				if (filterExpression != null)
				{
					// Items that are not TItem, including null, are always filtered out rather
					// than passed to the expression.
					collectionView.Filter = (item) => { TItem itemTyped = item as TItem; if (itemTyped != null) return filterExpression(itemTyped); else return false; };
				}

				// Live filtering is only switched on when property names are given. Without it the
				// filter is re-run only on collection changes or Refresh, not when an item's
				// property changes.
				if (filterProperties != null
				  && filterProperties.Count() > 0)
				{
					ICollectionViewLiveShaping collectionViewLiveShaping = collectionView as ICollectionViewLiveShaping;
					if (collectionViewLiveShaping != null
					  && collectionViewLiveShaping.CanChangeLiveFiltering)
					{
						foreach (string sortProperty in filterProperties)
						{
							collectionViewLiveShaping.LiveFilteringProperties.Add(sortProperty);
						}
						// Turned on after the properties are added, so the view knows from the
						// start which property changes re-run the filter.
						collectionViewLiveShaping.IsLiveFiltering = true;
					}
				}
			}

			// Sorting.
			if (collectionView != null
			  && collectionView.CanSort)
			{
				// CustomSort exists only on ListCollectionView. Setting it clears any
				// SortDescriptions already on the view.
				ListCollectionView listCollectionView = collectionView as ListCollectionView;
				if (listCollectionView != null)
				{	// Sort by the source index first (it's the default behavior in WPF) and then by the defined sorting properties.
					// An ObservableCollection<TItem> source passes this cast. A source of another
					// element type does not, and falls to the default comparer.
					IList<TItem> orginList = collectionView.SourceCollection as IList<TItem>;
					if (orginList != null)
					{	// Sorting by using SiCDefaultThenSourceIndexComparer because of performance issues (because of internal type conversions). 
						listCollectionView.CustomSort = new SiCDefaultThenSourceIndexComparer<TItem>(orginList);
					}
					else
					{	// Create a CustomSort comparer without using the IList, this part should normally not be called.
						listCollectionView.CustomSort = Comparer<TItem>.Default;
					}
				}

				// Live sorting re-sorts an item when one of these properties changes on it.
				if (sortProperties != null
				  && sortProperties.Count() > 0)
				{
					ICollectionViewLiveShaping collectionViewLiveShaping = collectionView as ICollectionViewLiveShaping;
					if (collectionViewLiveShaping != null
					  && collectionViewLiveShaping.CanChangeLiveSorting)
					{
						foreach (string sortProperty in sortProperties)
						{
							collectionViewLiveShaping.LiveSortingProperties.Add(sortProperty);
						}
						collectionViewLiveShaping.IsLiveSorting = true;
					}
				}
			}
		}



		//##################################################
		// Default frameworks resources.
		//##################################################
		/// <summary>
		/// Get an application string resource from a resource key format and an argument.
		/// If the resource could not be found a fallbackKey will be used, first as a resource key and, if not found, as an hard-coded text.
		/// </summary>
		/// <remarks>
		/// Usage for a static resource key:
		/// <param name="resourceKeyFormat">"YourResourceKey"</param>
		/// <param name="arg">Or "YourResourceKeyBase{0}"</param>
		/// 
		/// <param name="fallbackValue">null</param>
		/// <param name="isFallbackValueResourceKey">false</param>
		/// Usage for a dynamic resource key:
		/// <param name="resourceKeyFormat">"YourResourceKeyBase{0}"</param>
		/// <param name="arg">"[arg]"</param>
		/// <param name="fallbackValue">Error text or fallback resource key.</param>
		/// <param name="isFallbackValueResourceKey">Is the fallbackValue a resource key.</param>
		/// </remarks>
		/// <param name="resourceKeyFormat"></param>
		/// <param name="arg"></param>
		/// <param name="fallbackValue">Is displayed if no matching resource could be found. A hard-coded text or else a resource key.</param>
		/// <param name="isFallbackValueResourceKey">Must set to true if the fallback value is a resource key.</param>
		/// <returns></returns>
		public static string GetApplicationStringResource(string resourceKeyFormat, object arg, string fallbackValue = null, bool isFallbackValueResourceKey = false)
		{
			// Example: format "YourResourceKeyBase{0}" with arg 3 gives the key
			// "YourResourceKeyBase3". Without an arg the format is used as the key unchanged.
			string resourceKey = GetFormattedResourceKey(resourceKeyFormat, arg);

			string value = null;
			if(!string.IsNullOrWhiteSpace(resourceKey))
			{
				value = SiCLanguageManager.TranslateString(resourceKey);
			}

			// The resource was not found, use the fallback value.
			if(value == null)
			{
				// Use the argument as a fallback value if no fallback value was defined.
				if(fallbackValue == null)
				{
					// The arg's text becomes the fallback, so an arg of "Foo" with no translation
					// returns "Foo".
					fallbackValue = GetTextFallbackValue(arg);
				}

				if(fallbackValue != null)
				{
					// When the flag is set, a fallback taken from the arg is also looked up as a
					// resource key. A miss returns null, not the fallback text.
					if(isFallbackValueResourceKey)
					{
						value = Application.Current.TryFindResource(fallbackValue) as string;
					}
					else
					{
						value = fallbackValue;
					}
				}
			}

			return value;
		}
		/// <summary>
		/// Get an application image resource from a resource key format and an argument.
		/// If the resource could not be found a fallback value will be used.
		/// <para>
		/// For a icon the fallback value must either be an image source, an image brush or a resource key for them.
		/// </para>
		/// </summary>
		/// <param name="resourceKeyFormat"></param>
		/// <param name="arg"></param>
		/// <param name="fallbackValue"></param>
		/// <param name="isFallbackValueResourceKey"></param>
		/// <returns></returns>
		public static ImageSource GetApplicationImageResource(string resourceKeyFormat, object arg, object fallbackValue = null, bool isFallbackValueResourceKey = false)
		{
			string resourceKey = GetFormattedResourceKey(resourceKeyFormat, arg);

			// A null or blank key gives null here, so the fallback below is used.
			ImageSource imageSourcefromResource = GetImageSourceFromResource(resourceKey);

			if(imageSourcefromResource == null)
			{
				// Use the default icon as a fallback value if no fallback value was defined.
				if(fallbackValue == null)
				{
					// The default icon is forced to be a key, whatever flag the caller passed.
					fallbackValue = GetIconFallbackResourceId();
					isFallbackValueResourceKey = true;
				}

				if(isFallbackValueResourceKey)
				{
					// A non-string fallback with the key flag set gives null.
					imageSourcefromResource = GetImageSourceFromResource(fallbackValue as string);
				}
				else
				{
					imageSourcefromResource = fallbackValue as ImageSource;
				}
			}

			return imageSourcefromResource;
		}

		public static Geometry GetApplicationGeometryResource(string resourceKey, object fallbackValue = null, bool isFallbackValueResourceKey = false)
		{
			// The key is used as given, with no placeholder formatting, unlike the string and
			// image lookups.
			Geometry value = Application.Current.TryFindResource(resourceKey) as Geometry;
			if(value == null)
			{
				// Use the default flat icon as a fallback value if no fallback value was defined.
				if(fallbackValue == null)
				{
					// The default flat icon is forced to be a key, whatever flag the caller
					// passed.
					fallbackValue = GetFlatIconFallbackResourceId();
					isFallbackValueResourceKey = true;
				}

				if(isFallbackValueResourceKey)
				{
					value = Application.Current.TryFindResource(fallbackValue as string) as Geometry;
				}
				else
				{
					value = fallbackValue as Geometry;
				}
			}
			return value;
		}


		private static string GetFormattedResourceKey(string resourceKeyFormat, object arg)
		{
			string resourceKey = resourceKeyFormat;
			if(arg != null
			  && resourceKeyFormat.ContainsPlaceholders())
			{
				resourceKey = string.Format(resourceKeyFormat, arg);
			}
			return resourceKey;
		}
		private static ImageSource GetImageSourceFromResource(string resourceKey)
		{
			ImageSource imageSource = null;
			if(!string.IsNullOrWhiteSpace(resourceKey))
			{
				var resource = Application.Current.TryFindResource(resourceKey);
				// Both a bare ImageSource and an ImageBrush resource are accepted. Any other
				// resource type gives null.
				if(resource is ImageSource)
				{
					imageSource = (ImageSource)resource;
				}
				else
				{
					var imageBrush = resource as ImageBrush;
					if(imageBrush != null)
					{
						imageSource = imageBrush.ImageSource;
					}
				}
			}
			return imageSource;
		}
		/// <summary>
		/// Builds a brush from a core bitmap identified by guid, falling back to a resource key or
		/// a direct value. The brush is returned as TResource, so TResource must be ImageBrush or
		/// one of its base types to get a non-null result.
		/// </summary>
		public static TResource GetImageBrushFromCoreResources<TResource>(string guid, object fallbackValue, bool isFallbackValueResourceKey = false)
		  where TResource : class
		{
			// A null or empty guid skips the core lookup and goes straight to the fallback.
			if(!string.IsNullOrEmpty(guid))
			{
				try
				{
					var apiResourceManager = VelleVan.SiCAPIResourceManager.Instance;
					var handle = apiResourceManager.CloneCoreBitmap(guid);
					if(handle != null)
					{
						IntPtr bmpHandle = (IntPtr)handle;
						if(bmpHandle != IntPtr.Zero)
						{
							ImageBrush imageBrush = null;
							try
							{
								imageBrush = new ImageBrush(apiResourceManager.CreateBitmapSource(bmpHandle));
							}
							catch(Exception) { }

							if(imageBrush.ImageSource != null)
							{
								// The bitmap handle is released once the bitmap source has been
								// built from it.
								SiCWin32Helper.DeleteObject(bmpHandle);
								return imageBrush as TResource;
							}
						}
					}
				}
				catch(Exception) { }
			}

			if(fallbackValue != null)
			{
				if(isFallbackValueResourceKey)
				{
					return Application.Current.TryFindResource(fallbackValue) as TResource;
				}
				else
				{
					return fallbackValue as TResource;
				}
			}

			return null;
		}



		//##################################################
		// Functions to update the item info properties.
		//##################################################
		/// <summary>
		/// Updates a single adapter view model property according to the message action of the item info.
		/// </summary>
		/// <typeparam name="TItemInfo"></typeparam>
		/// <typeparam name="TAdapterVM"></typeparam>
		/// <param name="updateInfo"></param>
		/// <param name="propertyGetter"></param>
		/// <param name="propertySetter"></param>
		/// <param name="adapterVMConstructor"></param>
		public static void UpdateItemInfoProperty<TItemInfo, TAdapterVM>(TItemInfo updateInfo, Func<TAdapterVM> propertyGetter, Action<TAdapterVM> propertySetter, Func<TItemInfo, TAdapterVM> adapterVMConstructor)
		  where TItemInfo : SiSListItemInfoBase
		  where TAdapterVM : class, SiIListItemInfoAdapterViewModel
		{
			// A null update is ignored.
			if(updateInfo == null)
			{
				return;
			}

			switch(updateInfo.eMsgAction)
			{
				case SiEMessageAction.Add:
				case SiEMessageAction.Change:
					// Add always builds a new adapter and replaces the current one. Change only
					// updates an existing adapter.
					if(updateInfo.eMsgAction == SiEMessageAction.Add)
					{
						var adapterVM = adapterVMConstructor(updateInfo);
						propertySetter(adapterVM);
					}

					// Read back through the getter so a newly added adapter also receives Update.
					// This relies on the getter returning what the setter stored.
					var currentAdapterVM = propertyGetter();
					if(currentAdapterVM != null)
					{
						currentAdapterVM.Update(updateInfo);
					}
					break;

				case SiEMessageAction.Delete:
					propertySetter(null);
					break;
			}
		}
		/// <summary>
		/// Updates a collection of adapter view models according to the message actions of the item infos.
		/// </summary>
		/// <typeparam name="TItemInfo"></typeparam>
		/// <typeparam name="TAdapterVM"></typeparam>
		/// <param name="updateItems"></param>
		/// <param name="adapterVMs"></param>
		/// <param name="adapterVMConstructor"></param>
		public static void UpdateCollectionProperty<TItemInfo, TAdapterVM>(IList<TItemInfo> updateItems, IList<TAdapterVM> adapterVMs, Func<TItemInfo, TAdapterVM> adapterVMConstructor)
		  where TItemInfo : SiSListItemInfoBase
		  where TAdapterVM : class, SiIListItemInfoAdapterViewModel
		{
			if(updateItems == null
			  || updateItems.Count == 0)
			{
				return;
			}

			foreach(var itemInfo in updateItems)
			{
				// Items are applied in list order, so an Add followed by a Delete for the same
				// item in one batch leaves nothing behind.
				var matchingAdapter = FindMatchingAdapter(itemInfo, adapterVMs);

				switch(itemInfo.eMsgAction)
				{
					case SiEMessageAction.Add:
					case SiEMessageAction.Change:
						// Missing matching adapter -> add it to the list.
						if(matchingAdapter == null
						  && itemInfo.eMsgAction == SiEMessageAction.Add)
						{
							TAdapterVM adapterVM = adapterVMConstructor(itemInfo);
							adapterVMs.Add(adapterVM);

							matchingAdapter = adapterVM;
						}

						if(matchingAdapter != null)
						{
							matchingAdapter.Update(itemInfo);
						}
						break;

					case SiEMessageAction.Delete:
						if(matchingAdapter != null)
						{
							// Only the first matching adapter is removed.
							adapterVMs.Remove(matchingAdapter);
						}
						break;
				}
			}
		}
		/// <summary>
		/// Returns null if not found.
		/// </summary>
		/// <typeparam name="TItemInfo"></typeparam>
		/// <typeparam name="TAdapterVM"></typeparam>
		/// <param name="itemInfo"></param>
		/// <param name="adapters"></param>
		/// <returns></returns>
		public static TAdapterVM FindMatchingAdapter<TItemInfo, TAdapterVM>(TItemInfo itemInfo, IList<TAdapterVM> adapters)
		  where TItemInfo : SiSListItemInfoBase
		  where TAdapterVM : SiIListItemInfoAdapterViewModel
		{
			// The first match in list order wins. Null entries are skipped.
			foreach(var adapter in adapters)
			{
				if(adapter != null
				  && adapter.DoesInfoMatch(itemInfo))
				{   // That's the row !
					return adapter;
				}
			}

			return default(TAdapterVM);
		}


		/// <summary>
		/// Example: ("a", 2) gives "a - 2". "[...]" is used only when no values are passed.
		/// </summary>
		public static string GetTextFallbackValue(params object[] values)
		{
			string fallbackValue = "[...]";
			if(values != null
			  && values.Length > 0)
			{
				fallbackValue = string.Join(" - ", values);
			}

			return fallbackValue;
		}
		public static string GetIconFallbackResourceId()
		{
			return "IDI_DummyIcon32";
		}
		public static string GetFlatIconFallbackResourceId()
		{
			return "FLAT_Dummy";
		}
	}
}
