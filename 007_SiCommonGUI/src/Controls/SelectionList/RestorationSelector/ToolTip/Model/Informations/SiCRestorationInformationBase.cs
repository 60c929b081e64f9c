/*
 * Abstract base for tooltip information entries tied to one restoration element id. Subclasses
 * define the sort priority and ordering and can use the shared SmartiesComparer, while IsEqualTo
 * and Update handle identity and refresh by id.
 */
using System;
using System.Windows;
using FenraNo.CustomControls.ToothSelector.Comparer;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations {
    public abstract class SiCRestorationInformationBase : DependencyObject, IComparable {
        
        public string RestorationElementId {
            get;
            set;
        }

        protected readonly SiCSmartiesComparer SmartiesComparer = new SiCSmartiesComparer();
        public abstract int SortPriority { get; }
        public abstract int CompareTo(object obj);

        public bool IsEqualTo(object obj) {
            bool isEqual = false;
            SiCRestorationInformationBase otherInfo = obj as SiCRestorationInformationBase;
            // Two entries are equal only when they have the same runtime type and the same id, so
            // different kinds of information about one element stay distinct.
            if(otherInfo != null && otherInfo.GetType() == GetType() && otherInfo.RestorationElementId.Equals(RestorationElementId)) {
                isEqual = true;
            }
            return isEqual;
        }

        /// <summary>
        /// Only the id is copied here, and the method is virtual so derived types can also copy
        /// their own data.
        /// </summary>
        public virtual void Update(SiCRestorationInformationBase info) {
            // Update what's the same
            if(RestorationElementId != info.RestorationElementId) {
                this.RestorationElementId = info.RestorationElementId;
            }
        } 
    }
}
