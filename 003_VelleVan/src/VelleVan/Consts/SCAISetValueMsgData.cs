using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// The CAI set-value data under its other name: a handler of this type serves the delegates
    /// of both names.
    /// </summary>
    [Serializable]
    public class SCAISetValueMsgData : SiSCAISetValueMsgData
    {
    }
}
