/*
 * Single flag telling whether the live image is shown; a plain bool, so it reads false until set.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSShowLiveImageParams
    {
        public bool m_bShow;
    }
}
