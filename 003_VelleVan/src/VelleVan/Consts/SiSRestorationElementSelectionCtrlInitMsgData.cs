/*
 * Message passing a list of restoration element selection entries together with a message type;
 * the list is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSRestorationElementSelectionCtrlInitMsgData
    {
        public List<SiSRestorationElementSelectionInfo> aElementList;
        public ERestorationElementSelectionMessageType eMessageType;
    }
}
