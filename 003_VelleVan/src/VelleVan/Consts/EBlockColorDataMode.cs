/*
 * Six modes, numbered in declaration order from ColorString 0 to BlockColor 5.
 */
namespace VelleVan.Consts
{
    public enum EBlockColorDataMode
    {
        ColorString,
        InfoStruct,
        ShadeColors,
        Text,
        SupportedBlockShades,
        BlockColor
    }
}
