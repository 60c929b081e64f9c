/*
 * Response to an instruments change: the action, the button type, the chosen left and right bur
 * ids and the mill context key. It has no base class, so it has no enable, select or visible
 * flags.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSInstrumentsChangeResponseData
    {
        public SiENewMillChangeResponseAction eAction;
        public SiENewMillSelectionListButtonType eButtonType;
        public int iSelectedLeftBurID;
        public int iSelectedRightBurID;
        public SiCNewMillContextKey keyContext;
    }
}
