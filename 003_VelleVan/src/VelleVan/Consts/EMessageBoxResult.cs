/*
 * Each answer has one number and often several aliases, so code that compares results must compare
 * values, not names. For example, Yes, eMBRYes and SI_MESSAGE_RESULT_YES all equal 6.
 */
namespace VelleVan.Consts
{
    /// <summary>
    /// Answer of a message box, numbered like the Windows dialog IDs: a remembered answer is
    /// stored as this number, 1 (OK) confirms and 32000 is the timeout.
    /// </summary>
    public enum EMessageBoxResult
    {
        /// <summary>
        /// UNKNOWN (-1) lies outside the button numbers. None (0) is the default and shares its
        /// value with NOTHINGSELECTED.
        /// </summary>
        UNKNOWN = -1,
        None = 0,
        NOTHINGSELECTED = None,
        IDOK = 1,
        IDCANCEL = 2,
        IDABORT = 3,
        IDRETRY = 4,
        IDIGNORE = 5,
        IDYES = 6,
        IDNO = 7,
        /// <summary>
        /// The numbering skips 8 and 9, so casting 8 or 9 to this type gives a value with no name.
        /// </summary>
        IDTRYAGAIN = 10,
        IDCONTINUE = 11,
        eMessageBoxButton_CustBtnOne = 12,
        eMessageBoxButton_CustBtnTwo = 13,
        eMessageBoxButton_CustBtnThree = 14,
        eMessageBoxButton_CustBtnFour = 15,
        SI_MESSAGE_RESULT_YES_TO_ALL = 16,
        SI_MESSAGE_RESULT_NO_TO_ALL = 17,
        SI_MESSAGE_RESULT_NEXT_TIME = 18,
        SI_MESSAGE_RESULT_USER_DEFINED = 19,
        UNCHECKAGAIN = 20,
        OkBreakDebugger = 21,
        USE_DLL_LOGIC = 22,
        /// <summary>
        /// Every alias below names one of the numbered values above. For such a value,
        /// Enum.ToString may return any one of its names.
        /// </summary>
        SI_MESSAGE_RESULT_TIMEOUT = 32000,
        Ok = IDOK,
        eMessageBoxButton_OK = IDOK,
        SI_MESSAGE_RESULT_OK = IDOK,
        eMessageBoxButton_Cancel = IDCANCEL,
        SI_MESSAGE_RESULT_CANCEL = IDCANCEL,
        USERCANCEL = IDCANCEL,
        eMessageBoxButton_Abort = IDABORT,
        SI_MESSAGE_RESULT_ABORT = IDABORT,
        eMessageBoxButton_Retry = IDRETRY,
        SI_MESSAGE_RESULT_RETRY = IDRETRY,
        eMessageBoxButton_Ignore = IDIGNORE,
        SI_MESSAGE_RESULT_IGNORE = IDIGNORE,
        Yes = IDYES,
        eMBRYes = IDYES,
        eMBR_Yes = IDYES,
        eMessageBoxButton_Yes = IDYES,
        SI_MESSAGE_RESULT_YES = IDYES,
        No = IDNO,
        eMBR_No = IDNO,
        eMessageBoxButton_No = IDNO,
        SI_MESSAGE_RESULT_NO = IDNO,
        eMessageBoxButton_Continue = IDCONTINUE
    }
}
