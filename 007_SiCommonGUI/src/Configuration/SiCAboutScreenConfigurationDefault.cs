/*
 * Default About screen settings: a fixed hyperlink and label, no version number or revision added,
 * the version info grid button shown and the demo tag not left-aligned. Every member is virtual so
 * a product can override it.
 */
namespace SiCommonGUI.Configuration
{
    public class SiCAboutScreenConfigurationDefault : SiIAboutScreenConfiguration
    {
        public virtual string HyperLinkUri => "http://www.vendor.example";

        public virtual bool AddVersionNumberToUri => false;

        public virtual string HyperLinkLabel => "www.vendor.example";

        public virtual bool AddVersionRevisionToExtendedInformation => false;

        public virtual bool ShowVersionInfoGridButton => true;

        public virtual bool DemoTagHorizontalAlignmentLeft => false;
    }
}
