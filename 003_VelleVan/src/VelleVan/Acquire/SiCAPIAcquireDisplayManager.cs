// Stands in for the display manager of the native acquisition: keeps the display that each target's live images go to; with no camera, no image channel opens.
using System.Collections.Generic;
using VelleVan.Consts;

namespace VelleVan.Acquire
{
	/**
	 * <summary>
	 * Connects the displays of the GUI to the live image targets of the acquisition.
	 * </summary>
	 */
	public class SiCAPIAcquireDisplayManager
	{
		private static readonly SiCAPIAcquireDisplayManager _instance = new SiCAPIAcquireDisplayManager();

		private readonly Dictionary<SiEDisplayTarget, SiCImageDisplay> _displays = new Dictionary<SiEDisplayTarget, SiCImageDisplay>();

		public static SiCAPIAcquireDisplayManager Instance
		{
			get { return _instance; }
		}

		/**
		 * <summary>
		 * Connects (connect true) or disconnects the image channel of a display to the target.
		 * </summary>
		 */
		public void SetDisplays(SiEDisplayTarget target, object display, SiCImageDisplay imageDisplay, bool connect)
		{
			lock (_displays)
			{
				if (connect)
				{
					_displays[target] = imageDisplay;
				}
				else
				{
					_displays.Remove(target);
				}
			}
		}
	}
}
