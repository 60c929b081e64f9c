/*
 * Five sounds, numbered 0 to 4; NoSound is 0, the default.
 */
namespace VelleVan.Consts
{
    public enum EUserNotificationSound
    {
        NoSound,
        SoundMillingCompleted,
        SoundMillingError,
        SOUND_ERROR,
        EC_ERROR
    }
}
