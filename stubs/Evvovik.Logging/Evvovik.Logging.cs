// Stands in for the Evvovik.Logging library: the reader of the encrypted logging configuration. It holds no key and decodes nothing: it gives an empty NLog configuration, so the program runs with logging unconfigured.
namespace Evvovik.Logging.Config
{
  public static class CEncryptedConfig
  {
    /// <summary>The NLog configuration stored encrypted in the named file beside the program; this stand-in reads no file and gives an empty configuration (no targets, no rules).</summary>
    public static string GetConfig(string fileName)
    {
      return "<nlog />";
    }
  }
}

// The program imports Evvovik.Logging and calls nothing from it; NamespaceDoc only makes the namespace exist.
namespace Evvovik.Logging
{
  internal static class NamespaceDoc { }
}
