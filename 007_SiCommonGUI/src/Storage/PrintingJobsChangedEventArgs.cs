/*
 * Carries a list of printing job records as event data. The constructor stores the given list
 * reference, or null, in a property that only this class can set.
 */
using SiManagedCAMServerWrapper;
using System;
using System.Collections.Generic;

namespace SiCommonGUI.Storage
{
  public class PrintingJobsChangedEventArgs : EventArgs
  {
    #region Constructor

    public PrintingJobsChangedEventArgs(List<SManagedCamPrintingJobInfo> printingJobs)
    {
      PrintingJobs = printingJobs;
    }

    #endregion Constructor

    #region Properties

    public List<SManagedCamPrintingJobInfo> PrintingJobs { get; private set; }

    #endregion Properties
  }
}
