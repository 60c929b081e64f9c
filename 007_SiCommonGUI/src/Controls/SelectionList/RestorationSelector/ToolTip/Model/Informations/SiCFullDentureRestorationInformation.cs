/*
 * Holds full denture tooltip data, either for one tooth or for the middle part, and defines its
 * place when sorting. ToothNumber feeds the jaw text and the tooth check through the odontogram
 * manager. CompareTo adds a tooth comparison to the difference of fixed sort priorities. Update
 * copies this type's three values from another full denture entry after the base update.
 */
using System.Windows;

using VelleVan.Consts;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    /// <summary>
    /// Class that handles full denture restoration information
    /// </summary>
    public class SiCFullDentureRestorationInformation : SiCRestorationInformationBase, SiIToothElementInformation
    {
        public static readonly DependencyProperty ToothNumberProperty =
             DependencyProperty.Register("ToothNumber", typeof(int), typeof(SiCFullDentureRestorationInformation),
             new FrameworkPropertyMetadata(0));

        /// <summary>
        /// Gets or sets the tooth number
        /// </summary>
        public int ToothNumber
        {
            get
            {
                return (int)GetValue(ToothNumberProperty);
            }
            set { SetValue(ToothNumberProperty, value); }
        }

        public static readonly DependencyProperty RestorationTypeDesignModeCombinationProperty =
            DependencyProperty.Register(nameof(RestorationTypeDesignModeCombination),
                typeof(SiERestorationTypeDesignModeCombination),
                typeof(SiCFullDentureRestorationInformation),
                new FrameworkPropertyMetadata(SiERestorationTypeDesignModeCombination.Default));

        /// <summary>
        /// Gets or sets the restoration type design mode combination
        /// </summary>
        public SiERestorationTypeDesignModeCombination RestorationTypeDesignModeCombination
        {
            get { return (SiERestorationTypeDesignModeCombination)GetValue(RestorationTypeDesignModeCombinationProperty); }
            set { SetValue(RestorationTypeDesignModeCombinationProperty, value); }
        }

        /// <summary>
        /// Declared with new, so it hides the base class's RestorationType. Code that reaches this
        /// object through the base type uses the base property, while this one defaults to
        /// FullDenture.
        /// </summary>
        public static readonly new DependencyProperty RestorationTypeProperty =
             DependencyProperty.Register("RestorationType", typeof(EInterfaceRestorationType), typeof(SiCFullDentureRestorationInformation),
             new FrameworkPropertyMetadata(EInterfaceRestorationType.FullDenture));

        /// <summary>
        /// Gets or sets the restoration type
        /// </summary>
        public new EInterfaceRestorationType RestorationType
        {
            get { return (EInterfaceRestorationType)GetValue(RestorationTypeProperty); }
            set { SetValue(RestorationTypeProperty, value); }
        }

        public string JawType
        {
            get
            {
                SiCOdontogramManager.SiEJawType jawType = SiCOdontogramManager.GetJawType((uint)ToothNumber);

                if (jawType == SiCOdontogramManager.SiEJawType.None)
                {
                    return string.Empty;
                }
                // String concatenation calls the enum's ToString, so the result is the jaw type
                // member's name with "Jaw" appended.
                return jawType + "Jaw";
            }
        }

        /// <summary>
        /// Gets a bool that indicates that this restoration information belongs to a tooth row and not to the full denture middle part
        /// </summary>
        public bool HasToothNumber
        {
            get
            {
                return SiCOdontogramManager.IsTooth(this.ToothNumber);
            }
        }

        public override int SortPriority
        {
            get { return 10; }
        }

        public override int CompareTo(object obj)
        {
            int toothSortPrio = 0;

            
            // Both checks run in turn, so for an object implementing both interfaces the
            // intermediate rule's result replaces the tooth rule's.
            if (obj is SiIToothElementInformation)
            {
                toothSortPrio = SmartiesComparer.Compare(this.ToothNumber, ((SiIToothElementInformation)obj).ToothNumber);
            }
            if (obj is SiIIntermediateInformation)
            {
                // An intermediate range is packed into one number, start tooth times 100 plus stop
                // tooth. A range from 13 to 15 is therefore compared as 1315 against this tooth
                // number.
                toothSortPrio = SmartiesComparer.Compare(this.ToothNumber, ((SiIIntermediateInformation)obj).StartTooth * 100 + ((SiIIntermediateInformation)obj).StopTooth);
            }

            // obj must be a SiCRestorationInformationBase; any other type makes this cast throw.
            int objSortPriority = ((SiCRestorationInformationBase)obj).SortPriority;
            
            // Against another full denture entry (priority 10) only the tooth term remains.
            // Against an entry with priority 320, the result starts at 10 - 320 = -310 before the
            // tooth term is added.
            return SortPriority - objSortPriority + toothSortPrio;
        }

        public override void Update(SiCRestorationInformationBase info)
        {
            base.Update(info);

            // Values are copied only when the source is also a full denture entry, and then
            // without any check, so a zero tooth number is copied as well.
            SiCFullDentureRestorationInformation source = info as SiCFullDentureRestorationInformation;
            if (source != null)
            {
                this.ToothNumber = source.ToothNumber;
                this.RestorationTypeDesignModeCombination = source.RestorationTypeDesignModeCombination;
                this.RestorationType = source.RestorationType;
            }
        }
    }
}
