/*
 * There are two preset states: eCstmzd is 0 and the default, and eNOT_SET is 1.
 */
namespace VelleVan.Consts
{
    public enum SiEPresetState
    {
        eCstmzd,
        eNOT_SET
    }
}
