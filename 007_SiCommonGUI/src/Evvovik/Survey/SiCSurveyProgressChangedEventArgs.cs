namespace Evvovik.Survey
{
    using System;

    /// <summary>
    ///     Progress of a survey file upload, measured on the local computer or reported by the
    ///     remote server (IsRemoteProgress); only the server reports the start and estimated end.
    /// </summary>
    public class SiCSurveyProgressChangedEventArgs : EventArgs
    {
        public SiCSurveyProgressChangedEventArgs(long totalBytes, long transferredBytes, double percentage, DateTime? uploadStarted, DateTime? estimatedUploadEnd, bool isRemoteProgress)
        {
            TotalBytes = totalBytes;
            TransferredBytes = transferredBytes;
            Percentage = percentage;
            UploadStarted = uploadStarted;
            EstimatedUploadEnd = estimatedUploadEnd;
            IsRemoteProgress = isRemoteProgress;
        }

        public long TotalBytes { get; }

        public long TransferredBytes { get; }

        public double Percentage { get; }

        public DateTime? UploadStarted { get; }

        public DateTime? EstimatedUploadEnd { get; }

        public bool IsRemoteProgress { get; }
    }
}
