/*
 * Holds a date and time as six separate integer fields, each starting at zero, plus a wrapper that
 * owns one such instance.
 */
using System;

namespace VelleVan.Consts
{
  #region SiSPortalComDateTimeInfo
  [Serializable()]
  public class SiSPortalComDateTimeInfo
  {
    #region				Fields
    public int m_iYear = 0;
    public int m_iMonth = 0;
    public int m_iDay = 0;
    public int m_iHour = 0;
    public int m_iMinute = 0;
    public int m_iSecond = 0;
    #endregion			//Fields
  } // class SiSPortalComDateTimeInfo
  #endregion			//SiSPortalComDateTimeInfo



  [Serializable()]
  public class SiSPortalComDateTime
  {
    /// <summary>
    /// Readonly fixes only the reference; the six fields stay writable.
    /// </summary>
    public readonly SiSPortalComDateTimeInfo infoDateTime = new SiSPortalComDateTimeInfo();
  }
}
