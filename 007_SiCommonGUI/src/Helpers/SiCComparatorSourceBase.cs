/*
 * Resolves the values a comparator actually sorts on. When PropertyName is set, the property of
 * that name is read from each operand by reflection; otherwise the operands pass through
 * unchanged. Only group, patient and action-item view models are inspected, and an operand of any
 * other type yields null. If reflection throws, the raw operands are returned instead. Derived
 * comparators call GetSourceObjects first and compare the pair it returns.
 */
using System;
using System.Runtime.CompilerServices;

namespace SiCommonGUI.Helpers
{
    public abstract class SiCComparatorSourceBase : FenraNo.SiCComparatorBase
    {
        /// <summary>
        /// Returns 0, so a derived class that does not override Compare treats every pair as equal.
        /// </summary>
        public override int Compare(object x, object y)
        {
            return 0;
        }

        protected override object[] GetSourceObjects(object x, object y)
        {
            object valX = null;
            object valY = null;
            if (string.IsNullOrEmpty(PropertyName))
                return new object[] { x, y }; // in this case, we do not modify the name

            try
            {
                if (x is FenraNo.Data.SiCGroup<string, Controls.SelectionList.SiCPatientViewModel> groupX)
                    CheckNullGetProperty(groupX, ref valX);
                if (y is FenraNo.Data.SiCGroup<string, Controls.SelectionList.SiCPatientViewModel> groupY)
                    CheckNullGetProperty(groupY, ref valY);
                if (x is Controls.SelectionList.SiCPatientViewModel patientModelX) CheckNullGetProperty(patientModelX, ref valX);
                if (y is Controls.SelectionList.SiCPatientViewModel patientModelY) CheckNullGetProperty(patientModelY, ref valY);
                if (x is Controls.SelectionList.SiCActionItemViewModel actionItemModel)
                {
                    // For DateOfBirth the value is read from the action item's PatientInfo object
                    // rather than from the action item itself.
                    if (PropertyName == "DateOfBirth" && actionItemModel != null) // is be patient
                    {
                        CheckNullGetProperty(actionItemModel.PatientInfo, ref valX);
                    }
                    else CheckNullGetProperty(actionItemModel, ref valX);
                }
                if (y is Controls.SelectionList.SiCActionItemViewModel actionItemModel2)
                {
                    if (PropertyName == "DateOfBirth" && actionItemModel2 != null) // is be patient
                    {
                        CheckNullGetProperty(actionItemModel2.PatientInfo, ref valY);
                    }
                    else CheckNullGetProperty(actionItemModel2, ref valY);
                }

                return new object[] { valX, valY };
            }
            catch (Exception e)
            {
                return new object[] { x, y };
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        protected void CheckNullGetProperty(object propertySource, ref object propertyDestination)
        {
            // The destination keeps its previous value when the source is null or has no public
            // property named PropertyName, which leaves null for a freshly initialised slot.
            if (propertySource != null)
            {
                var patientIdPI = propertySource.GetType().GetProperty(PropertyName);
                if ((patientIdPI != null))
                {
                    propertyDestination = patientIdPI.GetValue(propertySource, null);
                }
            }
        }
    }
}
