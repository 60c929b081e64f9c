using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Looks up image resources by name and returns them as a brush or as a source, whichever is
    /// asked for.
    /// </summary>
    public static class SiCResourceHelper
    {
        /// <summary>
        /// Gets the ImageBrush for the given resource name 
        /// </summary>
        /// <param name="resName">The resource name to find. Must be unique</param>
        /// <returns>The ImageBrush if it could be found / loeaded</returns>
        public static ImageBrush FindImageBrush(string resName)
        {
           // TryFindResource returns null instead of throwing when the name is unknown, and that
           // null falls through to the null result.
           object foundRes=  Application.Current.TryFindResource(resName);
            // A stored brush is returned as it is, while a bare image source is wrapped in a new
            // brush on each call.
            if(foundRes is ImageBrush)
            {
                return (ImageBrush)foundRes;
            }
            if(foundRes is ImageSource)
            {
                return new ImageBrush((ImageSource)foundRes);
            }
            return null;
        }
        /// <summary>
        /// Gets the ImageSource for the given resource name 
        /// </summary>
        /// <param name="resName">The resource name to find. Must be unique</param>
        /// <returns>The ImageSource if it could be found / loeaded</returns>
        public static ImageSource FindImageSource(string resName)
        {
            object foundRes = Application.Current.TryFindResource(resName);
            if (foundRes is ImageSource)
            {
                return (ImageSource)foundRes;
            }
            if (foundRes is ImageBrush)
            {
                return ((ImageBrush)foundRes).ImageSource;
            }
            return null;
        }
    }
}
