/*
 * Eight locations, numbered 0 to 7 in order, from EntrySelection 0 to StackMill 7.
 */
namespace VelleVan.Consts
{
    public enum ED3DImageSceneLocations
    {
        EntrySelection,
        Acquisition,
        Margin,
        Restoration,
        Treatment,
        Mill,
        StackDesign,
        StackMill
    }
}
