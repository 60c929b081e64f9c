/*
 * Receives native portal date-time messages through a pointer callback, stores a copy of each, and
 * raises the converted managed payload as an event.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using VelleVan;
using VelleVan.Consts;
using static System.String;
using static System.Runtime.InteropServices.Marshal;

namespace VelleVan {
  public class SiCAPIMessageGUIPortalDateTimeLevel2
    : SiCAPIMessageHandler<VelleVan.Consts.SiSMessageGUIPortalDateTimeData>
  {
    protected override unsafe Delegate CreateProxy() {
      return new MsgProxy(this.proxy);
    }

    protected virtual unsafe void proxy(SiCRTMessageGUIPortalDateTimeLevel2* rMessage) {
      try {
        SiCRTPortalDateTimeModule.CopyMessage((SiCRTMessageGUIPortalDateTimeLevel2*)this.m_pMessage, rMessage);
        // Reads from the incoming pointer, not the stored copy; the qualified name picks the
        // managed class over the same-named global-namespace struct.
        VelleVan.Consts.SiSMessageGUIPortalDateTimeData e = SiCRTPortalDateTimeModule.FromValues(SiCRTPortalDateTimeModule.Values(SiCRTPortalDateTimeModule.Data(rMessage)));
        this.raise_MessageArrived(e);
      } catch (Exception exception) {
        Debug.WriteLine(exception);
        OnError(exception);
      }
    }

    public unsafe delegate void MsgProxy(SiCRTMessageGUIPortalDateTimeLevel2* rMessage);
  }
}
