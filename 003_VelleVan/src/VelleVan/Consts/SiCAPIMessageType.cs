/*
 * Declares the serializable payload classes for portal date-time messages. The GUI payload carries
 * only a date-time value, while the WFA payload also carries an event code giving the request's
 * state.
 */
using System;
using System.Runtime.InteropServices;
using VelleVan.Consts;
using static System.Runtime.InteropServices.Marshal;

namespace VelleVan.Consts
{
  #region SiSMessageGUIPortalDateTime
  [Serializable()]
  public class SiSMessageGUIPortalDateTimeData : SiSPortalItemInfoBase
  {
    #region				Fields
    public SiSPortalComDateTimeInfo m_infoDateTime;
    #endregion			//Fields
  }

  /// <summary>
  /// ePDT_None is -1, so an unassigned event field reads 0, which is ePDT_Requested rather than
  /// None.
  /// </summary>
  public enum SiEPortalDateTimeEvent
  {
    ePDT_None = -1,
    ePDT_Requested = 0,
    ePDT_Received = 1,
    ePDT_ReceiveFailed = 2
  }
  #endregion			//SiSMessageGUIPortalDateTime

  #region SiSMessageWFAPortalDateTime
  [Serializable()]
  public class SiSMessageWFAPortalDateTimeData : SiSPortalItemInfoBase
  {
    #region				Fields
    public SiEPortalDateTimeEvent m_ePortalDateTimeEvent;
    public SiSPortalComDateTimeInfo m_infoDateTime;
    #endregion			//Fields
  } // SiSMessageWFAPortalDateTimeData
  #endregion			//SiSMessageWFAPortalDateTime

} //end of namespace VelleVan.Consts
