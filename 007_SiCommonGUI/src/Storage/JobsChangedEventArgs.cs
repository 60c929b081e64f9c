/*
 * Carries a list of job records as event data. The constructor stores the given list reference, or
 * null, in a privately set property.
 */
using SiManagedCAMServerWrapper;
using System;
using System.Collections.Generic;

namespace SiCommonGUI.Storage
{
  public class JobsChangedEventArgs : EventArgs
  {
    #region Constructor

    public JobsChangedEventArgs(List<SManagedCamJobInfo> jobs)
    {
      Jobs = jobs;
    }

    #endregion Constructor

    #region Properties

    public List<SManagedCamJobInfo> Jobs { get; private set; }

    #endregion Properties
  }
}
