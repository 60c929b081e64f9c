namespace VelleVan.Consts
{
    /// <summary>
    /// Sort order of a selection list.
    /// </summary>
    public enum SiESelectionListSortType
    {
        eST_None,
        eST_Ascending,
        eST_Descending
    }
}
