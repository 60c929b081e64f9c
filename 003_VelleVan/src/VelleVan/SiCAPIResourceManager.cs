// Stands in for the core's resource table: keeps the strings and bitmaps the GUI merges or sets, in one resource dictionary.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace VelleVan
{
    /**
     * <summary>
     * The resources the core and the GUI share: strings by their id and bitmaps by their GUID, in
     * one resource dictionary that the application merges into its own.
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

        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateBitmap(int width, int height, uint planes, uint bitsPerPixel, byte[] bits);

        public bool IsInited()
        {
            return _resources != null;
        }

        public void InitInstance()
        {
            _resources = new ResourceDictionary();
        }

        /**
         * <summary>
         * The shared resources; a string set later shows in it too.
         * </summary>
         */
        public ResourceDictionary GetResourceDictionary()
        {
            return _resources;
        }

        /**
         * <summary>
         * Takes the entries of the dictionary over, replacing those of the same key; with clear
         * the others go first, with onlyStrings only the strings are taken.
         * </summary>
         */
        public void Merge(ResourceDictionary resources, bool clear, bool onlyStrings)
        {
            if (clear)
            {
                _resources.Clear();
            }
            foreach (object key in resources.Keys)
            {
                if (!onlyStrings || resources[key] is string)
                {
                    _resources[key] = resources[key];
                }
            }
        }

        public void SetCoreString(string id, string text)
        {
            _resources[id] = text;
        }

        /**
         * <summary>
         * The bitmap of the GUID; null when there is none.
         * </summary>
         */
        public BitmapSource FindCoreBitmap(string guid)
        {
            return _resources[guid] as BitmapSource;
        }

        /**
         * <summary>
         * A GDI bitmap with the pixels of the bitmap of the GUID, IntPtr.Zero when there is none;
         * the caller deletes it with DeleteObject.
         * </summary>
         */
        public IntPtr CloneCoreBitmap(string guid)
        {
            BitmapSource bitmap = FindCoreBitmap(guid);
            if (bitmap == null)
            {
                return IntPtr.Zero;
            }
            BitmapSource pixels = new FormatConvertedBitmap(bitmap, PixelFormats.Bgra32, null, 0);
            byte[] bits = new byte[pixels.PixelWidth * 4 * pixels.PixelHeight];
            pixels.CopyPixels(bits, pixels.PixelWidth * 4, 0);
            return CreateBitmap(pixels.PixelWidth, pixels.PixelHeight, 1, 32, bits);
        }

        public BitmapSource CreateBitmapSource(IntPtr hBitmap)
        {
            return Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        public WriteableBitmap CreateWritableBitmap(string guid)
        {
            return new WriteableBitmap(FindCoreBitmap(guid));
        }

        /**
         * <summary>
         * Copies the pixels of the bitmap of the GUID into the writable bitmap made from it.
         * </summary>
         */
        public void UpdateWritableBitmap(string guid, WriteableBitmap bitmap)
        {
            BitmapSource pixels = new FormatConvertedBitmap(FindCoreBitmap(guid), bitmap.Format, null, 0);
            int stride = bitmap.BackBufferStride;
            byte[] bits = new byte[stride * bitmap.PixelHeight];
            pixels.CopyPixels(bits, stride, 0);
            bitmap.WritePixels(new Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight), bits, stride, 0);
        }
    }
}
