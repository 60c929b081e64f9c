/*
 * Twenty-one cursor shapes with the values 0 to 20 in declaration order, running from
 * AdvCur_Default to AdvCur_CCT.
 */
namespace VelleVan.Consts
{
    public enum SiEAdvancedCursorShapes
    {
        /// <summary>
        /// AdvCur_Default is 0, the value of any field of this type that was never set.
        /// </summary>
        AdvCur_Default,
        AdvCur_Arrow,
        AdvCur_Hourglass,
        AdvCur_Appstarting,
        AdvCur_Hand,
        AdvCur_Uparrow,
        AdvCur_Cross,
        AdvCur_Notallowed,
        AdvCur_Help,
        AdvCur_IBeam,
        AdvCur_SizeAll,
        AdvCur_SizeNWSE,
        AdvCur_SizeNESW,
        AdvCur_SizeWE,
        AdvCur_SizeNS,
        AdvCur_Plus,
        AdvCur_Minus,
        AdvCur_Smooth,
        AdvCur_3D,
        AdvCur_Autoform3D,
        AdvCur_CCT
    }
}
