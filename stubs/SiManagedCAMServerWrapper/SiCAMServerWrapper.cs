// Stands in for SiCAMServerWrapper of the CAM server wrapper: answers from what the CAM server stand-in keeps.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SiCAMManagedStructures;

namespace SiManagedCAMServerWrapper
{
  public class SiCAMServerWrapper
  {
    public static void TryInitializeNotificationService() => SiCCAMServerStandIn.StartNotifications();

    public static bool HasNotificationServiceFailed() => !SiCCAMServerStandIn.NotificationsRunning;

    public static List<SiSCAMNotification> getRestorationInstanceNotifications(ref bool notificationsLost) => SiCCAMServerStandIn.TakeNotifications(SiCCAMServerStandIn.RestorationNotifications, ref notificationsLost);

    public static List<SiSCAMNotification> getBlankNotifications(ref bool notificationsLost) => SiCCAMServerStandIn.TakeNotifications(SiCCAMServerStandIn.BlankNotifications, ref notificationsLost);

    public static List<SiSCAMNotification> getPrintingJobNotifications(ref bool notificationsLost) => SiCCAMServerStandIn.TakeNotifications(SiCCAMServerStandIn.PrintingJobNotifications, ref notificationsLost);

    public List<SManagedCamRestorationInfo> GetCollectRestorationInstances(ref bool errorDuringGetCollect) => GetCollectRestorationInstances(null, ref errorDuringGetCollect);

    /// <summary>The kept restorations with the given GUIDs (all when null), each with its jobs.</summary>
    public List<SManagedCamRestorationInfo> GetCollectRestorationInstances(List<string> guids, ref bool errorDuringGetCollect)
    {
      List<SManagedCamRestorationInfo> restorations = SiCCAMServerStandIn.Select(SiCCAMServerStandIn.Restorations, guids);
      restorations.ForEach(restoration => restoration.InitializeViaJobs());
      errorDuringGetCollect = false;
      return restorations;
    }

    public List<SManagedCamBlankInfo> GetBlanksWithJobs(ref bool errorDuringGetCollect) => GetBlanksWithJobs(null, out errorDuringGetCollect);

    public List<SManagedCamBlankInfo> GetBlanksWithJobs(List<string> guids, out bool errorDuringGetBlanks)
    {
      List<SManagedCamBlankInfo> blanks = SiCCAMServerStandIn.Select(SiCCAMServerStandIn.Blanks, guids);
      blanks.ForEach(blank => blank.InitializeViaJobs());
      errorDuringGetBlanks = false;
      return blanks;
    }

    public List<SManagedCamPrintingJobInfo> GetPrintingJobsWithJobs(ref bool errorDuringGetCollect) => GetPrintingJobsWithJobs(null, ref errorDuringGetCollect);

    public List<SManagedCamPrintingJobInfo> GetPrintingJobsWithJobs(List<string> guids, ref bool errorDuringGetCollect)
    {
      List<SManagedCamPrintingJobInfo> printingJobs = SiCCAMServerStandIn.Select(SiCCAMServerStandIn.PrintingJobs, guids);
      printingJobs.ForEach(printingJob => printingJob.InitializeViaJobs());
      errorDuringGetCollect = false;
      return printingJobs;
    }

    public List<SManagedCamJobInfo> GetJobCollection(out bool hasFailed)
    {
      hasFailed = false;
      return SiCCAMServerStandIn.JobsOf(job => true);
    }

    public List<SManagedCamJobRestorationInstanceInfo> GetJobRestorationInstanceCollection(string jobGUID, ref bool hasFailed)
    {
      hasFailed = false;
      return SiCCAMServerStandIn.PlacedItems(jobGUID).Select(restoration => new SManagedCamJobRestorationInstanceInfo { m_RestorationInstanceInfo = restoration }).ToList();
    }

    public List<SManagedCamRestorationInfo> GetRestorationInstanceCollection(out bool hasFailed)
    {
      hasFailed = false;
      return SiCCAMServerStandIn.Select(SiCCAMServerStandIn.Restorations, null);
    }

    /// <summary>The image kept under the GUID; an empty brush marked as fallback when there is none.</summary>
    public ImageBrush DownloadImage(string guid, out bool isFallback)
    {
      byte[] image = SiCCAMServerStandIn.Image(guid);
      isFallback = image == null;
      if (isFallback)
        return new ImageBrush();
      BitmapImage bitmap = new BitmapImage();
      bitmap.BeginInit();
      bitmap.CacheOption = BitmapCacheOption.OnLoad;
      bitmap.StreamSource = new MemoryStream(image);
      bitmap.EndInit();
      bitmap.Freeze();
      return new ImageBrush(bitmap);
    }
  }
}
