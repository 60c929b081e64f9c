/*
 * Keeps an in-memory mirror of four collections held by a CAM server: restorations, blanks,
 * printing jobs, and the jobs inside blanks and printing jobs. It also tells listeners what
 * changed. A background thread polls the server; each pass either downloads every collection or
 * patches the previous snapshot from the server's change notifications. It then diffs the new
 * snapshot against the old one, first by GUID and then by a full comparer. The added, removed and
 * modified batches are queued to the singleton's dispatcher, where private methods update the
 * public lists and raise the matching events. Volatile flags and one reset event are the state
 * shared with the worker. Nothing is cached until StartServerCaching runs; Stop, Pause and Join
 * control the worker afterwards.
 */
using SiCAMManagedStructures;
using SiCManagedCamDtoComparer;
using FenraNo;
using SiManagedCAMServerWrapper;
using NLog;
using NLogExt;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace SiCommonGUI.Storage
{
    /// <summary>
    /// Singleton class which maintains the cache of the current state of the storage server. It
    /// triggers the events for the relevant storage collections and fires them according to the
    /// updates received from the server.
    /// </summary>
    public class SiCCAMServerCache : DispatcherObject
    {
        #region Fields

        /// <summary>
        /// Set by StopServerCaching and cleared by StartServerCaching. The worker reads it in its
        /// wait loops, before each pass and in the loop condition, so a stop takes effect at the
        /// next of those checks rather than in the middle of a download.
        /// </summary>
        private volatile bool _stopServerCachingThread;
        /// <summary>
        /// Copy of the shared server status. OnServerStatusChanged writes it on whatever thread
        /// raises that event, and the worker reads it, idling in 500 ms sleeps while it is false.
        /// </summary>
        private volatile bool _isServerConnected;
        /// <summary>
        /// Starts true and is set again on every disconnect; only the worker clears it, after it
        /// has seen the server connected. Any pass that reads it as true downloads every collection
        /// in full, so a reconnect is always followed by a full download rather than a
        /// notification-based patch.
        /// </summary>
        private volatile bool _hasServerBeenDisconnected = true;
        private Thread _serverCachingThread;
        /// <summary>
        /// Created signalled, so the worker's WaitOne at the end of each pass returns at once.
        /// PauseServerCaching resets it to hold the worker there, and both Start and Stop set it
        /// again.
        /// </summary>
        private ManualResetEvent _serverCachingResetEvent = new ManualResetEvent(true);

        /// <summary>
        /// These comparers match items by GUID only, so the Remove and Update methods drop every
        /// cached entry whose GUID appears in the incoming batch, whatever its other fields hold.
        /// </summary>
        private SiCRestorationGUIDComparer _restorationGUIDComparer = new SiCRestorationGUIDComparer();
        private SiCBlankGUIDComparer _blankGUIDComparer = new SiCBlankGUIDComparer();
        private SiCPrintingJobGUIDComparer _printingJobGUIDComparer = new SiCPrintingJobGUIDComparer();
        private SiCJobGUIDComparer _jobGUIDComparer = new SiCJobGUIDComparer();

        /// <summary>
        /// The published caches. In this class they change only through the Add, Remove and Update
        /// methods, which the worker queues to the dispatcher thread rather than calling directly.
        /// </summary>
        private List<SManagedCamRestorationInfo> _restorations = new List<SManagedCamRestorationInfo>();
        private List<SManagedCamBlankInfo> _blanks = new List<SManagedCamBlankInfo>();
        private List<SManagedCamPrintingJobInfo> _printingJobs = new List<SManagedCamPrintingJobInfo>();
        private List<SManagedCamJobInfo> _jobs = new List<SManagedCamJobInfo>();

        /// <summary>
        /// Built by the static initializer, so the DispatcherObject base binds to the dispatcher of
        /// whichever thread first touches this class. Every event below is raised on that thread,
        /// because the worker queues the update methods to Instance.Dispatcher.
        /// </summary>
        private static SiCCAMServerCache _instance = new SiCCAMServerCache();
        #endregion Fields


        #region Properties and events

        /// <summary>
        /// The current restorations in the storage server.
        /// </summary>
        public List<SManagedCamRestorationInfo> Restorations
        {
            get
            {
                // Returns the live list, not a copy. RemoveRestorations and UpdateRestorations
                // replace the field with a new list, so a reference kept from an earlier read no
                // longer reflects the cache once a removal or update has run.
                return _restorations;
            }
        }

        /// <summary>
        /// The current blanks in the storage server.
        /// </summary>
        public List<SManagedCamBlankInfo> Blanks
        {
            get
            {
                // Live list; RemoveBlanks and UpdateBlanks replace it with a new object, so read
                // the property again after those events.
                return _blanks;
            }
        }

        /// <summary>
        /// The current printing jobs in the storage server.
        /// </summary>
        public List<SManagedCamPrintingJobInfo> PrintingJobs
        {
            get
            {
                // Live list; RemovePrintingJobs and UpdatePrintingJobs replace it with a new
                // object rather than editing it.
                return _printingJobs;
            }
        }

        /// <summary>
        /// The current jobs in the storage server.
        /// </summary>
        public List<SManagedCamJobInfo> Jobs
        {
            get
            {
                // Live list; RemoveJobs and UpdateJobs replace it with a new object rather than
                // editing it.
                return _jobs;
            }
        }

        /// <summary>
        /// Fires when restorations are added.
        /// </summary>
        public event EventHandler<RestorationsChangedEventArgs> OnRestorationsAdded;

        /// <summary>
        /// Fires when restorations are removed.
        /// </summary>
        public event EventHandler<RestorationsChangedEventArgs> OnRestorationsRemoved;

        /// <summary>
        /// Fires when restorations are modified.
        /// </summary>
        public event EventHandler<RestorationsChangedEventArgs> OnRestorationsUpdated;

        /// <summary>
        /// Fires when blanks are added.
        /// </summary>
        public event EventHandler<BlanksChangedEventArgs> OnBlanksAdded;

        /// <summary>
        /// Fires when blanks are removed.
        /// </summary>
        public event EventHandler<BlanksChangedEventArgs> OnBlanksRemoved;

        /// <summary>
        /// Fires when blanks are modified.
        /// </summary>
        public event EventHandler<BlanksChangedEventArgs> OnBlanksUpdated;

        /// <summary>
        /// Fires when printing jobs are added.
        /// </summary>
        public event EventHandler<PrintingJobsChangedEventArgs> OnPrintingJobsAdded;

        /// <summary>
        /// Fires when printing jobs are removed.
        /// </summary>
        public event EventHandler<PrintingJobsChangedEventArgs> OnPrintingJobsRemoved;

        /// <summary>
        /// Fires when printing jobs are modified.
        /// </summary>
        public event EventHandler<PrintingJobsChangedEventArgs> OnPrintingJobsUpdated;

        /// <summary>
        /// Fires when jobs are added.
        /// </summary>
        public event EventHandler<JobsChangedEventArgs> OnJobsAdded;

        /// <summary>
        /// Fires when jobs are removed.
        /// </summary>
        public event EventHandler<JobsChangedEventArgs> OnJobsRemoved;

        /// <summary>
        /// Fires when jobs are modified.
        /// </summary>
        public event EventHandler<JobsChangedEventArgs> OnJobsUpdated;

        /// <summary>
        /// The singleton instance of SiCCAMServerCache.
        /// </summary>
        public static SiCCAMServerCache Instance
        {
            get
            {
                // Returns the instance created by the static field initializer; there is no lazy
                // creation or locking.
                return _instance;
            }
        }

        #endregion Properties and events


        #region Constructor

        /// <summary>
        /// Constructor, which is only created once as it is a singleton.
        /// </summary>
        private SiCCAMServerCache()
        {
            // Subscribing before reading the current state means that a status change raised after
            // the read still reaches OnServerStatusChanged.
            Controls.SiCServerStatus.Instance.OnServerStatusChanged += OnServerStatusChanged;
            // Seeds the flag so the worker's first wait does not depend on a status event
            // arriving.
            _isServerConnected = Controls.SiCServerStatus.Instance.IsServerConnected;
        }

        #endregion Constructor


        #region Caching and update-related methods

        /// <summary>
        /// Internal method for adding and firing the OnRestorationsAdded event.
        /// </summary>
        /// <param name="restorationsToAdd"></param>
        private void AddRestorations(List<SManagedCamRestorationInfo> restorationsToAdd)
        {
            // A null or empty batch returns before the list or event is touched, so listeners
            // never receive an empty batch. The batch is appended as is, without being checked by
            // GUID against entries already cached.
            if (restorationsToAdd == null || restorationsToAdd.Count == 0)
            {
                return;
            }

            _restorations.AddRange(restorationsToAdd);

            // Raised after the append, so handlers that read Restorations already see the new
            // items. The event argument carries the same batch list that was appended.
            OnRestorationsAdded?.Invoke(this, new RestorationsChangedEventArgs(restorationsToAdd));
        }

        /// <summary>
        /// Internal method for removing and firing the OnRestorationsRemoved event.
        /// </summary>
        /// <param name="restorationsToRemove"></param>
        private void RemoveRestorations(List<SManagedCamRestorationInfo> restorationsToRemove)
        {
            if (restorationsToRemove == null || restorationsToRemove.Count == 0)
            {
                return;
            }

            // Except with the GUID comparer keeps every cached item whose GUID is absent from the
            // batch and builds a new list, so the field's reference changes. Except also collapses
            // cached entries that share a GUID into the first of them.
            _restorations = _restorations.Except(restorationsToRemove, _restorationGUIDComparer).ToList();

            OnRestorationsRemoved?.Invoke(this, new RestorationsChangedEventArgs(restorationsToRemove));
        }

        /// <summary>
        /// Internal method for updating and firing the OnRestorationsUpdated event.
        /// </summary>
        /// <param name="updatedRestorations"></param>
        private void UpdateRestorations(List<SManagedCamRestorationInfo> updatedRestorations)
        {
            if (updatedRestorations == null || updatedRestorations.Count == 0)
            {
                return;
            }

            // Old versions are dropped by GUID and the new ones appended, so updated items move to
            // the end. For example, cache [A, B, C] updated with B' becomes [A, C, B'].
            _restorations = _restorations.Except(updatedRestorations, _restorationGUIDComparer).ToList();
            _restorations.AddRange(updatedRestorations);

            OnRestorationsUpdated?.Invoke(this, new RestorationsChangedEventArgs(updatedRestorations));
        }

        /// <summary>
        /// Internal method for adding and firing the OnBlanksAdded event.
        /// </summary>
        /// <param name="blanksToAdd"></param>
        private void AddBlanks(List<SManagedCamBlankInfo> blanksToAdd)
        {
            // Same rules as the restoration methods: null or empty batches are ignored, and the
            // event fires only after the list has changed.
            if (blanksToAdd == null || blanksToAdd.Count == 0)
            {
                return;
            }

            // Appended without a GUID check against blanks already cached.
            _blanks.AddRange(blanksToAdd);

            OnBlanksAdded?.Invoke(this, new BlanksChangedEventArgs(blanksToAdd));
        }

        /// <summary>
        /// Internal method for removing and firing the OnBlanksRemoved event.
        /// </summary>
        /// <param name="blanksToRemove"></param>
        private void RemoveBlanks(List<SManagedCamBlankInfo> blanksToRemove)
        {
            if (blanksToRemove == null || blanksToRemove.Count == 0)
            {
                return;
            }

            // Builds a new list, so Blanks returns a different object after any removal.
            _blanks = _blanks.Except(blanksToRemove, _blankGUIDComparer).ToList();

            OnBlanksRemoved?.Invoke(this, new BlanksChangedEventArgs(blanksToRemove));
        }

        /// <summary>
        /// Internal method for updating and firing the OnBlanksUpdated event.
        /// </summary>
        /// <param name="updatedBlanks"></param>
        private void UpdateBlanks(List<SManagedCamBlankInfo> updatedBlanks)
        {
            if (updatedBlanks == null || updatedBlanks.Count == 0)
            {
                return;
            }

            // Replace by GUID: the old entries leave and the new ones go to the end, as in
            // UpdateRestorations.
            _blanks = _blanks.Except(updatedBlanks, _blankGUIDComparer).ToList();
            _blanks.AddRange(updatedBlanks);

            OnBlanksUpdated?.Invoke(this, new BlanksChangedEventArgs(updatedBlanks));
        }

        /// <summary>
        /// Internal method for adding and firing the OnPrintingJobsAdded event.
        /// </summary>
        /// <param name="printingJobsToAdd"></param>
        private void AddPrintingJobs(List<SManagedCamPrintingJobInfo> printingJobsToAdd)
        {
            if (printingJobsToAdd == null || printingJobsToAdd.Count == 0)
            {
                return;
            }

            // Appended without a GUID check, like the other Add methods.
            _printingJobs.AddRange(printingJobsToAdd);

            OnPrintingJobsAdded?.Invoke(this, new PrintingJobsChangedEventArgs(printingJobsToAdd));
        }

        /// <summary>
        /// Internal method for removing and firing the OnPrintingJobsRemoved event.
        /// </summary>
        /// <param name="printingJobsToRemove"></param>
        private void RemovePrintingJobs(List<SManagedCamPrintingJobInfo> printingJobsToRemove)
        {
            if (printingJobsToRemove == null || printingJobsToRemove.Count == 0)
            {
                return;
            }

            // Builds a new list, so PrintingJobs returns a different object after any removal.
            _printingJobs = _printingJobs.Except(printingJobsToRemove, _printingJobGUIDComparer).ToList();

            OnPrintingJobsRemoved?.Invoke(this, new PrintingJobsChangedEventArgs(printingJobsToRemove));
        }

        /// <summary>
        /// Internal method for updating and firing the OnPrintingJobsUpdated event.
        /// </summary>
        /// <param name="updatedPrintingJobs"></param>
        private void UpdatePrintingJobs(List<SManagedCamPrintingJobInfo> updatedPrintingJobs)
        {
            if (updatedPrintingJobs == null || updatedPrintingJobs.Count == 0)
            {
                return;
            }

            // Replace by GUID; updated printing jobs end up at the end of the list.
            _printingJobs = _printingJobs.Except(updatedPrintingJobs, _printingJobGUIDComparer).ToList();
            _printingJobs.AddRange(updatedPrintingJobs);

            OnPrintingJobsUpdated?.Invoke(this, new PrintingJobsChangedEventArgs(updatedPrintingJobs));
        }

        /// <summary>
        /// Internal method for adding and firing the OnJobsAdded event.
        /// </summary>
        /// <param name="jobsToAdd"></param>
        private void AddJobs(List<SManagedCamJobInfo> jobsToAdd)
        {
            if (jobsToAdd == null || jobsToAdd.Count == 0)
            {
                return;
            }

            // Appended without a GUID check, like the other Add methods.
            _jobs.AddRange(jobsToAdd);

            OnJobsAdded?.Invoke(this, new JobsChangedEventArgs(jobsToAdd));
        }

        /// <summary>
        /// Internal method for removing and firing the OnJobsRemoved event.
        /// </summary>
        /// <param name="jobsToRemove"></param>
        private void RemoveJobs(List<SManagedCamJobInfo> jobsToRemove)
        {
            if (jobsToRemove == null || jobsToRemove.Count == 0)
            {
                return;
            }

            // Builds a new list, so Jobs returns a different object after any removal.
            _jobs = _jobs.Except(jobsToRemove, _jobGUIDComparer).ToList();

            OnJobsRemoved?.Invoke(this, new JobsChangedEventArgs(jobsToRemove));
        }

        /// <summary>
        /// Internal method for updating and firing the OnJobsUpdated event.
        /// </summary>
        /// <param name="updatedJobs"></param>
        private void UpdateJobs(List<SManagedCamJobInfo> updatedJobs)
        {
            if (updatedJobs == null || updatedJobs.Count == 0)
            {
                return;
            }

            // Replace by GUID; updated jobs end up at the end of the list.
            _jobs = _jobs.Except(updatedJobs, _jobGUIDComparer).ToList();
            _jobs.AddRange(updatedJobs);

            OnJobsUpdated?.Invoke(this, new JobsChangedEventArgs(updatedJobs));
        }

        /// <summary>
        /// Worker thread main function.
        /// Exceptions are caught quietly as an unhandled exception is not critical to the user experience.
        /// The worker thread will simply attempt to retry again after a short delay.
        /// </summary>
        [SuppressMessage("ReSharper", "CompareOfFloatsByEqualityOperator")]
        [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
        [SuppressMessage("ReSharper", "HeuristicUnreachableCode")]
        private void CacheStorageServer()
        {
            // These flags are declared once for the whole method and passed by reference to the
            // wrapper on every pass.
            bool notificationsLost = false;
            bool blanksLost = false;
            bool printingJobsLost = false;
            bool errorDuringGetCollectInstances = false;
            bool errorDuringGetCollectRestorationInstances = false;
            bool errorDuringGetCollectBlanks = false;
            bool errorDuringGetCollectPrintingJobs = false;
            bool errorDuringGetCollectPrintingJobCollection = false;

            try
            {
                // One wrapper instance serves every instance call for the life of this thread. The
                // notification calls and TryInitializeNotificationService are static.
                SiCAMServerWrapper SICAMServer = new SiCAMServerWrapper();

                //Current restorations and the restorations of the previous iteration
                List<SManagedCamRestorationInfo> restorations = new List<SManagedCamRestorationInfo>();
                // The previous lists hold the snapshot the last pass ended with. Each new list is
                // diffed against its previous list and then becomes the previous list itself.
                List<SManagedCamRestorationInfo> previousRestorations = new List<SManagedCamRestorationInfo>();

                //Last iteration's added/removed/modified restorations
                IEnumerable<SManagedCamRestorationInfo> addedRestorations = new List<SManagedCamRestorationInfo>();
                IEnumerable<SManagedCamRestorationInfo> removedRestorations = new List<SManagedCamRestorationInfo>();
                // The added, removed and modified sequences hold deferred LINQ queries. They are
                // turned into lists only when events are posted, and are then set back to empty
                // lists.
                IEnumerable<SManagedCamRestorationInfo> modifiedRestorations = new List<SManagedCamRestorationInfo>();

                //Same as restorations but for blanks
                List<SManagedCamBlankInfo> blanks = new List<SManagedCamBlankInfo>();
                List<SManagedCamBlankInfo> previousBlanks = new List<SManagedCamBlankInfo>();
                IEnumerable<SManagedCamBlankInfo> addedBlanks = new List<SManagedCamBlankInfo>();
                IEnumerable<SManagedCamBlankInfo> removedBlanks = new List<SManagedCamBlankInfo>();
                IEnumerable<SManagedCamBlankInfo> modifiedBlanks = new List<SManagedCamBlankInfo>();

                //Same as restorations but for Printing Jobs
                List<SManagedCamPrintingJobInfo> printingJobs = new List<SManagedCamPrintingJobInfo>();
                List<SManagedCamPrintingJobInfo> previousPrintingJobs = new List<SManagedCamPrintingJobInfo>();
                IEnumerable<SManagedCamPrintingJobInfo> addedPrintingJobs = new List<SManagedCamPrintingJobInfo>();
                IEnumerable<SManagedCamPrintingJobInfo> removedPrintingJobs = new List<SManagedCamPrintingJobInfo>();
                IEnumerable<SManagedCamPrintingJobInfo> modifiedPrintingJobs = new List<SManagedCamPrintingJobInfo>();

                //Same as restorations but for Jobs
                List<SManagedCamJobInfo> jobs = new List<SManagedCamJobInfo>();
                List<SManagedCamJobInfo> previousJobs = new List<SManagedCamJobInfo>();
                IEnumerable<SManagedCamJobInfo> addedJobs = new List<SManagedCamJobInfo>();
                IEnumerable<SManagedCamJobInfo> removedJobs = new List<SManagedCamJobInfo>();
                IEnumerable<SManagedCamJobInfo> modifiedJobs = new List<SManagedCamJobInfo>();

                //Restoration comparers (use EqualityComparer for Except())
                SiCRestorationGUIDComparer restorationGUIDEqualityComparer = new SiCRestorationGUIDComparer();
                // Each collection uses two comparers. The GUID comparer decides which items are
                // added or removed; the full comparer decides which surviving items count as
                // modified. Jobs use SiCJobWithoutPlacedItemsComparer in the second role.
                SiCRestorationComparer restorationEqualityComparer = new SiCRestorationComparer();

                //Same as restorations but for blanks
                SiCBlankGUIDComparer blankGUIDEqualityComparer = new SiCBlankGUIDComparer();
                SiCBlankComparer blankEqualityComparer = new SiCBlankComparer();

                //Same as restorations but for Printing Jobs
                SiCPrintingJobGUIDComparer printingJobGUIDEqualityComparer = new SiCPrintingJobGUIDComparer();
                SiCPrintingJobComparer printingJobEqualityComparer = new SiCPrintingJobComparer();

                //Same as restorations but for Jobs
                SiCJobGUIDComparer jobGUIDEqualityComparer = new SiCJobGUIDComparer();
                SiCJobWithoutPlacedItemsComparer jobEqualityComparer = new SiCJobWithoutPlacedItemsComparer();

                List<SiSCAMNotification> restorationNotifications = null;
                List<SiSCAMNotification> blankNotifications = null;
                List<SiSCAMNotification> printingJobNotifications = null;

                // numberOfMaxFetches counts down the passes left before a forced full download.
                // When hasFetchedAllRestorations is true, the pass patches the previous snapshot
                // from notifications; when it is false, the pass downloads every collection.
                int numberOfMaxFetches = 0;
                bool hasFetchedAllRestorations = false;

                bool hasMissedNotifications;
                bool hasFailedIteration = false;
                // isFirstIteration and hasFailedIteration change only at the end of a pass that
                // finished without an exception. Any pass that throws is therefore followed by a
                // full download.
                bool isFirstIteration = true;

                // Supplies 0 to 99 ms of jitter for the sleep between passes.
                Random r = new Random();

                //Wait until the server is connected and caching is unpaused
                while (!_isServerConnected && !_stopServerCachingThread)
                {
                    Thread.Sleep(500);
                }

                // The notification service is started once per run of this method, after a
                // connection has been seen, and not at all if a stop was requested during the
                // wait.
                if (!_stopServerCachingThread)
                {
                    //Start the server notification service
                    SiCAMServerWrapper.TryInitializeNotificationService();
                }

                // Each pass fetches notifications and chooses between patching and full download.
                // It then rebuilds restorations, blanks and printing jobs, derives the jobs, and
                // diffs everything. Next it links placed items and restorations, posts the events,
                // and finally sleeps.
                do
                {
                    try
                    {
                        //Wait until the server is connected and caching is unpaused
                        while (!_isServerConnected && !_stopServerCachingThread)
                        {
                            // The same wait runs at the start of every pass, so a disconnect
                            // suspends polling until the status handler reports the server as
                            // connected again.
                            Thread.Sleep(500);
                        }

                        //Force exit from the do loop when thread is cancelled
                        if (_stopServerCachingThread)
                        {
                            // Throwing sends the stop through the catch below. The stop flag is
                            // set, so the sleep is skipped and the loop condition ends the loop.
                            throw new Exception("- ServerCacheThread has been requested to stop. -");
                        }

                        //Obtain notifications
                        restorationNotifications = SiCAMServerWrapper.getRestorationInstanceNotifications(ref notificationsLost);
                        blankNotifications = SiCAMServerWrapper.getBlankNotifications(ref blanksLost);
                        printingJobNotifications = SiCAMServerWrapper.getPrintingJobNotifications(ref printingJobsLost);

                        //Determine if the previous notifications could have been missed by either by the notification service failing or the server
                        //reconnecting
                        hasMissedNotifications = SiCAMServerWrapper.HasNotificationServiceFailed() | notificationsLost | blanksLost | printingJobsLost;

                        //If this is the first iteration, do a full update
                        if (isFirstIteration)
                        {
                            // The first pass always downloads in full, because there is no
                            // previous snapshot to patch.
                            hasFetchedAllRestorations = false;
                        }
                        //If the server has disconnected, had a notification failure, or the last iteration failed, do a full update
                        else if ((_hasServerBeenDisconnected | hasMissedNotifications || restorationNotifications == null || blankNotifications == null || printingJobNotifications == null) | hasFailedIteration)
                        {
                            // Besides forcing a full download, this branch ensures the three
                            // notification lists are non-null whenever patching runs, so the patch
                            // loops below can enumerate them.
                            hasFetchedAllRestorations = false;
                        }
                        else if (hasFetchedAllRestorations)
                        {
                            if (numberOfMaxFetches > 0)
                            {
                                // Patch mode continues while passes remain on the counter.
                                numberOfMaxFetches--;
                            }
                            else
                            {
                                // Counter exhausted: this pass downloads everything. Patching
                                // resumes only after a later pass sees all three notification
                                // lists empty; while notifications keep arriving, none of these
                                // branches change the flag and each pass stays a full download.
                                hasFetchedAllRestorations = false;
                            }
                        }
                        else if (restorationNotifications.Count == 0 && blankNotifications.Count == 0 && printingJobNotifications.Count == 0)
                        {
                            //Every 100 iterations of the worker loop, do a "sanity check" to ensure nothing is missed
                            hasFetchedAllRestorations = true;
                            // Worked trace: a quiet pass sets the counter to 100 and patches. The
                            // next 100 passes patch while counting it down to 0, and the pass
                            // after that downloads in full. At most 101 notification-based passes
                            // therefore run between full downloads, fewer if a disconnect, lost
                            // notification or failed pass intervenes.
                            numberOfMaxFetches = 100;
                        }

                        if (_isServerConnected)
                        {
                            // Cleared only while connected. If the status flips to disconnected
                            // after this line, the handler sets the flag again and the next pass
                            // downloads in full.
                            _hasServerBeenDisconnected = false;
                        }

                        //Update the restorations collection
                        if (hasFetchedAllRestorations)
                        {
                            // Copies the list but not its items, so restorations and
                            // previousRestorations share element objects. Code below that changes
                            // a restoration therefore builds a new instance instead of editing the
                            // shared one, which would change the previous snapshot as well.
                            restorations = new List<SManagedCamRestorationInfo>(previousRestorations);

                            foreach (SiSCAMNotification notification in restorationNotifications)
                            {                                
                                switch (notification.Operation)
                                {
                                    case SiEOperation.ADD:
                                    case SiEOperation.UPDATE:
                                    case SiEOperation.CHANGE:
                                        // Add, update and change are all handled as a refetch: the
                                        // old entry is dropped by GUID and the server's current
                                        // version, if any, takes its place. An empty reply leaves
                                        // the item removed.
                                        restorations.RemoveAll(restoration => restoration.m_sId == notification.GUID);

                                        List<SManagedCamRestorationInfo> tempRestorations = SICAMServer.GetCollectRestorationInstances(
                                        new List<string> { notification.GUID },
                                        ref errorDuringGetCollectInstances);

                                        if (errorDuringGetCollectInstances || tempRestorations == null)
                                        {
                                            // A failed single fetch abandons the whole pass. The
                                            // catch marks the pass as failed, so the next pass
                                            // downloads everything instead of patching.
                                            throw new Exception("- Error while downloading restorations. -");
                                        }

                                        if (tempRestorations.Count > 0)
                                        {
                                            // Only the first returned item is used, even if the
                                            // server answers with several.
                                            restorations.Add(tempRestorations[0]);
                                        }
                                        // A notification list that names the same GUID twice
                                        // refetches it twice; the RemoveAll above keeps at most
                                        // one copy per GUID from these fetches.
                                        break;
                                    case SiEOperation.REMOVE:
                                        // A removal for a GUID that is not cached leaves the list
                                        // unchanged.
                                        restorations.RemoveAll(restoration => restoration.m_sId == notification.GUID);
                                        break;
                                    case SiEOperation.FORCE_DOWN:
                                    default:
                                        //Since no other party can force restorations off the production table, this will be left as unimplemented.
                                        break;
                                }
                            }
                        }
                        else
                        {
                            //Download all restorations
                            restorations = SICAMServer.GetCollectRestorationInstances(errorDuringGetCollect: ref errorDuringGetCollectRestorationInstances);

                            // A null list or a set error flag fails the pass in the same way as a
                            // failed single fetch.
                            if (restorations == null || errorDuringGetCollectRestorationInstances)
                            {
                                throw new Exception("- Error while downloading restoration collection. -");
                            }
                        }

                        //Retrieve the jobs for all restorations
                        foreach (SManagedCamRestorationInfo restoration in restorations)
                        {
                            // Restorations already initialized, such as those carried over from
                            // the previous snapshot, are skipped, so only new or refetched entries
                            // are initialized here.
                            if (!restoration.IsInitializedViaJobs())
                            {
                                restoration.InitializeViaJobs();
                            }
                        }                       

                        //Update the blanks collection
                        if (hasFetchedAllRestorations)
                        {
                            blanks = new List<SManagedCamBlankInfo>(previousBlanks);

                            foreach (SiSCAMNotification notification in blankNotifications)
                            {
                                switch (notification.Operation)
                                {
                                    case SiEOperation.ADD:
                                    case SiEOperation.UPDATE:
                                    case SiEOperation.CHANGE:
                                        // Blank notifications follow the same refetch rules as
                                        // restorations, keyed on m_sBlankGUID.
                                        blanks.RemoveAll(blank => blank.m_sBlankGUID == notification.GUID);

                                        List<SManagedCamBlankInfo> tempBlanks = SICAMServer.GetBlanksWithJobs(
                                        new List<string> { notification.GUID },
                                        out bool errorDuringGetBlanks);

                                        // Each call gets a fresh out flag, so only an error from
                                        // this call counts.
                                        if (errorDuringGetBlanks || tempBlanks == null)
                                        {
                                            throw new Exception("- Error while downloading blanks. -");
                                        }

                                        if (tempBlanks.Count > 0)
                                        {
                                            blanks.Add(tempBlanks[0]);
                                        }
                                        break;
                                    case SiEOperation.REMOVE:
                                        blanks.RemoveAll(blank => blank.m_sBlankGUID == notification.GUID);
                                        break;
                                    case SiEOperation.FORCE_DOWN:
                                    default:
                                        //Since no other party can force blanks off the production table, this will be left as unimplemented.
                                        break;
                                }
                            }
                        }
                        else
                        {
                            //Download all blanks
                            blanks = SICAMServer.GetBlanksWithJobs(errorDuringGetCollect: ref errorDuringGetCollectBlanks);

                            // Full blank download; a failure here abandons the pass like the
                            // restoration download.
                            if (blanks == null || errorDuringGetCollectBlanks)
                            {
                                throw new Exception("- Error while downloading blank collection. -");
                            }
                        }

                        //Retrieve the jobs for all blanks
                        foreach (SManagedCamBlankInfo blank in blanks)
                        {
                            // Two separate initialization steps, each run only if not done yet.
                            // The job lists read from m_Jobs further down depend on them.
                            if (!blank.IsInitializedViaBlankDB())
                            {
                                blank.InitializeViaBlankDB();
                            }

                            if (!blank.IsInitializedViaJobs())
                            {
                                blank.InitializeViaJobs();
                            }
                        }

                        //Update the printing jobs collection
                        if (hasFetchedAllRestorations)
                        {
                            printingJobs = new List<SManagedCamPrintingJobInfo>(previousPrintingJobs);

                            foreach (SiSCAMNotification notification in printingJobNotifications)
                            {
                                switch (notification.Operation)
                                {
                                    case SiEOperation.ADD:
                                    case SiEOperation.UPDATE:
                                    case SiEOperation.CHANGE:
                                        // Printing job notifications follow the same refetch
                                        // rules, keyed on m_sPrintingJobGUID.
                                        printingJobs.RemoveAll(printingJob => printingJob.m_sPrintingJobGUID == notification.GUID);

                                        List<SManagedCamPrintingJobInfo> tempPrintingJobs = SICAMServer.GetPrintingJobsWithJobs(
                                        new List<string> { notification.GUID },
                                        ref errorDuringGetCollectPrintingJobs);

                                        if (errorDuringGetCollectPrintingJobs || tempPrintingJobs == null)
                                        {
                                            throw new Exception("- Error while downloading printing jobs. -");
                                        }

                                        if (tempPrintingJobs.Count > 0)
                                        {
                                            printingJobs.Add(tempPrintingJobs[0]);
                                        }
                                        break;
                                    case SiEOperation.REMOVE:
                                        printingJobs.RemoveAll(printingJob => printingJob.m_sPrintingJobGUID == notification.GUID);
                                        break;
                                    case SiEOperation.FORCE_DOWN:
                                    default:
                                        //Since no other party can force printing jobs off the production table, this will be left as unimplemented.
                                        break;
                                }
                            }
                        }
                        else
                        {
                            //Download all printing jobs
                            printingJobs = SICAMServer.GetPrintingJobsWithJobs(errorDuringGetCollect: ref errorDuringGetCollectPrintingJobCollection);

                            // Full printing job download; a failure abandons the pass.
                            if (printingJobs == null || errorDuringGetCollectPrintingJobCollection)
                            {
                                throw new Exception("- Error while downloading printing job collection. -");
                            }
                        }

                        //Retrieve the jobs for all printing jobs
                        foreach (SManagedCamPrintingJobInfo printingJob in printingJobs)
                        {
                            // Same two-step initialization as for blanks; it must finish before
                            // m_Jobs is read below.
                            if (!printingJob.IsInitializedViaBlankDB())
                            {
                                printingJob.InitializeViaBlankDB();
                            }

                            if (!printingJob.IsInitializedViaJobs())
                            {
                                printingJob.InitializeViaJobs();
                            }
                        }

                        //Update the jobs collection
                        jobs = new List<SManagedCamJobInfo>();

                        //Add blank jobs to the jobs collection
                        foreach (SManagedCamBlankInfo blank in blanks)
                        {
                            // In this method the jobs collection is never fetched on its own. It
                            // is rebuilt every pass from m_Jobs of every blank and then every
                            // printing job, with each job first pointed at its owner.
                            foreach (SManagedCamJobInfo job in blank.m_Jobs)
                            {
                                job.InitializeBlank(blank);

                                jobs.Add(job);
                            }
                        }

                        //Add printing job jobs to the jobs collection
                        foreach (SManagedCamPrintingJobInfo printingJob in printingJobs)
                        {
                            foreach (SManagedCamJobInfo job in printingJob.m_Jobs)
                            {                                
                                // Printing job jobs follow the blank jobs in the rebuilt list.
                                job.InitializePrintingJobInfo(printingJob);
                                jobs.Add(job);
                            }
                        }

                        //Determine added/removed/modified blanks
                        removedBlanks = previousBlanks.Except(blanks, blankGUIDEqualityComparer);
                        addedBlanks = blanks.Except(previousBlanks, blankGUIDEqualityComparer);
                        modifiedBlanks = blanks.Except(addedBlanks, blankGUIDEqualityComparer).Except(previousBlanks, blankEqualityComparer);
                        // The queries above keep the old list object they were given as an
                        // argument, so reassigning previousBlanks here does not change what they
                        // yield.
                        previousBlanks = blanks;

                        //Determine added/removed/modified printing jobs
                        removedPrintingJobs = previousPrintingJobs.Except(printingJobs, printingJobGUIDEqualityComparer);
                        addedPrintingJobs = printingJobs.Except(previousPrintingJobs, printingJobGUIDEqualityComparer);
                        modifiedPrintingJobs = printingJobs.Except(addedPrintingJobs, printingJobGUIDEqualityComparer).Except(previousPrintingJobs, printingJobEqualityComparer);
                        // Same diff and hand-over for printing jobs.
                        previousPrintingJobs = printingJobs;

                        //Determine added/removed/modified jobs
                        removedJobs = previousJobs.Except(jobs, jobGUIDEqualityComparer);
                        addedJobs = jobs.Except(previousJobs, jobGUIDEqualityComparer);
                        modifiedJobs = jobs.Except(addedJobs, jobGUIDEqualityComparer).Except(previousJobs, jobEqualityComparer);
                        // Same diff and hand-over for jobs. Modified jobs are judged by the
                        // comparer that has "WithoutPlacedItems" in its name.
                        previousJobs = jobs;

                        //For all blank jobs and printing jobs jobs, add placed items to jobs collection by GUID
                        foreach (SManagedCamBlankInfo blank in addedBlanks)
                        {
                            // For each job of a new blank, placed items are loaded on the owner's
                            // copy of the job and then copied by GUID onto matching entries of
                            // addedJobs and modifiedJobs. Each foreach over those sequences
                            // re-runs its deferred Except query over the current lists.
                            foreach (SManagedCamJobInfo job in blank.m_Jobs)
                            {
                                job.InitializePlacedItems();

                                foreach (SManagedCamJobInfo jobTest in addedJobs)
                                {
                                    if (jobTest.m_sJobGUID == job.m_sJobGUID)
                                    {
                                        jobTest.InitializePlacedItems(job.m_PlacedItems);
                                    }
                                }

                                foreach (SManagedCamJobInfo jobTest in modifiedJobs)
                                {
                                    if (jobTest.m_sJobGUID == job.m_sJobGUID)
                                    {
                                        jobTest.InitializePlacedItems(job.m_PlacedItems);
                                    }
                                }
                            }
                        }

                        // Same placed-item transfer for blanks that changed.
                        foreach (SManagedCamBlankInfo blank in modifiedBlanks)
                        {
                            foreach (SManagedCamJobInfo job in blank.m_Jobs)
                            {
                                job.InitializePlacedItems();

                                foreach (SManagedCamJobInfo jobTest in addedJobs)
                                {
                                    if (jobTest.m_sJobGUID == job.m_sJobGUID)
                                    {
                                        jobTest.InitializePlacedItems(job.m_PlacedItems);
                                    }
                                }

                                foreach (SManagedCamJobInfo jobTest in modifiedJobs)
                                {
                                    if (jobTest.m_sJobGUID == job.m_sJobGUID)
                                    {
                                        jobTest.InitializePlacedItems(job.m_PlacedItems);
                                    }
                                }
                            }
                        }

                        // Same placed-item transfer for new printing jobs.
                        foreach (SManagedCamPrintingJobInfo printingJob in addedPrintingJobs)
                        {
                            foreach (SManagedCamJobInfo job in printingJob.m_Jobs)
                            {
                                job.InitializePlacedItems();

                                foreach (SManagedCamJobInfo jobTest in addedJobs)
                                {
                                    if (jobTest.m_sJobGUID == job.m_sJobGUID)
                                    {
                                        jobTest.InitializePlacedItems(job.m_PlacedItems);
                                    }
                                }

                                foreach (SManagedCamJobInfo jobTest in modifiedJobs)
                                {
                                    if (jobTest.m_sJobGUID == job.m_sJobGUID)
                                    {
                                        jobTest.InitializePlacedItems(job.m_PlacedItems);
                                    }
                                }
                            }
                        }

                        // Same placed-item transfer for printing jobs that changed.
                        foreach (SManagedCamPrintingJobInfo printingJob in modifiedPrintingJobs)
                        {
                            foreach (SManagedCamJobInfo job in printingJob.m_Jobs)
                            {
                                job.InitializePlacedItems();

                                foreach (SManagedCamJobInfo jobTest in addedJobs)
                                {
                                    if (jobTest.m_sJobGUID == job.m_sJobGUID)
                                    {
                                        jobTest.InitializePlacedItems(job.m_PlacedItems);
                                    }
                                }

                                foreach (SManagedCamJobInfo jobTest in modifiedJobs)
                                {
                                    if (jobTest.m_sJobGUID == job.m_sJobGUID)
                                    {
                                        jobTest.InitializePlacedItems(job.m_PlacedItems);
                                    }
                                }
                            }
                        }

                        //Jobs which weren't added corresponding to blank/printing jobs jobs do not have placed items filled & need this initialization
                        foreach (SManagedCamJobInfo job in addedJobs)
                        {
                            // Covers added or modified jobs whose owner was neither added nor
                            // modified. A non-null m_PlacedItems marks the jobs already filled by
                            // the loops above.
                            if (job.m_PlacedItems == null)
                            {
                                job.InitializePlacedItems();
                            }
                        }

                        // Same fallback for modified jobs.
                        foreach (SManagedCamJobInfo job in modifiedJobs)
                        {
                            if (job.m_PlacedItems == null)
                            {
                                job.InitializePlacedItems();
                            }
                        }

                        //Update restorations to indicate if they are placed on a blank/printing job
                        if (hasFetchedAllRestorations)
                        {
                            // Restoration-to-job links are adjusted here only in patch mode. In
                            // full-download mode the restorations keep what InitializeViaJobs set
                            // when they were loaded.
                            foreach (SManagedCamJobInfo job in addedJobs)
                            {
                                if (job.m_PlacedItems != null)
                                {
                                    foreach (SManagedCamRestorationInfo placedItem in job.m_PlacedItems)
                                    {
                                        SManagedCamRestorationInfo placedRestoration = restorations.Find(restoration => restoration.m_sId == placedItem.m_sId);

                                        if (placedRestoration != null && placedRestoration.m_sId == placedItem.m_sId)
                                        {
                                            // The placed restoration is replaced by a new instance
                                            // carrying its previous jobs plus this one, so
                                            // previousRestorations keeps the old object. Example:
                                            // R with [J1], and added job J2 listing R as a placed
                                            // item, gives R' with [J1, J2]. R' is reported as
                                            // modified if the full comparer sees the difference.
                                            SManagedCamRestorationInfo newPlacedRestoration = new SManagedCamRestorationInfo(placedRestoration);

                                            List<SManagedCamJobInfo> newJobs = null;

                                            // A restoration with no job list starts from an empty
                                            // list.
                                            if (placedRestoration.m_Jobs == null)
                                            {
                                                newJobs = new List<SManagedCamJobInfo>();
                                            }
                                            else
                                            {
                                                newJobs = new List<SManagedCamJobInfo>(placedRestoration.m_Jobs);
                                            }

                                            newJobs.Add(job);

                                            newPlacedRestoration.InitializeViaJobs(newJobs);

                                            // Removing by id and appending moves the rebuilt
                                            // restoration to the end of the working list.
                                            restorations.RemoveAll(restoration => restoration.m_sId == placedItem.m_sId);
                                            restorations.Add(newPlacedRestoration);
                                        }
                                    }
                                }
                            }

                            // Count() runs the deferred query. Every restoration still linked to a
                            // removed job is rebuilt without it; for example, R with [J1, J2]
                            // where J1 was removed becomes R' with [J2].
                            if (removedJobs.Count() > 0)
                            {
                                List<SManagedCamRestorationInfo> removedRestorationsTemp = new List<SManagedCamRestorationInfo>();

                                foreach (SManagedCamRestorationInfo restoration in restorations)
                                {
                                    //Get restorations whose jobs may have been removed
                                    if (restoration.m_Jobs != null && restoration.m_Jobs.Any(job => removedJobs.Any(removedJob => job.m_sJobGUID == removedJob.m_sJobGUID)))
                                    {
                                        SManagedCamRestorationInfo newPlacedRestoration = new SManagedCamRestorationInfo(restoration);

                                        List<SManagedCamJobInfo> newJobs = new List<SManagedCamJobInfo>(restoration.m_Jobs);

                                        //Remove restoration's jobs in the removedJobs collection
                                        newJobs.RemoveAll(job => removedJobs.Any(removedJob => job.m_sJobGUID == removedJob.m_sJobGUID));

                                        newPlacedRestoration.InitializeViaJobs(newJobs);

                                        removedRestorationsTemp.Add(newPlacedRestoration);
                                    }
                                }

                                if (removedRestorationsTemp.Count > 0)
                                {
                                    // Swaps the originals for the rebuilt versions by GUID.
                                    // Rebuilding into a separate list first avoids changing
                                    // restorations while the loop above enumerates it.
                                    restorations = restorations.Except(removedRestorationsTemp, restorationGUIDEqualityComparer).ToList();
                                    restorations.AddRange(removedRestorationsTemp);
                                }
                            }
                        }

                        //Determine added/removed/modified restorations
                        removedRestorations = previousRestorations.Except(restorations, restorationGUIDEqualityComparer);
                        addedRestorations = restorations.Except(previousRestorations, restorationGUIDEqualityComparer);
                        modifiedRestorations = restorations.Except(addedRestorations, restorationGUIDEqualityComparer).Except(previousRestorations, restorationEqualityComparer);

                        // The current list becomes the snapshot for the next pass; the queries
                        // above already hold the old list.
                        previousRestorations = restorations;

                        //Retrieve printing jobs/blank jobs for all jobs added/modified
                        foreach (SManagedCamRestorationInfo restoration in addedRestorations)
                        {
                            // Each job of a new restoration is pointed at the current printing job
                            // or blank whose GUID matches, found by linear search. If nothing
                            // matches, null is passed to the initializer.
                            if (restoration.m_Jobs != null && restoration.m_Jobs.Count > 0)
                            {
                                foreach (SManagedCamJobInfo job in restoration.m_Jobs)
                                {
                                    if (job.m_bIsPrintingJob)
                                    {
                                        SManagedCamPrintingJobInfo printingJob = null;

                                        foreach (SManagedCamPrintingJobInfo printingJobOnServer in printingJobs)
                                        {
                                            // Matches the job's printing job GUID against the
                                            // printing jobs of this pass.
                                            if (printingJobOnServer.m_sPrintingJobGUID == job.m_sPrintingJobInfoGUID)
                                            {
                                                printingJob = printingJobOnServer;
                                                break;
                                            }
                                        }

                                        job.InitializePrintingJobInfo(printingJob);
                                    }
                                    else
                                    {
                                        SManagedCamBlankInfo blank = null;

                                        foreach (SManagedCamBlankInfo blankOnServer in blanks)
                                        {
                                            // Jobs not flagged as printing jobs are matched
                                            // against blanks by m_sBlankGUID.
                                            if (blankOnServer.m_sBlankGUID == job.m_sBlankGUID)
                                            {
                                                blank = blankOnServer;
                                                break;
                                            }
                                        }

                                        job.InitializeBlank(blank);
                                    }
                                }
                            }
                        }

                        foreach (SManagedCamRestorationInfo restoration in modifiedRestorations)
                        {
                            // Same owner linking for modified restorations.
                            if (restoration.m_Jobs != null && restoration.m_Jobs.Count > 0)
                            {
                                foreach (SManagedCamJobInfo job in restoration.m_Jobs)
                                {
                                    if (job.m_bIsPrintingJob)
                                    {
                                        SManagedCamPrintingJobInfo printingJob = null;

                                        foreach (SManagedCamPrintingJobInfo printingJobOnServer in printingJobs)
                                        {
                                            if (printingJobOnServer.m_sPrintingJobGUID == job.m_sPrintingJobInfoGUID)
                                            {
                                                printingJob = printingJobOnServer;
                                                break;
                                            }
                                        }

                                        job.InitializePrintingJobInfo(printingJob);
                                    }
                                    else
                                    {
                                        SManagedCamBlankInfo blank = null;

                                        foreach (SManagedCamBlankInfo blankOnServer in blanks)
                                        {
                                            if (blankOnServer.m_sBlankGUID == job.m_sBlankGUID)
                                            {
                                                blank = blankOnServer;
                                                break;
                                            }
                                        }

                                        job.InitializeBlank(blank);
                                    }
                                }
                            }
                        }

                        //Fire events for updated collections.
                        if (removedRestorations.Count() > 0)
                        {
                            // ToList runs the deferred query on the worker thread before queuing,
                            // so the dispatcher action receives a fixed list instead of evaluating
                            // a query against lists the worker may have replaced by then.
                            List<SManagedCamRestorationInfo> removedRestorationsCopy = removedRestorations.ToList();

                            //Post the restoration removal events to the UI thread (required due to collections being
                            //observed by grids/views)
                            Instance.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Instance.RemoveRestorations(removedRestorationsCopy)));

                            //Clear restorations from the local cache
                            removedRestorations = new List<SManagedCamRestorationInfo>();
                        }

                        if (addedRestorations.Count() > 0)
                        {
                            List<SManagedCamRestorationInfo> addedRestorationsCopy = addedRestorations.ToList();

                            // Additions are queued after removals, so a listener handles the
                            // removal batch first.
                            Instance.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Instance.AddRestorations(addedRestorationsCopy)));

                            addedRestorations = new List<SManagedCamRestorationInfo>();
                        }

                        if (modifiedRestorations.Count() > 0)
                        {
                            List<SManagedCamRestorationInfo> modifiedRestorationsCopy = modifiedRestorations.ToList();

                            // Modifications come last for each collection and replace entries by
                            // GUID on the dispatcher thread.
                            Instance.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Instance.UpdateRestorations(modifiedRestorationsCopy)));

                            modifiedRestorations = new List<SManagedCamRestorationInfo>();
                        }

                        if (removedBlanks.Count() > 0)
                        {
                            List<SManagedCamBlankInfo> removedBlanksCopy = removedBlanks.ToList();

                            // Blank batches are queued after all restoration batches.
                            Instance.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Instance.RemoveBlanks(removedBlanksCopy)));

                            removedBlanks = new List<SManagedCamBlankInfo>();
                        }

                        if (addedBlanks.Count() > 0)
                        {
                            List<SManagedCamBlankInfo> addedBlanksCopy = addedBlanks.ToList();

                            Instance.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Instance.AddBlanks(addedBlanksCopy)));

                            addedBlanks = new List<SManagedCamBlankInfo>();
                        }

                        if (modifiedBlanks.Count() > 0)
                        {
                            List<SManagedCamBlankInfo> modifiedBlanksCopy = modifiedBlanks.ToList();

                            Instance.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Instance.UpdateBlanks(modifiedBlanksCopy)));

                            modifiedBlanks = new List<SManagedCamBlankInfo>();
                        }

                        if (removedPrintingJobs.Count() > 0)
                        {
                            List<SManagedCamPrintingJobInfo> removedPrintingJobsCopy = removedPrintingJobs.ToList();

                            // Printing job batches follow the blank batches.
                            Instance.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Instance.RemovePrintingJobs(removedPrintingJobsCopy)));

                            removedPrintingJobs = new List<SManagedCamPrintingJobInfo>();
                        }

                        if (addedPrintingJobs.Count() > 0)
                        {
                            List<SManagedCamPrintingJobInfo> addedPrintingJobsCopy = addedPrintingJobs.ToList();

                            Instance.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Instance.AddPrintingJobs(addedPrintingJobsCopy)));

                            addedPrintingJobs = new List<SManagedCamPrintingJobInfo>();
                        }

                        if (modifiedPrintingJobs.Count() > 0)
                        {
                            List<SManagedCamPrintingJobInfo> modifiedPrintingJobsCopy = modifiedPrintingJobs.ToList();

                            Instance.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Instance.UpdatePrintingJobs(modifiedPrintingJobsCopy)));

                            modifiedPrintingJobs = new List<SManagedCamPrintingJobInfo>();
                        }

                        if (removedJobs.Count() > 0)
                        {
                            List<SManagedCamJobInfo> removedJobsCopy = removedJobs.ToList();

                            // Job batches are queued last, after the blank and printing job
                            // batches they were derived from.
                            Instance.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Instance.RemoveJobs(removedJobsCopy)));

                            removedJobs = new List<SManagedCamJobInfo>();
                        }

                        if (addedJobs.Count() > 0)
                        {
                            List<SManagedCamJobInfo> addedJobsCopy = addedJobs.ToList();

                            Instance.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Instance.AddJobs(addedJobsCopy)));

                            addedJobs = new List<SManagedCamJobInfo>();
                        }

                        if (modifiedJobs.Count() > 0)
                        {
                            List<SManagedCamJobInfo> modifiedJobsCopy = modifiedJobs.ToList();

                            Instance.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => Instance.UpdateJobs(modifiedJobsCopy)));

                            modifiedJobs = new List<SManagedCamJobInfo>();
                        }

                        // Reached only when no step threw, so the next pass is allowed to choose
                        // patch mode.
                        isFirstIteration = false;
                        hasFailedIteration = false;
                    }
                    catch (Exception) { hasFailedIteration = true; }

                    if (!_stopServerCachingThread)
                    {
                        // The sleep is 500 to 599 ms, doubled when this pass downloaded in full or
                        // was due to. For example, r.Next(100) returning 37 gives 537 ms, or 1074
                        // ms after a full download.
                        int n = 500 + r.Next(100);

                        if (!hasFetchedAllRestorations)
                        {
                            n *= 2; //Use less cpu on iterations where we do a "sanity check"
                        }

                        // Skipped entirely once a stop is requested, so a stop does not wait for
                        // the sleep.
                        Thread.Sleep(n);
                        // Blocks while paused, so a pause takes effect only after the current pass
                        // and its sleep. Stop sets the event, so a paused worker returns here and
                        // then leaves the loop.
                        _serverCachingResetEvent.WaitOne();
                    }
                } while (!_stopServerCachingThread);
            }
            catch (ThreadAbortException) { }
            catch (Exception) { }
        }

        /// <summary>
        /// This method starts the worker thread which will update the collections. This method will
        /// send notifications on all of the collections that it cached in the initial fetch so that
        /// objects already monitoring its collections can synchronize to the current state.
        /// </summary>
        public void StartServerCaching()
        {
            //Start server caching for all restoration items
            _stopServerCachingThread = false;
            // Setting the event also releases a worker held by PauseServerCaching.
            _serverCachingResetEvent.Set();

            // A worker that is still alive is reused, and clearing the stop flag above lets it
            // keep looping if it has not yet left its loop. Calling Start right after Stop may
            // therefore create no new thread.
            if (_serverCachingThread == null || !_serverCachingThread.IsAlive)
            {
                _serverCachingThread = new System.Threading.Thread(new ThreadStart(this.CacheStorageServer));
                _serverCachingThread.Name = "ServerCacheThread";
                // The apartment state is set before Start, as SetApartmentState requires.
                // IsBackground lets the process exit without waiting for this thread.
                _serverCachingThread.SetApartmentState(System.Threading.ApartmentState.STA); // Setting the Single Thread
                _serverCachingThread.IsBackground = true;
                _serverCachingThread.Start();
            }
        }

        /// <summary>
        /// This method will cause the worker thread to stop updating the collections.
        /// </summary>
        public void StopServerCaching()
        {
            // The flag is set before the event, so a paused worker that wakes sees the stop at its
            // next check. A download in progress still runs to completion first.
            _stopServerCachingThread = true;
            _serverCachingResetEvent.Set();
        }

        /// <summary>
        /// Pauses the worker thread, which is independent of stopping it with StopServerCaching
        /// </summary>
        public void PauseServerCaching()
        {
            // Does not interrupt the pass in progress; the worker blocks at its WaitOne after that
            // pass and its sleep. The connection waits at the start of a pass do not check the
            // pause.
            _serverCachingResetEvent.Reset();
        }

        /// <summary>
        /// This method will wait up to 10 seconds for the worker thread to complete and stop
        /// </summary>
        public void JoinServerCachingThread()
        {
            if (_serverCachingThread != null && _serverCachingThread.IsAlive)
            {
                // The join is posted to the dispatcher at Render priority, so the caller returns
                // at once. When the action runs, it blocks that dispatcher thread for up to 10000
                // ms; the worker's own BeginInvoke calls do not wait, so the worker can finish
                // meanwhile.
                Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
                {
                    if (!_serverCachingThread.Join(10000))
                    {
                        // Abort raises ThreadAbortException in the worker, which the outermost
                        // catch in CacheStorageServer absorbs.
                        _serverCachingThread.Abort();
                    }
                }));
            }
        }

        #endregion Caching and update-related methods


        #region Event handlers

        /// <summary>
        /// Handles the OnServerStatusChanged event, updating _isServerConnected and, if necessary,
        /// marking that the server has been disconnected.
        /// </summary>
        /// <param name="sender">Object </param>
        /// <param name="e">Not used.</param>
        private void OnServerStatusChanged(object sender, EventArgs e)
        {
            // Re-reads the shared status property instead of using the event arguments, so the
            // flag always holds the latest reported state.
            _isServerConnected = Controls.SiCServerStatus.Instance.IsServerConnected;

            if (!_isServerConnected)
            {
                // Only sets the flag; clearing it is left to the worker. A disconnect followed by
                // a reconnect between two passes therefore still forces a full download.
                _hasServerBeenDisconnected = true;
            }
        }

        #endregion Event handlers
    }
}
