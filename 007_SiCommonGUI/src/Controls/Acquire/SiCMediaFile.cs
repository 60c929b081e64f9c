/*
 * Pairs a URI with a media type; the constructor sets both, and both stay publicly writable
 * afterwards.
 */
using VelleVan.Consts;
using System;

namespace SiCommonGUI.Controls.Acquire
{
    public class SiCMediaFile
    {
        public SiCMediaFile(Uri uri, VelleVan.Consts.SiEMediaType type)
        {
            this._path = uri;
            this._type = type;
        }


        public Uri _path { get; set; }

        public SiEMediaType _type { get; set; }
    }
}
