namespace FenraNo
{
    /// <summary>
    /// The state of a slider's value manipulation. The first three values match
    /// FenraNo.CustomControls.SiESliderState, as callers read a value of one as the other.
    /// </summary>
    public enum SiESliderState
    {
        KEYBOARD_MOVE,
        MOUSE_MOVE,
        NONE,
        Unknown,
        HasValueBeenManipulatedByTarget,
        EndValueManipulation,
        DoesValueManipulationNeedUserInteraction,
        Curser,
        NotCurser,
        ValueChanged,
        NS,
        StartDrag,
        Dragging,
        StopDrag,
        Start,
        Change,
        Completed,
        Aborted,
        Confirmed
    }
}
