/*
 * None is -1, so Modify is 0, Options 1, through Select 4.
 */
namespace SiCommonGUI.Controls.Enums;

public enum SiEThumbnailBarViewOptions
{
    None = -1,
    Modify,
    Options,
    Filter,
    AddArea,
    Select,
}
