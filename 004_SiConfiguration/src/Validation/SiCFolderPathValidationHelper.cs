using System;
using System.IO;

namespace SiConfiguration.Validation
{
	/// <summary>
	/// Checks the data folders chosen in the first-start dialog.
	/// </summary>
	public static class SiCFolderPathValidationHelper
	{
		/// <summary>
		/// A data path is valid when it names a folder with its full root. "data", "\data" and
		/// "C:data" depend on the current drive or folder and are refused, so is a path with
		/// invalid characters or one that names an existing file.
		/// </summary>
		public static bool IsFolderPathValid(string path)
		{
			if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
			{
				return false;
			}
			try
			{
				return Path.GetPathRoot(path) == Path.GetPathRoot(Path.GetFullPath(path)) && !File.Exists(path);
			}
			catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException || ex is PathTooLongException)
			{
				return false;
			}
		}
	}
}
