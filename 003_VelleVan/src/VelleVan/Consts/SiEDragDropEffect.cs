/*
 * Sequential values, not bits; All is 0 and cannot be combined.
 */
namespace VelleVan.Consts
{
    public enum SiEDragDropEffect
    {
        All,
        Copy,
        Link,
        Move,
        None,
        Scroll
    }
}
