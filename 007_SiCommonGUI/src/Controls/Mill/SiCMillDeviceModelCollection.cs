/*
 * Looks up mill device models in the selectable collection by their serial number.
 */
namespace SiCommonGUI.Controls.Mill
{
  using System;
  using VelleVan.Consts;
  using FenraNo.Base;

  public class SiCMillDeviceModelCollection : SiCSelectableItemsNotifyObject<SiCMillDeviceModel>
  {
    /// <summary>
    /// Scans from the end and skips null entries. With duplicate serial numbers the last match
    /// wins, and no match returns null.
    /// </summary>
    internal SiCMillDeviceModel GetDevice(UInt32 serialNumber)
    {
      for (int i = Items.Count - 1; i >= 0; --i)
      {
        SiCMillDeviceModel info = Items[i];
        if ((info != null) && (info.SerialNumber == serialNumber))
        {
          return info;
        }
      }
      return null;
    }
  }
}
