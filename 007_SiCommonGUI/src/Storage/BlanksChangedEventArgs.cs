/*
 * Carries a list of blank records as event data. The constructor stores the given list reference,
 * or null, in a privately set property.
 */
using SiManagedCAMServerWrapper;
using System;
using System.Collections.Generic;

namespace SiCommonGUI.Storage
{
  public class BlanksChangedEventArgs : EventArgs
  {
    #region Constructors

    public BlanksChangedEventArgs(List<SManagedCamBlankInfo> blanks)
    {
      Blanks = blanks;
    }

    #endregion Constructors

    #region Properties

    public List<SManagedCamBlankInfo> Blanks { get; private set; }

    #endregion Properties
  }
}
