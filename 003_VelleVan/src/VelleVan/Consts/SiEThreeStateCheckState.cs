namespace VelleVan.Consts
{
    /// <summary>
    /// A three-state check. On, Off and Undefined are the other names of eTSCS_Checked,
    /// eTSCS_Unchecked and eTSCS_Undefined; None and eTSCS_Invalid, like SELThreeStack_None, leave
    /// the state unset.
    /// </summary>
    public enum SiEThreeStateCheckState
    {
        eTSCS_Checked,
        SELThreeStack_None,
        eTSCS_Unchecked,
        eTSCS_Undefined,
        On = eTSCS_Checked,
        Off = eTSCS_Unchecked,
        Undefined = eTSCS_Undefined,
        None = SELThreeStack_None,
        eTSCS_Invalid = SELThreeStack_None
    }
}
