namespace FenraNo
{
    /// <summary>
    /// How a slider's value is being changed.
    /// </summary>
    public enum SiESliderState
    {
        KEYBOARD_MOVE,
        MOUSE_MOVE,
        NONE
    }
}
