/*
 * Ten results, numbered 0 to 9; ResultOk (2), RESULT_OK (3) and OK (6) are different values.
 */
namespace VelleVan.Consts
{
    public enum EUserNotificationResult
    {
        ResultReset,
        ResultOkAutoConfirm,
        ResultOk,
        RESULT_OK,
        RESULT_TIMEOUT,
        RESULT_ERROR,
        OK,
        INTERNAL_ERROR,
        WAIT_END,
        USER_OTHER
    }
}
