namespace VelleVan.Consts
{
    /// <summary>
    /// Single or multiple selection in a selection list of the mill.
    /// </summary>
    public enum SiENewMillSelectionListType
    {
        MILL_SELECTION_LIST_TYPE_SINGLE,
        MILL_SELECTION_LIST_TYPE_MULTI
    }
}
