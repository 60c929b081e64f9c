namespace VelleVan.Consts
{
    /// <summary>
    /// The phase of a range manipulation. The code names the start, the change and the end in
    /// several ways (eSRM_Started, eManipulationStarted, ...); they have the numbers of start,
    /// change and end.
    /// </summary>
    public enum SiERangeManipulation
    {
        start,
        change,
        end,
        abort,
        eStop,
        RANGE_MANIPULATION_INVALID,
        MainAccept,
        None,
        si_MOUSEDOUBLECLICK,
        si_RANGE_UNDEFINED,
        eSRM_Error,
        DECREASE,
        INCREASE,
        NOT_AVAILIABLE,
        MAX,
        MIN,
        Error,
        SiEValueMAX,
        SiEValueMIN,
        Any,
        Moved,
        Pressed,
        Released,
        InvalidRangeManipulationEnabled,
        SetValue,
        Relative,
        UNDEFINED,
        ManipulationRequiredInformationAcquisition,
        ManipulationRequiredUserInteraction,
        ManipulationRequiredStateChanged,
        ManipulationRequiredUnknown,
        Ignore,
        RANGE_MANIPULATION_START = start,
        RANGE_MANIPULATION_CONTINUE = change,
        eSRM_Started = start,
        eSRM_Changed = change,
        eSRM_Completed = end,
        eManipulationStarted = start,
        eValueChanged = change,
        eManipulationCompleted = end
    }
}
