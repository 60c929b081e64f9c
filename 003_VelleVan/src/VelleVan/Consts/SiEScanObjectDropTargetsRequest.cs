/*
 * Drop-target requests run from 0 to 8. UPDATE is the default 0, and CLEAR (1), Clear (5) and
 * SI_SO_DND_LIST_REQ_CLEAR (7) are distinct.
 */
namespace VelleVan.Consts
{
    public enum SiEScanObjectDropTargetsRequest
    {
        SESCANOBJECTDROPTARGETS_UPDATE,
        SESCANOBJECTDROPTARGETS_CLEAR,
        SESCANOBJECTDROPTARGETS_REQUEST,
        Clone,
        Delete,
        Clear,
        SI_SO_DND_LIST_REQ_PART,
        SI_SO_DND_LIST_REQ_CLEAR,
        SI_SO_DND_LIST_REQ_FULL
    }
}
