/*
 * ActivateElement is 0, the default, SetCamera is 1 and Zoom is 2.
 */
namespace VelleVan.Consts
{
    public enum EWorkflowMessageMapCAD
    {
        ActivateElement,
        SetCamera,
        Zoom
    }
}
