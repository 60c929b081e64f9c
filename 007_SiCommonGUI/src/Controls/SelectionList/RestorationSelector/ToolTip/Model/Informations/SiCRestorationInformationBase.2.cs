/*
 * Base type for tooltip restoration entries. Each entry carries an element id and can be matched
 * against another entry. Subclasses decide the order through CompareTo and a sort priority, and
 * extend Update by calling it first.
 */
using System;
using System.Windows;
using FenraNo.CustomControls.ToothSelector.Comparer;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;

// ReSharper disable once CheckNamespace
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    public abstract class SiCRestorationInformationBase : DependencyObject, IComparable
    {
        protected readonly SiCSmartiesComparer SmartiesComparer = new SiCSmartiesComparer();
        
        public string RestorationElementId { get; set; }

        /// <summary>
        /// This is a separate check, not an override of Equals. It matches only when the runtime
        /// types are identical and the ids are equal.
        /// </summary>
        public bool IsEqualTo(object obj)
        {
            var result = false;
            var restoInfo = obj as SiCRestorationInformationBase;
            if (restoInfo != null && restoInfo.GetType() == GetType() && 
                restoInfo.RestorationElementId.Equals(RestorationElementId))
            {
                result = true;
            }
            return result;
        }

        public virtual void Update(SiCRestorationInformationBase info)
        {
            // The id is written only when it differs.
            if (RestorationElementId != info.RestorationElementId)
            {
                RestorationElementId = info.RestorationElementId;
            }
        }

        public abstract int CompareTo(object obj);

        public abstract int SortPriority { get; }
    }
}
