/*
 * Keeps a fixed revision string and repository URL and turns them into display text. GetUrl
 * removes the keyword markers and a fixed source-path suffix. GetRevision drops everything up to
 * the first colon and blanks out the letters M, S and P.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace SiCommonGUI.Consts
{
    public static class Subversion
    {
        private static string revision = "4:139705MP";
        private static string url = "$URL: http://svn.example/svn/repo/trunk/Sources/Applications/Common/GUI/SiCommonGUI/SiCommonConstsSvn.cs $";

        public static string GetUrl()
        {
            string strUrl = url;
            strUrl = strUrl.Replace("$URL:", "").Replace("$", "").Replace("/Sources/Applications/Common/GUI/SiCommonGUI/SiCommonConstsSvn.cs", "");
            strUrl = strUrl.Trim();
            return strUrl;

        }

        public static string GetRevision()
        {
            // strip colon in all cases e.g. "$Rev: 139705MP $"
            if (revision.Contains(":"))
            {
                // This rewrites the static field itself, so later calls find no colon and return
                // the same text as the first call.
                revision = revision.Substring(revision.IndexOf(':') + 1);
            }

            // Letters become spaces rather than being removed, so the text keeps its length and
            // may end in blanks, for example "139705  ".
            revision = revision.Replace('M', ' ');
            revision = revision.Replace('S', ' ');
            revision = revision.Replace('P', ' ');
            return revision;
        }
    }
}
