namespace FenraNo.CustomControls
{
    /// <summary>
    /// The state of a slider's manipulation. The first three values match FenraNo.SiESliderState,
    /// as callers read a value of one as the other.
    /// </summary>
    public enum SiESliderState
    {
        KEYBOARD_MOVE,
        MOUSE_MOVE,
        NONE,
        ON_RELEASE,
        Unknown,
        Moving,
        Down,
        Up,
        Dragging,
        Invalid,
        Pressed,
        Released,
        Confirmed,
        Normal
    }
}
