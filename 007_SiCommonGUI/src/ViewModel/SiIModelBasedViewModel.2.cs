/*
 * Read-only contract that reports the wrapped item info type as a System.Type.
 */
using System;

namespace SiCommonGUI.ViewModel
{
    public interface SiIModelBasedViewModel
    {
        Type WrappedItemInfoType { get; }
    }
}
