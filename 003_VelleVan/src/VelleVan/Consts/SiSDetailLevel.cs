/*
 * Pairs a detail level with a mill mode feedback value as a list item.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDetailLevel : SiSListItemInfoBase
    {
        public EDetailLevel eDetailLevel;
        public EMillModeFeedback eMillModeFeedback;
    }
}
