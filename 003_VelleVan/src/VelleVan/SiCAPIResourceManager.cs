using System;
using System.Collections;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace VelleVan
{
    /**
     * <summary>
     * Resources of the core: strings by id and bitmaps by GUID. The GUI merges its core resource
     * dictionaries into them, sets strings, and takes bitmaps as GDI bitmaps (the caller deletes
     * the handle), as bitmap sources, or as writable bitmaps that it updates in place.
     * </summary>
     */
    public class SiCAPIResourceManager
    {
        private static readonly SiCAPIResourceManager _instance = new SiCAPIResourceManager();

        private ResourceDictionary _resources;

        public static SiCAPIResourceManager Instance
        {
            get { return _instance; }
        }

        public bool IsInited()
        {
            return _resources != null;
        }

        public void InitInstance()
        {
            _resources = new ResourceDictionary();
        }

        public ResourceDictionary GetResourceDictionary()
        {
            return _resources;
        }

        public void SetCoreString(string id, string value)
        {
            _resources[id] = value;
        }

        /**
         * <summary>
         * Takes the entries of the dictionary (only its strings with onlyStrings); an entry that
         * the core has already is replaced only with replaceExisting.
         * </summary>
         */
        public void Merge(ResourceDictionary resources, bool replaceExisting, bool onlyStrings)
        {
            foreach (DictionaryEntry entry in resources)
            {
                if ((!onlyStrings || entry.Value is string) && (replaceExisting || !_resources.Contains(entry.Key)))
                {
                    _resources[entry.Key] = entry.Value;
                }
            }
        }

        /**
         * <summary>
         * The core's bitmap of the GUID; null when the core has none.
         * </summary>
         */
        public BitmapSource FindCoreBitmap(string guid)
        {
            return _resources[guid] as BitmapSource;
        }

        /**
         * <summary>
         * A GDI bitmap copied from the core's bitmap of the GUID, which the caller deletes;
         * IntPtr.Zero when the core has none.
         * </summary>
         */
        public IntPtr CloneCoreBitmap(string guid)
        {
            BitmapSource source = FindCoreBitmap(guid);
            if (source == null)
            {
                return IntPtr.Zero;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                BmpBitmapEncoder encoder = new BmpBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(source));
                encoder.Save(stream);
                using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream))
                {
                    return bitmap.GetHbitmap();
                }
            }
        }

        public BitmapSource CreateBitmapSource(IntPtr hBitmap)
        {
            return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        public WriteableBitmap CreateWritableBitmap(string guid)
        {
            BitmapSource source = FindCoreBitmap(guid);
            return source == null ? null : new WriteableBitmap(source);
        }

        /**
         * <summary>
         * Copies the core's bitmap of the GUID into the writable bitmap of its size.
         * </summary>
         */
        public void UpdateWritableBitmap(string guid, WriteableBitmap bitmap)
        {
            BitmapSource source = FindCoreBitmap(guid);
            if (source == null)
            {
                return;
            }
            FormatConvertedBitmap converted = new FormatConvertedBitmap(source, bitmap.Format, null, 0);
            int stride = (bitmap.PixelWidth * bitmap.Format.BitsPerPixel + 7) / 8;
            byte[] pixels = new byte[stride * bitmap.PixelHeight];
            converted.CopyPixels(pixels, stride, 0);
            bitmap.WritePixels(new Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight), pixels, stride, 0);
        }
    }
}
