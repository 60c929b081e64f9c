namespace VelleVan.Consts
{
    public enum SiEThreeStateCheckState
    {
        eTSCS_Checked,
        SELThreeStack_None,
        On,
        Off,
        Undefined,
        None,
        eTSCS_Unchecked,
        eTSCS_Undefined,
        eTSCS_Invalid,
    }
}
