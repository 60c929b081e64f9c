/*
 * Holds a stack job id and a thumbnail id, with an optional preview image that defaults to null.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    public class JobThumbnail
    {
        public string StackJobId { get; set; }

        public string ThumbnailID { get; set; }

        [DefaultValue(null)]
        public ImageSource PreviewThumbnail { get; set; }
    }
}
