using System.Runtime.CompilerServices;

namespace FenraNo.Diagnostics
{
    /// <summary>
    /// Where a log call was made: filled in by the compiler when the caller gives nothing.
    /// </summary>
    public class SiCCallSiteInfo
    {
        public SiCCallSiteInfo([CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            MemberName = memberName;
            FilePath = filePath;
            LineNumber = lineNumber;
        }

        /// <summary>
        /// The call site of the caller.
        /// </summary>
        public static SiCCallSiteInfo Create([CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "", [CallerLineNumber] int lineNumber = 0)
        {
            return new SiCCallSiteInfo(memberName, filePath, lineNumber);
        }

        public string MemberName { get; private set; }

        public string FilePath { get; private set; }

        public int LineNumber { get; private set; }

        public override string ToString()
        {
            return string.Format("{0} ({1}:{2})", MemberName, FilePath, LineNumber);
        }
    }
}
