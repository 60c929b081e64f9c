/*
 * Inspects a list of available burs for damaged edges and answers with either a visibility or a
 * message text, depending on the binding's target type. For a Visibility target it returns Visible
 * when at least one bur has an edge condition. For a string target it returns a translated message
 * through the language manager. Both passes skip condition values that are not named members of
 * the enum.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using VelleVan.Consts;

namespace SiCommonGUI.Controls.Mill.DMU
{
    public class SiCMagazinFitnessToErrorVisibilityConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object obj;

            // A null value gives UnsetValue. A non-null value of another list type falls through
            // to the Collapsed default below.
            if (value == null) { return DependencyProperty.UnsetValue; }

            List<SiSNewMillAvailableBur> list = value as List<SiSNewMillAvailableBur>;

            // Collapsed is the result for every case that neither branch below replaces.
            obj = Visibility.Collapsed;

            if (list != null && list.Count > 0 && targetType.Equals(typeof(Visibility)))
            {
                foreach (SiSNewMillAvailableBur item in list)
                {
                    // Raw numbers with no named member in the enum are skipped rather than sent to
                    // the switch.
                    if (Enum.IsDefined(typeof(SiEBurCondition), item.m_eBurCondition))
                    {
                        SiEBurCondition eBurCondition = item.m_eBurCondition;

                        // Unknown, NotUsable, OK and OKEnd do not count as damage. Only the five
                        // edge conditions make the marker visible.
                        switch (eBurCondition)
                        {
                            case SiEBurCondition.Unknown:
                            case SiEBurCondition.NotUsable:
                                break;
                            case SiEBurCondition.EdgeBroken:
                            case SiEBurCondition.EdgeWorn:
                            case SiEBurCondition.EdgeRough:
                            case SiEBurCondition.EdgeFractured:
                            case SiEBurCondition.EdgeDeformed:
                                obj = Visibility.Visible;
                                break;
                            case SiEBurCondition.OK:
                            case SiEBurCondition.OKEnd:
                            default:
                                break;
                        }
                    }
                }
            }
           // Nachchli fehlermeldung
            if (list != null && list.Count > 0 && targetType.Equals(typeof(string)))
            {
                List<SiEBurCondition> burConditionList = new List<SiEBurCondition>();
                foreach (SiSNewMillAvailableBur item in list)
                {
                    if (Enum.IsDefined(typeof(SiEBurCondition), item.m_eBurCondition))
                    {
                        SiEBurCondition eBurCondition = item.m_eBurCondition;

                        switch (eBurCondition)
                        {
                            case SiEBurCondition.Unknown:
                            case SiEBurCondition.NotUsable:
                                break;
                            case SiEBurCondition.EdgeBroken:
                            case SiEBurCondition.EdgeWorn:
                            case SiEBurCondition.EdgeRough:
                            case SiEBurCondition.EdgeFractured:
                            case SiEBurCondition.EdgeDeformed:
                                burConditionList.Add(eBurCondition);
                                break;
                            case SiEBurCondition.OK:
                            case SiEBurCondition.OKEnd:
                            default:
                                break;
                        }
                    }
                }
                // Counts burs, not distinct conditions. Two burs that both have EdgeWorn give the
                // general IDS_InstrumentBroken text. A single damaged bur with EdgeWorn looks up
                // IDS_EdgeWorn, a key built from the enum member name.
                if (burConditionList.Count > 1)
                {
                    obj = FenraNo.Manager.SiCLanguageManager.TranslateString(@"IDS_InstrumentBroken", "");
                }
                else if (burConditionList.Count == 1)
                {
                    obj = FenraNo.Manager.SiCLanguageManager.TranslateString(@"IDS_" + burConditionList[0].ToString(), "");
                }
            }
            return obj;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
