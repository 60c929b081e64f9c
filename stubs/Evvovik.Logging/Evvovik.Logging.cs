// Stands in for the Evvovik.Logging library: the reader of the encrypted logging configuration. It holds no key and decodes nothing, so the configuration stays unread.
using System;
using System.IO;

namespace Evvovik.Logging.Config
{
  public static class CEncryptedConfig
  {
    /// <summary>The configuration stored encrypted in the named file beside the program; this stand-in cannot decrypt it.</summary>
    public static string GetConfig(string fileName)
    {
      string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
      if (!File.Exists(path))
        throw new FileNotFoundException("The encrypted configuration was not found.", path);
      throw new NotSupportedException("The configuration in '" + path + "' is encrypted and this stand-in holds no key to read it.");
    }
  }
}

// The program imports Evvovik.Logging and calls nothing from it; NamespaceDoc only makes the namespace exist.
namespace Evvovik.Logging
{
  internal static class NamespaceDoc { }
}
