namespace VelleVan.Consts
{
    /// <summary>
    /// Control that shows the list of a message box.
    /// </summary>
    public enum SiEListControlType
    {
        eListControlType_RadioButtonList,
        eListControlType_ListBox
    }
}
