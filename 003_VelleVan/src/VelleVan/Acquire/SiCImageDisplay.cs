// Stands in for the image channel of the native acquisition that one display shows: the core opens it while it streams live images.
namespace VelleVan.Acquire
{
	/**
	 * <summary>
	 * Image channel of one acquisition display; open while the core streams live images into it.
	 * </summary>
	 */
	public class SiCImageDisplay
	{
		public bool IsOpen { get; internal set; }
	}
}
