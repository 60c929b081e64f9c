/*
 * Upload end results run from 0 to 2: UNKNOWN is 0, SUCCEEDED is 1, and FAILED is 2.
 */
namespace VelleVan.Consts
{
    public enum SiEPortalUploadEndedEvent
    {
        SI_PORTAL_UPLOAD_ENDED_EVENT_UNKNOWN,
        SI_PORTAL_UPLOAD_ENDED_EVENT_SUCCEEDED,
        SI_PORTAL_UPLOAD_ENDED_EVENT_FAILED
    }
}
