/*
 * Delegate type for handlers that receive a sender and SiCUiLockChangedEventArgs.
 */
using System.Windows;

namespace SiCommonGUI.Events
{
#pragma warning disable 1591
    public delegate void UiLockChangedEventHandler(object sender, SiCUiLockChangedEventArgs e);
#pragma warning restore 1591
}
