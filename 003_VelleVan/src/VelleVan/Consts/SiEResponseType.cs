/*
 * Six response types run from 0 to 5; eLeftResponse (0), LEFT_MOUSE (2) and LEFT (4) are distinct
 * values.
 */
namespace VelleVan.Consts
{
    public enum SiEResponseType
    {
        eLeftResponse,
        eRightResponse,
        LEFT_MOUSE,
        RIGHT_MOUSE,
        LEFT,
        RIGHT
    }
}
