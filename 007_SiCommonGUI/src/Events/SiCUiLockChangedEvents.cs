/*
 * Handler signature for events reporting a change of the UI lock.
 */
namespace SiCommonGUI.Events
{
    using SiCommonGUI.Managers;
    public delegate void UiLockChangedEventHandler(object sender, SiCUiLockChangedEventArgs e);
}
