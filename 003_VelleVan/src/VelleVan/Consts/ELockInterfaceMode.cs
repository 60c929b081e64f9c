namespace VelleVan.Consts
{
    /// <summary>
    /// Whether the GUI is locked; the unlocked names are one value, NoLocking.
    /// </summary>
    public enum ELockInterfaceMode
    {
        NoLocking,
        UnLocked = NoLocking,
        e_Unlock = NoLocking,
        eLIM_LOCK,
        ON = eLIM_LOCK,
        ELIM_ACQUIRE
    }
}
