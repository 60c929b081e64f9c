/*
 * Two enums: a bottom wish of do nothing, close or open, and an arrow direction.
 */
namespace SiCommonGUI.Controls.BackgroundExtensions.Controller;

public enum SiEBackgroundExtensionBottomWish
{
    DoNothing,
    Close,
    Open
}

public enum SiETransformationButtonArrow { Up, Down }
