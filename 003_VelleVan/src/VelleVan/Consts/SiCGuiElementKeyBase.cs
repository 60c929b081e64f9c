using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Key of a GUI element (selection list, menu, ...) that the core and the GUI exchange: a
    /// target, a target kind and a target ID. Keys are equal when type and all three parts are;
    /// as a pattern (Match), a kind of 0 and an empty ID match any.
    /// </summary>
    [Serializable]
    public abstract class SiCGuiElementKeyBase : IFormattable
    {
        public int m_iTarget;
        public int m_iTargetKind;
        public string m_sTargetID = string.Empty;

        public int GetTargetInt()
        {
            return m_iTarget;
        }

        public int GetTargetKindInt()
        {
            return m_iTargetKind;
        }

        public void SetTargettKindInt(int targetKind)
        {
            m_iTargetKind = targetKind;
        }

        public string GetTargetID()
        {
            return m_sTargetID ?? string.Empty;
        }

        public void SetTargetID(string targetID)
        {
            m_sTargetID = targetID;
        }

        /// <summary>
        /// The ID as a number (a serial number); 0 when it is none.
        /// </summary>
        public uint GetTargetIDUInt()
        {
            uint id;
            return uint.TryParse(m_sTargetID, out id) ? id : 0;
        }

        public bool IsEmpty()
        {
            return m_iTarget == 0 && m_iTargetKind == 0 && GetTargetID().Length == 0;
        }

        /// <summary>
        /// This key as a pattern: same type and target, and the same kind and ID unless this
        /// key leaves them unset.
        /// </summary>
        public bool Match(SiCGuiElementKeyBase key)
        {
            return key != null && key.GetType() == GetType() && key.m_iTarget == m_iTarget
                && (m_iTargetKind == 0 || key.m_iTargetKind == m_iTargetKind)
                && (GetTargetID().Length == 0 || key.GetTargetID() == GetTargetID());
        }

        /// <summary>
        /// With eGuiKeyFilter_Up this key matches as a pattern (Match), otherwise only an equal key.
        /// </summary>
        public bool MatchByFilter(SiCGuiElementKeyBase key, SiEGuiKeyFilter filter)
        {
            return filter == SiEGuiKeyFilter.eGuiKeyFilter_Up ? Match(key) : Equals(key);
        }

        public override bool Equals(object obj)
        {
            SiCGuiElementKeyBase key = obj as SiCGuiElementKeyBase;
            return key != null && key.GetType() == GetType() && key.m_iTarget == m_iTarget
                && key.m_iTargetKind == m_iTargetKind && key.GetTargetID() == GetTargetID();
        }

        public override int GetHashCode()
        {
            return (m_iTarget * 397 ^ m_iTargetKind) * 397 ^ GetTargetID().GetHashCode();
        }

        public static bool operator ==(SiCGuiElementKeyBase left, SiCGuiElementKeyBase right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(SiCGuiElementKeyBase left, SiCGuiElementKeyBase right)
        {
            return !(left == right);
        }

        public override string ToString()
        {
            return ToString(null, null);
        }

        /// <summary>
        /// "Target,TargetKind,TargetID", the text that SiCGuiElementKeyConverter.FromString reads.
        /// </summary>
        public abstract string ToString(string format, IFormatProvider formatProvider);

        internal abstract void Parse(string text);
    }
}
