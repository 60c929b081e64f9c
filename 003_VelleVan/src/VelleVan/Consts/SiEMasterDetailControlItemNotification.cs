/*
 * Four levels numbered 0 to 3, and None is the default.
 */
namespace VelleVan.Consts
{
    public enum SiEMasterDetailControlItemNotification
    {
        None,
        Normal,
        Warning,
        Error
    }
}
