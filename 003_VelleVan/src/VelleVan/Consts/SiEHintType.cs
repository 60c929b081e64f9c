/*
 * Six types numbered 0 to 5; Graphic is the default, enumUndefined 5.
 */
namespace VelleVan.Consts
{
    public enum SiEHintType
    {
        Graphic,
        Text,
        Text_Graphic,
        enumGraphicalText,
        enumText,
        enumUndefined
    }
}
