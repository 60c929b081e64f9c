/*
 * Twenty-one dialog kinds numbered 0 to 20 in declaration order; TEXT_INPUT is 0 and so the
 * default.
 */
namespace VelleVan.Consts
{
    public enum SiEDialogType
    {
        TEXT_INPUT,
        FIRST_START,
        /// <summary>
        /// eSiTextInputDialog is 2, distinct from TEXT_INPUT; likewise PRE_EXPORT 4 and PreExport
        /// 11 differ.
        /// </summary>
        eSiTextInputDialog,
        TEXT,
        PRE_EXPORT,
        DELETE_FILE,
        TEXT_DISPLAY,
        eSiConfigurablePreExportDialog,
        eSiDeleteFileDialog,
        eSiTextDisplayDialog,
        ArticleInformation,
        PreExport,
        Normal,
        InfoWithoutCheckbox,
        SiCStepMessage,
        eSiCDisplayMode,
        MDT_EXPORT,
        BridgeInfo,
        InlayInfo,
        BridgeAbutmentInfo,
        CustomPostInfo
    }
}
