/*
 * Keeps the enum target and kind as ints in the base fields and converts them back when they are
 * read, so ToString and Parse round-trip a key through text.
 */
using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// GUI element key whose target and target kind are the enums TTarget and TTargetKind.
    /// </summary>
    [Serializable]
    public abstract class SiCGuiElementKey<TTarget, TTargetKind> : SiCGuiElementKeyBase
        where TTarget : struct, System.Enum
        where TTargetKind : struct, System.Enum
    {
        protected SiCGuiElementKey()
        {
        }

        protected SiCGuiElementKey(TTarget target, TTargetKind targetKind, string targetID)
        {
            // Convert.ToInt32 yields the enum's underlying number and throws OverflowException
            // when that number is outside the Int32 range.
            m_iTarget = Convert.ToInt32(target);
            m_iTargetKind = Convert.ToInt32(targetKind);
            m_sTargetID = targetID;
        }

        public TTarget GetTarget()
        {
            // Enum.ToObject accepts numbers that have no named member and then returns an unnamed
            // enum value.
            return (TTarget)System.Enum.ToObject(typeof(TTarget), m_iTarget);
        }

        public TTargetKind GetTargetKind()
        {
            return (TTargetKind)System.Enum.ToObject(typeof(TTargetKind), m_iTargetKind);
        }

        public override string ToString(string format, IFormatProvider formatProvider)
        {
            return string.Format(formatProvider, "{0},{1},{2}", GetTarget(), GetTargetKind(), GetTargetID());
        }

        /// <summary>
        /// Reads "Target[,TargetKind[,TargetID]]"; target and kind by name or number.
        /// </summary>
        internal override void Parse(string text)
        {
            // The limit of three parts keeps commas inside the ID: "A,B,x,y" yields the ID "x,y".
            string[] parts = text.Split(new[] { ',' }, 3);
            // Enum.Parse ignores case and accepts names or numbers; an unknown name throws
            // ArgumentException.
            m_iTarget = Convert.ToInt32(System.Enum.Parse(typeof(TTarget), parts[0].Trim(), true));
            m_iTargetKind = parts.Length > 1 ? Convert.ToInt32(System.Enum.Parse(typeof(TTargetKind), parts[1].Trim(), true)) : 0;
            m_sTargetID = parts.Length > 2 ? parts[2] : string.Empty;
        }
    }
}
