namespace SiCommonGUI.Controls.SelectionList;

/// <summary>
/// The four flags are independent settable booleans, and this interface enforces no combination
/// between them. Precedence between copy and move rests with the code reading them.
/// </summary>
public interface SiIDragableItemModel
{
    /// <summary>
    ///Used to determine whether the element should behave as a candidate for deletion by drag gesture. 
    /// </summary>
    public bool IsDragableDelete { get; set; }
    /// <summary>You can determine with this value if the element should behave as candidate for copy/move by drag gesture. 
    /// </summary>
    public bool IsDragableCopyMove { get; set; }
    /// <summary>Use this value to priotirize element behavior as copy candidate by drag gestures. 
    /// </summary>
    public bool IsDragableCopy { get; set; }

    /// <summary>Similar to prior but to cinfigure an element as move candidate by drag gesture.
    /// </summary>
    public bool IsDragableMove { get; set; }

}
