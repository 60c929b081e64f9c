/*
 * Chooses the tooth picture for one tooth button from its selection state, tooth number and
 * restoration type. Each instance is fixed to one image layer by the ImageType given to its
 * constructor, and that layer selects one of four tables mapping a restoration type to a resource
 * name stem. The main and underlay layers also put a state suffix in front of some stems. The stem
 * and the tooth number form the key IDI_{stem}{number}, which is looked up as a component resource
 * of SiCToothButton. Inputs of the wrong count or type, and types that map to no stem, give
 * DependencyProperty.UnsetValue.
 */
using FenraNo.Converters;
using FenraNo.Diagnostics;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Controls;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Model;
using SiCommonGUI.Managers;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Converters
{
    [ValueConversion(typeof(Object[]), typeof(ImageSource))]
    public class SiCToothImageResourceSelector : MarkupExtension, IMultiValueConverter
    {
        #region ImageType enum

        /// <summary>
        /// The four picture layers a tooth button can draw; each converter instance serves exactly
        /// one of them.
        /// </summary>
        public enum ImageType
        {
            MainImage,
            UnderlayImage,
            MouseOverImage,
            BackgroundImage
        }

        #endregion

        /// <summary>
        /// Set once by the constructor; it decides which mapping table Convert uses.
        /// </summary>
        private readonly ImageType _imageType;

        /// <summary>
        /// The layer cannot change after construction, so each layer needs its own instance.
        /// </summary>
        public SiCToothImageResourceSelector(ImageType imageType)
        {
            this._imageType = imageType;
        }

        #region IMultiValueConverter Members

        /// <summary>
        /// When implemented in a derived class, returns a class that is used to provide the value when inserted in an element tree.
        /// </summary>
        /// <returns>
        /// The value to set on the property where the extension provides the value.
        /// </returns>
        /// <param name="serviceProvider">A class that can provide additional services.</param>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning itself lets the markup extension serve directly as the binding's
            // converter.
            return this;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings must pass exactly three values, in this order: state, tooth number and
            // restoration type.
            if (values.Length != 3)
            {
                return DependencyProperty.UnsetValue;
            }

            Object resource = DependencyProperty.UnsetValue;

            // The as casts give null for missing or differently typed values, and the HasValue
            // check below then leaves the result as UnsetValue.
            SiEToothSelectionState? state = values[0] as SiEToothSelectionState?;
            int? toothNumber = values[1] as int?;
            SiEToothRestorationType? restorationType = values[2] as SiEToothRestorationType?;

            EProduct eProduct = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;

            if (state.HasValue && toothNumber.HasValue && restorationType.HasValue)
            {
                bool isUpper = false;

                // isUpper is set only for the four products listed. It changes the state suffixes
                // and the preparation and inlay stems; all other products use the default set.
                switch (eProduct)
                {
                    case EProduct.SiemensPrograms:
                    case EProduct.InLab:
                    case EProduct.Precision:
                    case EProduct.Primescan:
                        {
                            isUpper = true;
                            break;
                        }
                    default:
                        break;
                }

                // Stays null unless the active layer's table maps the restoration type to a stem.
                string resourceType = null;

                if (_imageType == ImageType.MainImage)
                {
                    string stateSuffix;

                    // Focus gives P_ when isUpper and B_ otherwise. Selected always gives O_. Any
                    // other state gives B_ when isUpper and no suffix otherwise.
                    switch (state.Value)
                    {
                        case SiEToothSelectionState.Focus:
                            stateSuffix = isUpper ? "P_" : "B_";
                            break;
                        case SiEToothSelectionState.Selected:
                            stateSuffix = "O_";
                            break;
                        default:
                            stateSuffix = isUpper ? "B_" : "";
                            break;
                    }

                    // Example: a Selected Crown on tooth 14 gives the stem O_Crown and the key
                    // IDI_O_Crown14. A Preparation ignores the state and gives Crown or Prep
                    // depending on isUpper.
                    switch (restorationType.Value)
                    {
                        // No main image is drawn for empty, missing or dotted-line teeth.
                        case SiEToothRestorationType.None:
                        case SiEToothRestorationType.Missing:
                        case SiEToothRestorationType.DottedLine:
                            resourceType = null;
                            break;
                        case SiEToothRestorationType.Preparation:
                            resourceType = isUpper ? "Crown" : "Prep";
                            break;
                        case SiEToothRestorationType.Abutment:
                            resourceType = stateSuffix + "Abut";
                            break;
                        case SiEToothRestorationType.Crown:
                        case SiEToothRestorationType.Inlay:
                        case SiEToothRestorationType.Veneer:
                        case SiEToothRestorationType.CrownAbutment:
                        case SiEToothRestorationType.Pontic:
                        case SiEToothRestorationType.Telescope:
                        case SiEToothRestorationType.Framework:
                        case SiEToothRestorationType.FrameworkPontic:
                        case SiEToothRestorationType.ImplantPlanning:
                            // These stems reuse the enum member name, so renaming a member changes
                            // the resource key it needs.
                            resourceType = stateSuffix + restorationType.Value.ToString();
                            break;
                        // AutoDetect uses the fixed stem A_Crown with no state suffix.
                        case SiEToothRestorationType.AutoDetect:
                            resourceType = "A_Crown";
                            break;
                        // The multilayer types reuse the Abut and Framework stems with the state
                        // suffix.
                        case SiEToothRestorationType.AbutmentMultilayer:
                            resourceType = stateSuffix + "Abut";
                            break;
                        case SiEToothRestorationType.CrownMultilayer:
                            resourceType = stateSuffix + "Framework";
                            break;
                        default:
                            break;
                    }
                }
                else if (_imageType == ImageType.UnderlayImage)
                {
                    string UnderlayImageStateSuffix;

                    // Same state suffix rules as for the main image.
                    switch (state.Value)
                    {
                        case SiEToothSelectionState.Focus:
                            UnderlayImageStateSuffix = isUpper ? "P_" : "B_";
                            break;
                        case SiEToothSelectionState.Selected:
                            UnderlayImageStateSuffix = "O_";
                            break;
                        default:
                            UnderlayImageStateSuffix = isUpper ? "B_" : "";
                            break;
                    }

                    // Only inlays and the two multilayer types get an underlay; every other listed
                    // type leaves it empty.
                    switch (restorationType.Value)
                    {
                        case SiEToothRestorationType.None:
                        case SiEToothRestorationType.Preparation:
                        case SiEToothRestorationType.Crown:
                        case SiEToothRestorationType.Abutment:
                        case SiEToothRestorationType.Veneer:
                        case SiEToothRestorationType.CrownAbutment:
                        case SiEToothRestorationType.Missing:
                        case SiEToothRestorationType.Pontic:
                        case SiEToothRestorationType.Telescope:
                        case SiEToothRestorationType.Framework:
                        case SiEToothRestorationType.DottedLine:
                        case SiEToothRestorationType.FrameworkPontic:
                        case SiEToothRestorationType.ImplantPlanning:
                        case SiEToothRestorationType.AutoDetect:
                            resourceType = null;
                            break;
                        case SiEToothRestorationType.Inlay:
                            // An inlay is drawn over a Crown or a Prep picture depending on
                            // isUpper, without a state suffix.
                            resourceType = isUpper ? "Crown" : "Prep";
                            break;
                        case SiEToothRestorationType.AbutmentMultilayer:
                        case SiEToothRestorationType.CrownMultilayer:
                            // Multilayer types get a state-suffixed crown underlay; for example, a
                            // focused CrownMultilayer with isUpper false gives B_Crown.
                            resourceType = UnderlayImageStateSuffix + "Crown";
                            break;
                        default:
                            break;
                    }
                }
                else if (_imageType == ImageType.BackgroundImage)
                {
                    // Background shapes ignore the selection state. This switch has no default, so
                    // an unlisted type keeps the null stem.
                    switch (restorationType.Value)
                    {
                        case SiEToothRestorationType.None:
                        case SiEToothRestorationType.Preparation:
                        case SiEToothRestorationType.Crown:
                        case SiEToothRestorationType.CrownMultilayer:
                        case SiEToothRestorationType.Inlay:
                        case SiEToothRestorationType.AbutmentMultilayer:
                        case SiEToothRestorationType.Veneer:
                        case SiEToothRestorationType.CrownAbutment:
                        case SiEToothRestorationType.Missing:
                        case SiEToothRestorationType.DottedLine:
                        case SiEToothRestorationType.ImplantPlanning:
                        case SiEToothRestorationType.AutoDetect:
                            resourceType = null;
                            break;
                        case SiEToothRestorationType.Abutment:
                            resourceType = "AbutShadow";
                            break;
                        case SiEToothRestorationType.Pontic:
                            resourceType = "PonticShadow";
                            break;
                        case SiEToothRestorationType.Telescope:
                        case SiEToothRestorationType.Framework:
                            resourceType = "Stump";
                            break;
                        case SiEToothRestorationType.FrameworkPontic:
                            resourceType = "FrameworkPonticShadow";
                            break;
                    }
                }
                else if (_imageType == ImageType.MouseOverImage)
                {
                    // The hover glow also ignores the state. Example: a Pontic on tooth 21 gives
                    // PonticGlow and the key IDI_PonticGlow21.
                    switch (restorationType.Value)
                    {
                        case SiEToothRestorationType.None:
                            resourceType = null;
                            break;
                        case SiEToothRestorationType.Preparation:
                        case SiEToothRestorationType.Crown:
                        case SiEToothRestorationType.CrownMultilayer:
                        case SiEToothRestorationType.Inlay:
                        case SiEToothRestorationType.AbutmentMultilayer:
                        case SiEToothRestorationType.Veneer:
                        case SiEToothRestorationType.CrownAbutment:
                        // AutoDetect and the crown-like types all share the single ToothGlow stem.
                        case SiEToothRestorationType.AutoDetect:
                            resourceType = "ToothGlow";
                            break;
                        case SiEToothRestorationType.Missing:
                        case SiEToothRestorationType.DottedLine:
                            // Missing and dotted-line teeth share the MissingGlow stem.
                            resourceType = "MissingGlow";
                            break;
                        case SiEToothRestorationType.Abutment:
                            resourceType = "AbutGlow";
                            break;
                        case SiEToothRestorationType.Pontic:
                        case SiEToothRestorationType.Telescope:
                        case SiEToothRestorationType.Framework:
                        case SiEToothRestorationType.FrameworkPontic:
                        case SiEToothRestorationType.ImplantPlanning:
                            // The enum name plus Glow, for example FrameworkGlow.
                            resourceType = restorationType.Value.ToString() + "Glow";
                            break;
                    }
                }

                // A null stem means this layer has nothing to draw, and the result stays
                // UnsetValue.
                if (resourceType != null)
                {
                    // The tooth number is appended as is; for example, the stem Abut and tooth 36
                    // give IDI_Abut36.
                    resourceType = String.Format("IDI_{0}{1}", resourceType, toothNumber.Value);
                    // TryFindResource returns null rather than throwing when the key is absent, so
                    // a missing picture yields null instead of UnsetValue.
                    resource = Application.Current.TryFindResource(new ComponentResourceKey(typeof(SiCToothButton), resourceType));
                }
            }

            return resource;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
