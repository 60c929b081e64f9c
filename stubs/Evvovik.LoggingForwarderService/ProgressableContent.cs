// Stands in for the Evvovik.LoggingForwarderService.Net.Http namespace: an upload body that reports its progress, and the HTTP client factory that pins the server's public key.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Evvovik.Net.Http;
using Evvovik.Threading;

namespace Evvovik.LoggingForwarderService.Net.Http
{
  public enum ProgressableContentState { Waiting, Uploading, Completed, Failed }

  public class ProgressableContentWatcherStateChangedEventArgs : EventArgs
  {
    public ProgressableContentWatcherStateChangedEventArgs(ProgressableContentState state) => State = state;

    public ProgressableContentState State { get; }
  }

  public class ProgressableContentWatcherProgressChangedEventArgs : EventArgs
  {
    public ProgressableContentWatcherProgressChangedEventArgs(DateTime time) => Time = time;

    public DateTime Time { get; }
  }

  /// <summary>Follows one upload: its size, the bytes sent so far and its state.</summary>
  public class ProgressableContentWatcher
  {
    private readonly DateTimeProvider _dateTimeProvider;

    public ProgressableContentWatcher(DateTimeProvider dateTimeProvider) => _dateTimeProvider = dateTimeProvider;

    public event EventHandler<ProgressableContentWatcherStateChangedEventArgs> StateChanged;
    public event EventHandler<ProgressableContentWatcherProgressChangedEventArgs> ProgressChanged;

    public ProgressableContentState State { get; private set; }
    public long TotalUploadSize { get; private set; }
    public long BytesUploaded { get; private set; }
    public double UploadPercentage => TotalUploadSize == 0 ? 0 : 100.0 * BytesUploaded / TotalUploadSize;

    internal void SetState(ProgressableContentState state, long totalUploadSize)
    {
      State = state;
      TotalUploadSize = totalUploadSize;
      StateChanged?.Invoke(this, new ProgressableContentWatcherStateChangedEventArgs(state));
    }

    internal void AddBytesUploaded(long bytes)
    {
      BytesUploaded += bytes;
      ProgressChanged?.Invoke(this, new ProgressableContentWatcherProgressChangedEventArgs(_dateTimeProvider.UtcNow));
    }
  }

  /// <summary>Sends a stream in blocks and tells the watcher after each block.</summary>
  public class ProgressableContent : HttpContent
  {
    private const int BlockSize = 64 * 1024;
    private readonly Stream _stream;
    private readonly ProgressableContentWatcher _watcher;

    public ProgressableContent(Stream stream, ProgressableContentWatcher watcher)
    {
      _stream = stream;
      _watcher = watcher;
    }

    protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
    {
      _watcher.SetState(ProgressableContentState.Uploading, _stream.Length);
      try
      {
        byte[] buffer = new byte[BlockSize];
        int read;
        while ((read = await _stream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
        {
          await stream.WriteAsync(buffer, 0, read).ConfigureAwait(false);
          _watcher.AddBytesUploaded(read);
        }
      }
      catch
      {
        _watcher.SetState(ProgressableContentState.Failed, _stream.Length);
        throw;
      }
      _watcher.SetState(ProgressableContentState.Completed, _stream.Length);
    }

    protected override bool TryComputeLength(out long length)
    {
      length = _stream.Length;
      return true;
    }
  }

  /// <summary>Builds clients that accept a server over TLS only when its certificate holds the pinned public key.</summary>
  public class ServerCertificatePinningHttpClientFactory : IHttpClientFactory
  {
    private readonly string _publicKey;

    public ServerCertificatePinningHttpClientFactory(string publicKey) => _publicKey = publicKey;

    public HttpClient CreateClient(Uri baseAddress)
    {
      HttpClientHandler handler = new HttpClientHandler
      {
        ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) =>
          certificate != null && Convert.ToBase64String(certificate.GetPublicKey()) == _publicKey
      };
      return new HttpClient(handler) { BaseAddress = baseAddress };
    }
  }
}
