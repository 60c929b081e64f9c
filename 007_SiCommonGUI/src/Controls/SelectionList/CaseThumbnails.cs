/*
 * Holds one case's identifier with upper and lower jaw image sources and their GUID strings, as
 * plain settable properties with no logic.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace SiCommonGUI.Controls.SelectionList
{
    public class CaseThumbnails
    {
        public string CaseId { get; set; }

        /// <summary>
        /// Upper jaw image source
        /// </summary>
        [DefaultValue(null)]
        public ImageSource UpperJaw { get; set; }

        /// <summary>
        /// DefaultValue is only metadata for designers and serializers; it does not set the
        /// property.
        /// </summary>
        [DefaultValue(null)]
        public string UpperJawGUID { get; set; }

        /// <summary>
        /// Lower jaw image source
        /// </summary>
        [DefaultValue(null)]
        public ImageSource LowerJaw { get; set; }

        [DefaultValue(null)]
        public string LowerJawGUID { get; set; }
    }

}
