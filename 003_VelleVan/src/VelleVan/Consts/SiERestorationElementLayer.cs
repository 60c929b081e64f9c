namespace VelleVan.Consts
{
    /// <summary>
    /// 0 is the "no change" value of the view model updates.
    /// </summary>
    public enum SiERestorationElementLayer
    {
        SiERESTORATIONELEMENTLAYERNONE,
        Frame,
        Framework,
        Inner,
        Overall,
        Bottom,
        Connector,
        Veneer,
        CENTER,
        TOP,
        TOP_CENTER,
        BOTTOM,
        BASE,
        Layer1,
        ERL_ELEMENT,
        Base,
        None = SiERESTORATIONELEMENTLAYERNONE
    }
}
