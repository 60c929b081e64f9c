// Stands in for the core's HID device manager: registers the window for the raw input of 3D mice and hands that input to the main scene; the core's device evaluation is not rebuilt.
using System;
using System.Runtime.InteropServices;
using VelleVan.Consts;

namespace VelleVan
{
	/**
	 * <summary>
	 * The core's HID support: the raw input of the multi-axis controllers (a 3D mouse) that
	 * reaches the main window goes to the main scene of the core.
	 * </summary>
	 */
	public class SiCAPIHIDDeviceManager
	{
		private const int WM_INPUT = 0x00FF;
		private const uint RID_HEADER = 0x10000005;
		private const uint RIM_TYPEHID = 2;

		private static readonly SiCAPIHIDDeviceManager _instance = new SiCAPIHIDDeviceManager();

		private IntPtr _window;

		[StructLayout(LayoutKind.Sequential)]
		private struct RAWINPUTDEVICE
		{
			public ushort usUsagePage;
			public ushort usUsage;
			public uint dwFlags;
			public IntPtr hwndTarget;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct RAWINPUTHEADER
		{
			public uint dwType;
			public uint dwSize;
			public IntPtr hDevice;
			public IntPtr wParam;
		}

		[DllImport("user32")]
		private static extern bool RegisterRawInputDevices(RAWINPUTDEVICE[] devices, uint numDevices, uint size);

		[DllImport("user32")]
		private static extern uint GetRawInputData(IntPtr rawInput, uint command, out RAWINPUTHEADER header, ref uint size, uint headerSize);

		public static SiCAPIHIDDeviceManager Instance
		{
			get { return _instance; }
		}

		/**
		 * <summary>
		 * Registers the window for the raw input of the multi-axis controllers (usage page 1,
		 * usage 8); true once a window is registered.
		 * </summary>
		 */
		public bool Connect(IntPtr window)
		{
			RAWINPUTDEVICE[] devices = { new RAWINPUTDEVICE { usUsagePage = 1, usUsage = 8, hwndTarget = window } };
			if (RegisterRawInputDevices(devices, 1, (uint)Marshal.SizeOf(typeof(RAWINPUTDEVICE))))
			{
				_window = window;
			}
			return _window != IntPtr.Zero;
		}

		/**
		 * <summary>
		 * Raw input is evaluated from a successful Connect on.
		 * </summary>
		 */
		public bool IsDataEvaluationActive()
		{
			return _window != IntPtr.Zero;
		}

		/**
		 * <summary>
		 * Hands the raw input of a HID device (the WM_INPUT message) to the main scene; true:
		 * handled. The input of a keyboard or mouse stays with Windows. The flags (1: touch
		 * locked) tell the core's device evaluation the state of the GUI.
		 * </summary>
		 */
		public bool OnRawInput(IntPtr wParam, IntPtr lParam, uint flags)
		{
			uint size = (uint)Marshal.SizeOf(typeof(RAWINPUTHEADER));
			if (GetRawInputData(lParam, RID_HEADER, out RAWINPUTHEADER header, ref size, size) == uint.MaxValue || header.dwType != RIM_TYPEHID)
			{
				return false;
			}
			SiCAPIUserInterfaceManager.Instance.DispatchPostMessage(ED3DImageScenes.eD3DIS_Main, WM_INPUT, wParam, lParam);
			return true;
		}
	}
}
