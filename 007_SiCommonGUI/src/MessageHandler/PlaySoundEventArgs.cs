using VelleVan.Consts;
using System;

namespace SiCommonGUI.MessageHandler
{
    /// <summary>
    /// Klasse für die Übermittlung eines Sound-Blocks, der von einer CGHX-Oberfläche abgespielt werden soll
    /// </summary>
    public class PlaySoundEventArgs : EventArgs
    {
        #region public properties
        /// <summary>
        /// Der abzuspielende Sound
        /// </summary>
        public SiSSoundData Data { get; private set; }
        #endregion public properties

        #region constructor
        ///<param name="data">Der abzuspielende Sound</param>
        public PlaySoundEventArgs(SiSSoundData data)
        {
            // Stored as passed; the private setter means handlers can read the sound, but only
            // this class can replace it.
            Data = data;
        }
        #endregion constructor
    }
}
