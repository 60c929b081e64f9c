/*
 * Holds a model-based view-model whose public Update hands data to the overridable OnUpdate hook.
 */
using FenraNo.Base;

namespace SiCommonGUI.ViewModel
{
  public class SiCGeneralModelBasedViewModel<T>: SiCItemNotifyObject
  {
    #region >> Methods

    public void Update(T data)
    {
      OnUpdate(data);
    }

    #endregion // Methods

    #region >> Events

    protected virtual void OnUpdate(T data)
    {
    }

    #endregion // Events
  }
}
