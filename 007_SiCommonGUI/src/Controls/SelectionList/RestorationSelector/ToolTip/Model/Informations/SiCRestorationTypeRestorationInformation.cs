/*
 * Tooltip entry that holds a restoration type and a design-mode combination as dependency
 * properties. Changes to them therefore reach bindings. It sorts against any other entry by its
 * fixed priority alone. Update copies the id through the base and then both values from another
 * entry of this type.
 */
using System.Windows;
using VelleVan.Consts;

// ReSharper disable once CheckNamespace
namespace SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations
{
    public class SiCRestorationTypeRestorationInformation : SiCRestorationInformationBase
    {
        /// <summary>
        /// The default is -1 cast to the enum, the same as the element view model's constructor
        /// uses.
        /// </summary>
        public static readonly DependencyProperty RestorationTypeDesignModeCombinationProperty =
            DependencyProperty.Register("RestorationTypeDesignModeCombination",
                typeof(VelleVan.Consts.SiERestorationTypeDesignModeCombination),
                typeof(SiCRestorationTypeRestorationInformation),
                new FrameworkPropertyMetadata((SiERestorationTypeDesignModeCombination)(-1)));
        
        /// <summary>
        /// The default is 34 cast to the enum.
        /// </summary>
        public static readonly DependencyProperty RestorationTypeProperty =
            DependencyProperty.Register("RestorationType", typeof(EInterfaceRestorationType),
            typeof(SiCRestorationTypeRestorationInformation), new FrameworkPropertyMetadata(((EInterfaceRestorationType)34)));
        
        public SiERestorationTypeDesignModeCombination RestorationTypeDesignModeCombination
        {
            get { return (SiERestorationTypeDesignModeCombination)GetValue(RestorationTypeDesignModeCombinationProperty); }
            set 
            { SetValue(RestorationTypeDesignModeCombinationProperty, value); }
        }

        public EInterfaceRestorationType RestorationType 
        {
            get { return (EInterfaceRestorationType)GetValue(RestorationTypeProperty); } 
            set { SetValue(RestorationTypeProperty,  value); }
        }

        public override int SortPriority => 200;

        public override int CompareTo(object obj)
        {
            // A null argument, or one that is not an information entry, throws here. The result is
            // the difference of the priorities: against a priority of 100 it returns 100, so this
            // entry sorts after it. Two entries of this type return 0.
            var typedObj = (SiCRestorationInformationBase) obj;
            return SortPriority - typedObj.SortPriority;
        }

        public override void Update(SiCRestorationInformationBase info)
        {
            base.Update(info);
            
            // Entries of other types update only the id, so the two properties keep their values.
            if (info is SiCRestorationTypeRestorationInformation typeInfo)
            {
                RestorationType = typeInfo.RestorationType;
                RestorationTypeDesignModeCombination = typeInfo.RestorationTypeDesignModeCombination;
            }
        }
    }
}
