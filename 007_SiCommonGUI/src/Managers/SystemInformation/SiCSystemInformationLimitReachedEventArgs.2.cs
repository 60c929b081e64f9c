/*
 * Carries a crossed limit: the property, its value and type, the limit value, its unit and its
 * direction.
 */
using System;

namespace SiCommonGUI.Managers.SystemInformation
{
  public class SiCSystemInformationLimitReachedEventArgs : EventArgs
  {
    public enum LimitType
    {
      LowerLimit = -1,
      NoLimit = 0,
      UpperLimit = 1,
    };
    /// <summary>
    /// new LimitType() is the enum's zero value, NoLimit.
    /// </summary>
    public LimitType limitType = new LimitType();
    public string property = "";
    public string value = "";
    public string type = "";
    public string limitValue = "";
    public string unit = "";
  }
}
