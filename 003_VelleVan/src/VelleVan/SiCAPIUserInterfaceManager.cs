// Stands in for the core's user interface manager: registers the GUI's callbacks for the core's calls, keeps the 3D image scenes it creates (stand-ins that draw nothing) and hands window messages to them.
using System;
using System.Collections.Generic;
using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The core's user interface: the calls of the core that the GUI's delegates take.
	 * </summary>
	 */
	public class SiCAPIUserInterfaceManager
	{
		private static readonly SiCAPIUserInterfaceManager _instance = new SiCAPIUserInterfaceManager();

		private readonly Dictionary<ED3DImageScenes, SiCAPID3DImageScene> _scenes = new Dictionary<ED3DImageScenes, SiCAPID3DImageScene>();

		public static SiCAPIUserInterfaceManager Instance
		{
			get { return _instance; }
		}

		public bool RegisterDelegate(SiCAPIShowUserNotificationCallback.Delegate theDelegate)
		{
			return SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIShowUserNotificationCallback)).Register(theDelegate);
		}

		public void UnregisterDelegate(SiCAPIShowUserNotificationCallback.Delegate theDelegate)
		{
			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIShowUserNotificationCallback)).Unregister(theDelegate);
		}

		public bool RegisterDelegate(SiCAPIGetSystemInformationManagerValueCallback.Delegate theDelegate)
		{
			return SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIGetSystemInformationManagerValueCallback)).Register(theDelegate);
		}

		public void UnregisterDelegate(SiCAPIGetSystemInformationManagerValueCallback.Delegate theDelegate)
		{
			SiCAPIMessageManager.Instance.GetHandler(typeof(SiCAPIGetSystemInformationManagerValueCallback)).Unregister(theDelegate);
		}

		/**
		 * <summary>
		 * Creates the scene on the window; it replaces an earlier scene of the same id.
		 * </summary>
		 */
		public SiCAPID3DImageScene CreateD3DImageScene(ED3DImageScenes scene, IntPtr window, string name, int width, int height)
		{
			_scenes[scene] = new SiCAPID3DImageScene(width, height);
			return _scenes[scene];
		}

		/**
		 * <summary>
		 * The scene of the id; null before it is created.
		 * </summary>
		 */
		public SiCAPID3DImageScene GetD3DImageScene(ED3DImageScenes scene)
		{
			SiCAPID3DImageScene imageScene;
			_scenes.TryGetValue(scene, out imageScene);
			return imageScene;
		}

		/**
		 * <summary>
		 * Hands the window message to the scene and returns its answer; zero, handled, when there
		 * is no scene.
		 * </summary>
		 */
		public IntPtr DispatchSendMessage(ED3DImageScenes scene, int message, IntPtr wParam, IntPtr lParam)
		{
			return GetD3DImageScene(scene)?.Dispatch(message, wParam, lParam) ?? IntPtr.Zero;
		}

		public void DispatchPostMessage(ED3DImageScenes scene, int message, IntPtr wParam, IntPtr lParam)
		{
			DispatchSendMessage(scene, message, wParam, lParam);
		}

		/**
		 * <summary>
		 * The spaceball moves a scene that exists.
		 * </summary>
		 */
		public bool IsSpaceballActive(ED3DImageScenes scene)
		{
			return GetD3DImageScene(scene) != null;
		}
	}
}
