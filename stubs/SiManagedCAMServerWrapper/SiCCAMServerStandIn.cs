// Stands in for the CAM server itself: keeps the restorations, blanks, printing jobs, jobs and images it is given, the blank database and the
// parameters, in the store file that a setting names, and reports each change as a notification.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SiCAMManagedStructures;

namespace SiManagedCAMServerWrapper
{
  public static class SiCCAMServerStandIn
  {
    private static readonly object _lock = new object();
    internal static readonly Dictionary<string, SManagedCamRestorationInfo> Restorations = new Dictionary<string, SManagedCamRestorationInfo>();
    internal static readonly Dictionary<string, SManagedCamBlankInfo> Blanks = new Dictionary<string, SManagedCamBlankInfo>();
    internal static readonly Dictionary<string, SManagedCamPrintingJobInfo> PrintingJobs = new Dictionary<string, SManagedCamPrintingJobInfo>();
    private static readonly Dictionary<string, SManagedCamJobInfo> _jobs = new Dictionary<string, SManagedCamJobInfo>();
    private static readonly Dictionary<string, List<string>> _placedItems = new Dictionary<string, List<string>>();
    private static readonly Dictionary<string, byte[]> _images = new Dictionary<string, byte[]>();
    internal static readonly List<SiSCAMNotification> RestorationNotifications = new List<SiSCAMNotification>();
    internal static readonly List<SiSCAMNotification> BlankNotifications = new List<SiSCAMNotification>();
    internal static readonly List<SiSCAMNotification> PrintingJobNotifications = new List<SiSCAMNotification>();

    internal static bool NotificationsRunning { get; private set; }

    /// <summary>The blank database: manufacturers, materials, processing modes, blanks, colors and material classes.</summary>
    public static SiCAMManagedApiBlankDB.SiCAMBlankDB BlankDB { get; private set; } = new SiCAMManagedApiBlankDB.SiCAMBlankDB();

    /// <summary>The CAM parameters by name.</summary>
    public static readonly Dictionary<string, bool> Parameters = new Dictionary<string, bool>();

    /// <summary>The setting that names the CAM server's store file (JSON); without it the server keeps its data only while the program runs.</summary>
    public const string StoreSetting = "SI_CAM_SERVER_STORE";

    private static readonly string _storePath = Environment.GetEnvironmentVariable(StoreSetting);

    /// <summary>Loads the store file, when there is one.</summary>
    static SiCCAMServerStandIn()
    {
      if (string.IsNullOrEmpty(_storePath) || !File.Exists(_storePath))
        return;
      Store store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(_storePath));
      store.Restorations.ForEach(restoration => Restorations[restoration.m_sId] = restoration);
      store.Blanks.ForEach(blank => Blanks[blank.m_sBlankGUID] = blank);
      store.PrintingJobs.ForEach(printingJob => PrintingJobs[printingJob.m_sPrintingJobGUID] = printingJob);
      foreach (SManagedCamJobInfo job in store.Jobs)
      {
        _jobs[job.m_sJobGUID] = job;
        _placedItems[job.m_sJobGUID] = store.PlacedItems.TryGetValue(job.m_sJobGUID, out List<string> guids) ? guids : new List<string>();
      }
      foreach (KeyValuePair<string, byte[]> image in store.Images)
        _images[image.Key] = image.Value;
      foreach (KeyValuePair<string, bool> parameter in store.Parameters)
        Parameters[parameter.Key] = parameter.Value;
      BlankDB = store.BlankDB;
    }

    public static void PutRestoration(SManagedCamRestorationInfo restoration) => Put(Restorations, restoration.m_sId, restoration, RestorationNotifications);

    public static void RemoveRestoration(string guid) => Remove(Restorations, guid, RestorationNotifications);

    public static void PutBlank(SManagedCamBlankInfo blank) => Put(Blanks, blank.m_sBlankGUID, blank, BlankNotifications);

    public static void RemoveBlank(string guid) => Remove(Blanks, guid, BlankNotifications);

    public static void PutPrintingJob(SManagedCamPrintingJobInfo printingJob) => Put(PrintingJobs, printingJob.m_sPrintingJobGUID, printingJob, PrintingJobNotifications);

    public static void RemovePrintingJob(string guid) => Remove(PrintingJobs, guid, PrintingJobNotifications);

    /// <summary>Keeps the job and the GUIDs of the restorations placed in it.</summary>
    public static void PutJob(SManagedCamJobInfo job)
    {
      lock (_lock)
      {
        _jobs[job.m_sJobGUID] = job;
        _placedItems[job.m_sJobGUID] = (job.m_PlacedItems ?? new List<SManagedCamRestorationInfo>()).Select(restoration => restoration.m_sId).ToList();
        Save();
      }
    }

    public static void PutImage(string guid, byte[] image)
    {
      lock (_lock)
      {
        _images[guid] = image;
        Save();
      }
    }

    /// <summary>Forgets everything kept and stops the notification service.</summary>
    public static void Clear()
    {
      lock (_lock)
      {
        foreach (System.Collections.IDictionary store in new System.Collections.IDictionary[] { Restorations, Blanks, PrintingJobs, _jobs, _placedItems, _images })
          store.Clear();
        RestorationNotifications.Clear();
        BlankNotifications.Clear();
        PrintingJobNotifications.Clear();
        NotificationsRunning = false;
        BlankDB = new SiCAMManagedApiBlankDB.SiCAMBlankDB();
        lock (Parameters)
          Parameters.Clear();
        Save();
      }
    }

    internal static void StartNotifications()
    {
      lock (_lock)
        NotificationsRunning = true;
    }

    /// <summary>Hands out and forgets the pending notifications; null while the service is not running.</summary>
    internal static List<SiSCAMNotification> TakeNotifications(List<SiSCAMNotification> pending, ref bool notificationsLost)
    {
      lock (_lock)
      {
        notificationsLost = false;
        if (!NotificationsRunning)
          return null;
        List<SiSCAMNotification> taken = new List<SiSCAMNotification>(pending);
        pending.Clear();
        return taken;
      }
    }

    internal static List<T> Select<T>(Dictionary<string, T> store, List<string> guids)
    {
      lock (_lock)
        return guids == null ? store.Values.ToList() : guids.Where(store.ContainsKey).Select(guid => store[guid]).ToList();
    }

    internal static SManagedCamBlankInfo Blank(string guid) => Find(Blanks, guid);

    internal static SManagedCamPrintingJobInfo PrintingJob(string guid) => Find(PrintingJobs, guid);

    internal static byte[] Image(string guid) => Find(_images, guid);

    internal static List<SManagedCamJobInfo> JobsOf(Func<SManagedCamJobInfo, bool> condition)
    {
      lock (_lock)
        return _jobs.Values.Where(condition).ToList();
    }

    internal static List<SManagedCamJobInfo> JobsHolding(SManagedCamRestorationInfo restoration)
    {
      lock (_lock)
        return _jobs.Values.Where(job => _placedItems[job.m_sJobGUID].Contains(restoration.m_sId)).ToList();
    }

    internal static List<SManagedCamRestorationInfo> PlacedItems(string jobGUID)
    {
      lock (_lock)
        return _placedItems.TryGetValue(jobGUID ?? "", out List<string> guids) ? guids.Where(Restorations.ContainsKey).Select(guid => Restorations[guid]).ToList() : new List<SManagedCamRestorationInfo>();
    }

    private static T Find<T>(Dictionary<string, T> store, string guid) where T : class
    {
      lock (_lock)
        return guid != null && store.TryGetValue(guid, out T value) ? value : null;
    }

    private static void Put<T>(Dictionary<string, T> store, string guid, T item, List<SiSCAMNotification> notifications)
    {
      lock (_lock)
      {
        SiEOperation operation = store.ContainsKey(guid) ? SiEOperation.UPDATE : SiEOperation.ADD;
        store[guid] = item;
        if (NotificationsRunning)
          notifications.Add(new SiSCAMNotification(operation, guid));
        Save();
      }
    }

    private static void Remove<T>(Dictionary<string, T> store, string guid, List<SiSCAMNotification> notifications)
    {
      lock (_lock)
      {
        if (store.Remove(guid) && NotificationsRunning)
          notifications.Add(new SiSCAMNotification(SiEOperation.REMOVE, guid));
        Save();
      }
    }

    /// <summary>Writes what the server keeps to its store file, when the setting names one.</summary>
    private static void Save()
    {
      if (string.IsNullOrEmpty(_storePath))
        return;
      Store store = new Store
      {
        Restorations = Restorations.Values.ToList(), Blanks = Blanks.Values.ToList(), PrintingJobs = PrintingJobs.Values.ToList(), Jobs = _jobs.Values.ToList(),
        PlacedItems = _placedItems, Images = _images, BlankDB = BlankDB, Parameters = Parameters
      };
      File.WriteAllText(_storePath, JsonConvert.SerializeObject(store, Formatting.Indented, new StringEnumConverter()));
    }

    /// <summary>The store file: the records by their fields, the GUIDs of the restorations placed in each job, the images (base64) by GUID.</summary>
    private class Store
    {
      public List<SManagedCamRestorationInfo> Restorations = new List<SManagedCamRestorationInfo>();
      public List<SManagedCamBlankInfo> Blanks = new List<SManagedCamBlankInfo>();
      public List<SManagedCamPrintingJobInfo> PrintingJobs = new List<SManagedCamPrintingJobInfo>();
      public List<SManagedCamJobInfo> Jobs = new List<SManagedCamJobInfo>();
      public Dictionary<string, List<string>> PlacedItems = new Dictionary<string, List<string>>();
      public Dictionary<string, byte[]> Images = new Dictionary<string, byte[]>();
      public SiCAMManagedApiBlankDB.SiCAMBlankDB BlankDB = new SiCAMManagedApiBlankDB.SiCAMBlankDB();
      public Dictionary<string, bool> Parameters = new Dictionary<string, bool>();
    }
  }
}
