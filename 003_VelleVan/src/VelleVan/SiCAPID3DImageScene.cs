// Stands in for a 3D image scene of the native renderer: keeps its size and the locations of its render areas, asks the GUI to render after each change, and draws nothing.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using VelleVan.Consts;
using VelleVan.Types;

namespace VelleVan
{
    /**
     * <summary>
     * A 3D image scene that the renderer draws into a Direct3D surface, which the GUI shows.
     * </summary>
     */
    public class SiCAPID3DImageScene
    {
        public delegate IntPtr SetCurorShapeDelegate(SiEAdvancedCursorShapes shape);
        public delegate bool RenderNotifyDelegate();
        public delegate IntPtr SetCaptureDelegate(IntPtr capture);
        public delegate IntPtr GetCaptureDelegate();
        public delegate IntPtr SetFocusDelegate(IntPtr focus);
        public delegate IntPtr GetFocusDelegate();
        public delegate bool GetClientRectDelegate(IntPtr hwnd, ref RECT rc);
        public delegate int GetROIListDelegate(IntPtr hwnd, ref IntPtr coordArray);
        public delegate bool Get3DImageSceneLocationDelegate(ED3DImageSceneLocations imageSceneLocation, ref RECT rc);
        public delegate void TrackMouseEventOnLeaveDelegate();
        public delegate bool SetCursorPositionDelegate(int x, int y);
        public delegate bool GetCursorPositionDelegate(out int x, out int y);

        private readonly Dictionary<Type, Delegate> _callbacks = new Dictionary<Type, Delegate>();
        private readonly Dictionary<ED3DImageSceneLocations, RECT> _locations = new Dictionary<ED3DImageSceneLocations, RECT>();
        private readonly Stopwatch _fpsWatch = Stopwatch.StartNew();
        private int _frames;
        private float _fps;
        private bool _renderingInitiated = true;

        public SiCAPID3DImageScene(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        /**
         * <summary>
         * The callback of its delegate type replaces an earlier one of that type.
         * </summary>
         */
        public void RegisterDelegate(Delegate callback)
        {
            _callbacks[callback.GetType()] = callback;
        }

        /**
         * <summary>
         * The surface the scene is drawn into; the stand-in has none, so its handle is zero.
         * </summary>
         */
        public SafeHandle GetRenderTargetSurface()
        {
            return new SurfaceHandle();
        }

        /**
         * <summary>
         * True from a change of the scene until the next render.
         * </summary>
         */
        public bool IsRenderingInitiated()
        {
            return _renderingInitiated;
        }

        public bool IsNewFrameAvailable()
        {
            return _renderingInitiated;
        }

        /**
         * <summary>
         * Renders a frame of the scene's size; false, as nothing is drawn.
         * </summary>
         */
        public bool Render(ref int width, ref int height, ref float fps)
        {
            _renderingInitiated = false;
            _frames++;
            width = Width;
            height = Height;
            fps = CalcFPS();
            return false;
        }

        /**
         * <summary>
         * The renders per second, counted over at least a second.
         * </summary>
         */
        public float CalcFPS()
        {
            if (_fpsWatch.Elapsed.TotalSeconds >= 1.0)
            {
                _fps = (float)(_frames / _fpsWatch.Elapsed.TotalSeconds);
                _frames = 0;
                _fpsWatch.Restart();
            }
            return _fps;
        }

        public void SetLocation(ED3DImageSceneLocations location, ref RECT area)
        {
            _locations[location] = area;
            Invalidate();
        }

        /**
         * <summary>
         * Takes a window message of the GUI: a resize gives the new size (width in the low word of
         * lParam, height in the high word); any message asks for a new frame. Zero: handled.
         * </summary>
         */
        public IntPtr Dispatch(int message, IntPtr wParam, IntPtr lParam)
        {
            if (message == (int)EWindowMessages.WM_RESIZE)
            {
                Width = (int)lParam & 0xFFFF;
                Height = ((int)lParam >> 16) & 0xFFFF;
            }
            Invalidate();
            return IntPtr.Zero;
        }

        /**
         * <summary>
         * Starts a new frame and asks the GUI through its callback to render it.
         * </summary>
         */
        private void Invalidate()
        {
            _renderingInitiated = true;
            Delegate renderNotify;
            if (_callbacks.TryGetValue(typeof(RenderNotifyDelegate), out renderNotify))
            {
                ((RenderNotifyDelegate)renderNotify)();
            }
        }

        private class SurfaceHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            public SurfaceHandle() : base(true)
            {
            }

            protected override bool ReleaseHandle()
            {
                return true;
            }
        }
    }
}
