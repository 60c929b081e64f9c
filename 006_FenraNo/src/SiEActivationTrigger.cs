namespace FenraNo
{
    /// <summary>
    /// When a shortcut reports its action: on key down, on key up, or both.
    /// </summary>
    public enum SiEActivationTrigger
    {
        Preview,
        OnClick,
        OnClickPreview,
        Permanent,
        OnUp,
        OnDown
    }
}
