using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Value range of a slider. NaN in a double field and a null flag mean "not sent".
    /// </summary>
    [Serializable]
    public class SiSRangeInfo : SiSItemInfoBase
    {
        public double m_dValue = double.NaN;
        public double m_dInitValue = double.NaN;
        public double m_dMinimum = double.NaN;
        public double m_dMaximum = double.NaN;
        public double m_dSmallChange = double.NaN;
        public double m_dLargeChange = double.NaN;
        public double m_dTickFrequency = double.NaN;
        public double m_dSlidebarSlideFactor = double.NaN;
        /// <summary>
        /// Decimal places shown; a negative precision is not sent.
        /// </summary>
        public int m_iPrecision = -1;
        public string m_sUnit;
        public bool? m_bIsSnapToTickEnabled;
        public bool? m_tsHasValueChanges;
        public bool? m_tsIsMinMaxGUIValidationActive;
        public SiERangeManipulation m_eRangeManipulation;

        /// <summary>
        /// True when the value and both limits are sent.
        /// </summary>
        public bool IsValid()
        {
            return !double.IsNaN(m_dValue) && !double.IsNaN(m_dMinimum) && !double.IsNaN(m_dMaximum);
        }

        public bool IsPrecisionIgnore()
        {
            return m_iPrecision < 0;
        }
    }
}
