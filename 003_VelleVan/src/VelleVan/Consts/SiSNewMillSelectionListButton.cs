/*
 * Item info carrying only the type of a selection list button.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSNewMillSelectionListButton : SiSItemInfoBase
    {
        public SiENewMillSelectionListButtonType eButtonType;
    }
}
