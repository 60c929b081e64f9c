// Stands in for MimeTypeLookup of the Evvovik.Web library: the content type an uploaded file is sent with.
using System.Collections.Generic;
using System.IO;

namespace Evvovik.Web
{
  public class MimeTypeLookup
  {
    private static readonly Dictionary<string, string> _types = new Dictionary<string, string>
    {
      { ".zip", "application/zip" }, { ".json", "application/json" }, { ".xml", "application/xml" },
      { ".txt", "text/plain" }, { ".log", "text/plain" }, { ".png", "image/png" }, { ".jpg", "image/jpeg" }
    };

    public string GetMimeType(string fileName)
    {
      return _types.TryGetValue(Path.GetExtension(fileName ?? "").ToLowerInvariant(), out string type) ? type : "application/octet-stream";
    }
  }
}
