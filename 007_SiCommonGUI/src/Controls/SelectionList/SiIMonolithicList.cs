/*
 * Two parameterless calls telling a list when an update starts and completes.
 */
namespace SiCommonGUI.Controls.SelectionList;

public interface SiIMonolithicList
{
    void ListUpdateStarted();

    void ListUpdateCompleted();
}
