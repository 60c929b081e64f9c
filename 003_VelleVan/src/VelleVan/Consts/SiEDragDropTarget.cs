/*
 * Two targets: None is 0 and eDDT_MainWindow is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEDragDropTarget
    {
        None,
        eDDT_MainWindow
    }
}
