/*
 * Carries a list of restoration records as event data. The constructor stores the given list
 * reference, or null, in a property that only this class can set.
 */
using SiManagedCAMServerWrapper;
using System;
using System.Collections.Generic;

namespace SiCommonGUI.Storage
{
  public class RestorationsChangedEventArgs : EventArgs
  {
    #region Constructor

    public RestorationsChangedEventArgs(List<SManagedCamRestorationInfo> restorations)
    {
      Restorations = restorations;
    }

    #endregion Constructor

    #region Properties

    public List<SManagedCamRestorationInfo> Restorations { get; private set; }

    #endregion Properties
  }
}
