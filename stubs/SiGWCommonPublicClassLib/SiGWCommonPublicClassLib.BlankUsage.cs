// Stands in for the SiGWCommonPublicClassLib.BlankUsage namespace of the SiGWCommonPublicClassLib library: the printer settings a printing job carries.
namespace SiGWCommonPublicClassLib.BlankUsage
{
  public enum SiEPrinterPixelSize { eNotDefined, eSPS30um, eSPS50um, eSPS70um }

  public enum SiEPrintingMode { eNotDefined, eStandardStepwise, eFastStepwise, eContinuous }
}
