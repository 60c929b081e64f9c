/*
 * Batch message holding a list of SiSRestorationCreatedUpdateInfo entries; the list stays null
 * until assigned.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSRestorationCreatedUpdateData
    {
        public List<SiSRestorationCreatedUpdateInfo> aElementList;
    }
}
