/*
 * Static helpers for side-panel view models. They cover three jobs: setting up WPF collection
 * views with a filter, a sort and optional live shaping; resolving strings, images and geometries
 * from application resources, with fallbacks; and applying insert, update and remove messages to
 * adapter view models. The string and image lookups share GetFormattedResourceKey, which turns a
 * key pattern plus an argument into a resource key. Each lookup then falls back to a caller value
 * or to the fixed dummy ids at the end of the class. The update helpers rely on each adapter's
 * DoesInfoMatch and Update to locate and refresh entries.
 */
using VelleVan;
using VelleVan.Consts;
using FenraNo;
using FenraNo.Manager;
using FenraNo.Resources;
using SiCommonGUI.Helpers;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace SiCommonGUI.ViewModel.SidePanel
{
    public static class SiCSidePanelHelper
    {
        /// <summary>
        /// A null view is left untouched. Filtering and sorting are set up independently, so a view
        /// that can sort but not filter still gets its sort. Live shaping is only switched on when
        /// property names are supplied and the view reports that it can change live filtering or
        /// sorting.
        /// </summary>
        public static void InitializeCollectionView<TItem>(this ICollectionView collectionView, Func<TItem, bool> filterExpression, IEnumerable<string> filterProperties = null, IEnumerable<string> sortProperties = null) where TItem : class
        {
            if (collectionView != null && collectionView.CanFilter)
            {
                if (filterExpression != null)
                {
                    collectionView.Filter = (item =>
                    {
                        // Items of any other type are hidden, so a mixed source collection shows
                        // only TItem entries.
                        if (item is TItem typedItem)
                        {
                            return filterExpression(typedItem);
                        }

                        return false;
                    });
                }

                // Count() enumerates the sequence once more before the loop, so a one-shot
                // sequence would be consumed here. IsLiveFiltering is set only after the
                // properties are registered, so the view re-evaluates against the full property
                // list.
                if (filterProperties != null && filterProperties.Count() > 0 && collectionView is ICollectionViewLiveShaping liveFilteredView && liveFilteredView.CanChangeLiveFiltering)
                {
                    foreach (string propName in filterProperties)
                    {
                        liveFilteredView.LiveFilteringProperties.Add(propName);
                    }

                    liveFilteredView.IsLiveFiltering = true;
                }
            }

            if (collectionView != null && collectionView.CanSort)
            {
                if (collectionView is ListCollectionView listView)
                {
                    // A comparer built from the source list is used only when the source itself is
                    // an IList<TItem>; any other source falls back to the default comparer for
                    // TItem.
                    if (collectionView.SourceCollection is IList<TItem> sourceList)
                    {
                        listView.CustomSort = new FenraNo.SiCDefaultThenSourceIndexComparer<TItem>(sourceList);
                    }
                    else
                    {
                        listView.CustomSort = Comparer<TItem>.Default;
                    }
                }

                // Same shape as the live-filtering block: register property names first, then
                // enable live sorting.
                if (sortProperties != null && sortProperties.Count() > 0 && collectionView is ICollectionViewLiveShaping liveSortedView && liveSortedView.CanChangeLiveSorting)
                {
                    foreach (string propName in sortProperties)
                    {
                        liveSortedView.LiveSortingProperties.Add(propName);
                    }

                    liveSortedView.IsLiveSorting = true;
                }
            }
        }

        /// <summary>
        /// The key pattern is formatted with arg, then translated by SiCLanguageManager. The
        /// fallback chain runs only when that returns null. For example, "Label_{0}" with arg 3 is
        /// looked up as "Label_3".
        /// </summary>
        public static string GetApplicationStringResource(string resourceKeyFormat, object arg = null, string fallbackValue = null, bool isFallbackValueResourceKey = false, bool proposeDefaultText = true)
        {
            string text = GetFormattedResourceKey(resourceKeyFormat, arg);
            string value = null;
            // A blank or whitespace key skips translation entirely and goes straight to the
            // fallback chain.
            if (!string.IsNullOrWhiteSpace(text))
            {
                value = SiCLanguageManager.TranslateString(text);
            }
            if (value == null)
            {
                if (fallbackValue == null && proposeDefaultText)
                {
                    // Without an explicit fallback, arg itself becomes the visible text, e.g. arg
                    // 42 gives "42"; proposeDefaultText false leaves the text null.
                    fallbackValue = GetTextFallbackValue(arg);
                }
                if (fallbackValue != null)
                {
                    // When the fallback is a key, it is looked up in application resources; a
                    // missing entry or a non-string resource yields null rather than the key text.
                    if (isFallbackValueResourceKey)
                    {
                        value = (Application.Current.TryFindResource(fallbackValue) as string);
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
        /// The primary lookup accepts either an ImageSource or an ImageBrush resource (see
        /// GetImageSourceFromResource). A fallback is used only if that lookup yields nothing.
        /// </summary>
        public static ImageSource GetApplicationImageResource(string resourceKeyFormat, object arg = null, object fallbackValue = null, bool isFallbackValueResourceKey = false, bool proposeDefaultIcon = true)
        {
            string resourceKey = GetFormattedResourceKey(resourceKeyFormat, arg);
            ImageSource imageSourceFromResource = GetImageSourceFromResource(resourceKey);
            if (imageSourceFromResource == null)
            {
                if (fallbackValue == null && proposeDefaultIcon)
                {
                    // With no fallback given, the default icon key is used and treated as a
                    // resource key, whatever the caller passed for isFallbackValueResourceKey;
                    // proposeDefaultIcon false leaves the icon null.
                    fallbackValue = GetIconFallbackResourceId();
                    isFallbackValueResourceKey = true;
                }
                if (isFallbackValueResourceKey)
                {
                    imageSourceFromResource = GetImageSourceFromResource(fallbackValue as string);
                }
                else
                {
                    // A direct fallback that is not an ImageSource gives null.
                    imageSourceFromResource = (fallbackValue as ImageSource);
                }
            }
            return imageSourceFromResource;
        }

        /// <summary>
        /// Unlike the string and image methods, the key is used as given, with no placeholder
        /// formatting. A null fallback is always replaced by the flat dummy key, because there is
        /// no flag to turn that off.
        /// </summary>
        public static Geometry GetApplicationGeometryResource(string resourceKey, object fallbackValue = null, bool isFallbackValueResourceKey = false)
        {
            Geometry geometry = Application.Current.TryFindResource(resourceKey) as Geometry;
            if (geometry == null)
            {
                if (fallbackValue == null)
                {
                    fallbackValue = GetFlatIconFallbackResourceId();
                    isFallbackValueResourceKey = true;
                }
                if (isFallbackValueResourceKey)
                {
                    geometry = (Application.Current.TryFindResource(fallbackValue as string) as Geometry);
                }
                else
                {
                    geometry = (fallbackValue as Geometry);
                }
            }
            return geometry;
        }

        /// <summary>
        /// Formatting happens only when an argument is present and the pattern has placeholders.
        /// For example, "Icon_{0}" with "Open" gives "Icon_Open", while "Icon_{0}" with no argument
        /// is returned unchanged, braces included.
        /// </summary>
        private static string GetFormattedResourceKey(string resourceKeyFormat, object arg)
        {
            string result = resourceKeyFormat;
            if (arg != null && resourceKeyFormat.ContainsPlaceholders())
            {
                result = string.Format(resourceKeyFormat, arg);
            }
            return result;
        }

        /// <summary>
        /// Returns the resource itself if it is an ImageSource, or the brush's ImageSource if it is
        /// an ImageBrush; any other type or a missing key gives null.
        /// </summary>
        private static ImageSource GetImageSourceFromResource(string resourceKey)
        {
            ImageSource result = null;
            if (!string.IsNullOrWhiteSpace(resourceKey))
            {
                object obj = Application.Current.TryFindResource(resourceKey);
                if (obj is ImageSource)
                {
                    result = (obj as ImageSource);
                }
                else
                {
                    ImageBrush imageBrush = obj as ImageBrush;
                    if (imageBrush != null)
                    {
                        result = imageBrush.ImageSource;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The guid is resolved through SiCAPIResourceManager into a native bitmap handle, and a
        /// bitmap source built from it is wrapped in an ImageBrush. The brush is cast to TResource,
        /// so a TResource that an ImageBrush cannot be cast to yields null even on success.
        /// </summary>
        public static TResource GetImageBrushFromCoreResources<TResource>(string guid, object fallbackValue, bool isFallbackValueResourceKey = false) where TResource : class
        {
            if (!string.IsNullOrEmpty(guid))
            {
                // Any exception from the manager is swallowed, so failures fall through to the
                // fallback below.
                try
                {
                    SiCAPIResourceManager instance = SiCAPIResourceManager.Instance;
                    if (instance != null)
                    {
                        IntPtr intPtr = instance.CloneCoreBitmap(guid);
                        if (intPtr != IntPtr.Zero)
                        {
                            ImageBrush imageBrush = null;
                            try
                            {
                                imageBrush = new ImageBrush(instance.CreateBitmapSource(intPtr));
                            }
                            catch (Exception)
                            {
                            }

                            if (imageBrush.ImageSource != null)
                            {
                                // The native handle is released once the bitmap source has been
                                // built from it, before the brush is returned.
                                SiCWin32Helper.DeleteObject(intPtr);
                                return imageBrush as TResource;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // Reached when the guid is empty, the manager is absent, the handle is zero, no image
            // was produced, or an exception was caught.
            if (fallbackValue != null)
            {
                if (isFallbackValueResourceKey)
                {
                    return Application.Current.TryFindResource(fallbackValue) as TResource;
                }
                return fallbackValue as TResource;
            }
            return default(TResource);
        }

        /// <summary>
        /// Applies one message to a single adapter property through the supplied getter and setter.
        /// Actions other than INSERT, UPDATE and REMOVE are ignored.
        /// </summary>
        public static void UpdateItemInfoProperty<TItemInfo, TAdapterVM>(TItemInfo updateInfo, Func<TAdapterVM> propertyGetter, Action<TAdapterVM> propertySetter, Func<TItemInfo, TAdapterVM> adapterVMConstructor) where TItemInfo : SiSListItemInfoBase where TAdapterVM : class, SiIListItemInfoAdapterViewModel
        {
            if (updateInfo == null)
            {
                return;
            }

            switch (updateInfo.eMsgAction)
            {
                case SiEMessageAction.INSERT:
                    {
                        TAdapterVM newAdapter = adapterVMConstructor(updateInfo);
                        propertySetter(newAdapter);
                        // After an insert, the stored adapter is read back through the getter and
                        // also receives Update with the same info. This relies on the getter
                        // returning what the setter just stored.
                        goto case SiEMessageAction.UPDATE;
                    }
                case SiEMessageAction.UPDATE:
                    {
                        TAdapterVM activeAdapter = propertyGetter();
                        activeAdapter?.Update(updateInfo);
                        break;
                    }
                case SiEMessageAction.REMOVE:
                    {
                        propertySetter(null);
                        break;
                    }
            }
        }

        /// <summary>
        /// Messages are applied in list order, so an INSERT followed by a REMOVE for the same item
        /// in one batch leaves it removed. Each message targets the first adapter whose
        /// DoesInfoMatch accepts it.
        /// </summary>
        public static void UpdateCollectionProperty<TItemInfo, TAdapterVM>(IList<TItemInfo> updateItems, IList<TAdapterVM> adapterVMs, Func<TItemInfo, TAdapterVM> adapterVMConstructor) where TItemInfo : SiSListItemInfoBase where TAdapterVM : class, SiIListItemInfoAdapterViewModel
        {
            if (updateItems == null || updateItems.Count == 0)
            {
                return;
            }

            foreach (TItemInfo updateInfo in updateItems)
            {
                TAdapterVM matchingAdapter = FindMatchingAdapter(updateInfo, adapterVMs);
                switch (updateInfo.eMsgAction)
                {
                    case SiEMessageAction.INSERT:
                        {
                            // An INSERT for an item that already has an adapter does not add a
                            // duplicate and acts as a plain update.
                            if (matchingAdapter == null)
                            {
                                TAdapterVM newAdapter = adapterVMConstructor(updateInfo);
                                adapterVMs.Add(newAdapter);
                                matchingAdapter = newAdapter;
                            }
                            goto case SiEMessageAction.UPDATE;
                        }
                    case SiEMessageAction.UPDATE:
                        {
                            // An UPDATE with no matching adapter does nothing.
                            matchingAdapter?.Update(updateInfo);
                            break;
                        }
                    case SiEMessageAction.REMOVE:
                        {
                            if (matchingAdapter != null)
                            {
                                // Removes only the first matching adapter; other matches stay in
                                // the list.
                                adapterVMs.Remove(matchingAdapter);
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Linear scan that skips null entries and returns the first adapter accepting the info, or
        /// the type's default when none does.
        /// </summary>
        public static TAdapterVM FindMatchingAdapter<TItemInfo, TAdapterVM>(TItemInfo itemInfo, IList<TAdapterVM> adapters) where TItemInfo : SiSListItemInfoBase where TAdapterVM : SiIListItemInfoAdapterViewModel
        {
            foreach (TAdapterVM adapter in adapters)
            {
                if (adapter != null && adapter.DoesInfoMatch(itemInfo))
                {
                    return adapter;
                }
            }
            return default(TAdapterVM);
        }

        /// <summary>
        /// Returns "[...]" for a null or empty argument list; otherwise the values are joined with
        /// " - ", e.g. ("Tool", 7) gives "Tool - 7".
        /// </summary>
        public static string GetTextFallbackValue(params object[] values)
        {
            string text = "[...]";
            if (values != null && values.Length > 0)
            {
                text = string.Join(" - ", values);
            }
            return text;
        }

        /// <summary>
        /// Default image key used by GetApplicationImageResource when no fallback is supplied.
        /// </summary>
        public static string GetIconFallbackResourceId()
        {
            return "IDI_DummyIcon32";
        }

        /// <summary>
        /// Default geometry key used by GetApplicationGeometryResource when no fallback is
        /// supplied.
        /// </summary>
        public static string GetFlatIconFallbackResourceId()
        {
            return "FLAT_Dummy";
        }
    }
}
