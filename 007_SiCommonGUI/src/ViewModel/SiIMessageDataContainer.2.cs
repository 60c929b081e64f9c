/*
 * Generic contract in which Update takes data in and FillResponseData writes into a reference the
 * caller owns.
 */
namespace SiCommonGUI.ViewModel
{
    public interface SiIMessageDataContainer<T>
    {
        void FillResponseData(ref T responseData);
        void Update(T data);
    }
}
