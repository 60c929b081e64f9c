/*
 * Fills response data by reference and updates from data of type T.
 */
namespace SiCommonGUI.ViewModel
{
    public interface SiIMessageDataContainer<T>
    {
        /// <summary>
        /// The ref parameter lets implementations change the caller's variable directly.
        /// </summary>
        void FillResponseData(ref T responseData);

        void Update(T data);
    }
}
