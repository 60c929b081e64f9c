using System.Windows;

using VelleVan.Consts;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    /// <summary>
    /// Class that handles denture teeth restoration information
    /// </summary>
    /// <remarks>
    /// Derived from <see cref="SiCRestorationInformationBase"/>
    /// </remarks>
    public class SiCDentureTeethRestorationInformation : SiCRestorationInformationBase
    {
        #region dependency property

        /// <summary>
        /// Gets or sets the material company
        /// </summary>
        public string MaterialCompany
        {
            get
            {
                return (string)GetValue(MaterialCompanyProperty);
            }
            set { SetValue(MaterialCompanyProperty, value); }
        }
        /// <summary>
        /// Dependency Property for Binding form MaterialCompany
        /// </summary>
        public static readonly DependencyProperty MaterialCompanyProperty =
            DependencyProperty.Register("MaterialCompany", typeof(string), typeof(SiCDentureTeethRestorationInformation),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets line of teeth
        /// </summary>
        public string ToothLine
        {
            get
            {
                return (string)GetValue(ToothLineProperty);
            }
            set { SetValue(ToothLineProperty, value); }
        }
        /// <summary>
        /// Dependency Property for Binding ToothLine
        /// </summary>
        public static readonly DependencyProperty ToothLineProperty =
            DependencyProperty.Register("ToothLine", typeof(string), typeof(SiCDentureTeethRestorationInformation),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets Mold description
        /// </summary>
        public string MoldDescription
        {
            get
            {
                return (string)GetValue(MoldDescriptionProperty);
            }
            set { SetValue(MoldDescriptionProperty, value); }
        }
        /// <summary>
        /// Dependency Property for Binding MoldDescription
        /// </summary>
        public static readonly DependencyProperty MoldDescriptionProperty =
            DependencyProperty.Register("MoldDescription", typeof(string), typeof(SiCDentureTeethRestorationInformation),
            new FrameworkPropertyMetadata(string.Empty));

        #endregion dependency property

        #region implement

        /// <summary>
        /// Get the number indicator used to sort
        /// </summary>
        public override int SortPriority
        {
            // Compared by subtraction in CompareTo. Against a priority of 10 the result is 320 -
            // 10 = 290, so this type sorts after lower priorities.
            get { return 320; }
        }

        /// <summary>
        /// Compare the <see cref="SiCDentureTeethRestorationInformation"/> is bigger, smaller, or the same than the object
        /// </summary>
        public override int CompareTo(object obj)
        {
            // obj must derive from SiCRestorationInformationBase, otherwise the cast throws.
            int objSortPriority = ((SiCRestorationInformationBase)obj).SortPriority;
            return SortPriority - objSortPriority;
        }

        /// <summary>
        /// Update values from given restoration
        /// </summary>
        /// <remarks>
        /// Override this method if you have additional properties to update!
        /// </remarks>
        public override void Update(SiCRestorationInformationBase info)
        {
            // Base fields are copied first, so they update even when info is another subtype.
            base.Update(info);

            // When info is not this type, only the base fields above change.
            SiCDentureTeethRestorationInformation source = info as SiCDentureTeethRestorationInformation;
            if (source != null)
            {
                // A null or ignore-marked source value keeps the current value. This way a partial
                // update never clears the field.
                if (source.MaterialCompany != null && !SiSStringTemplates.IsIgnore(source.MaterialCompany))
                {
                    MaterialCompany = source.MaterialCompany;
                }

                if (source.ToothLine != null && !SiSStringTemplates.IsIgnore(source.ToothLine))
                {
                    ToothLine = source.ToothLine;
                }

                if (source.MoldDescription != null && !SiSStringTemplates.IsIgnore(source.MoldDescription))
                {
                    MoldDescription = source.MoldDescription;
                }
            }
        }

        #endregion implement
    }
}
