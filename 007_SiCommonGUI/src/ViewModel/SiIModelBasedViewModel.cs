namespace SiCommonGUI.ViewModel
{
    using System;

    /// <summary>
    /// Returns a Type, not an instance, so callers can inspect it without a model object.
    /// </summary>
    public interface SiIModelBasedViewModel
    {
        /// <summary>
        /// Type of models associated data object TMD_Model
        /// </summary>
        System.Type WrappedItemInfoType { get; }
    }
}
