/*
 * Describes one tooth for the selector: its number, restoration type, an optional list of
 * restoration information and a three-state layer flag. Its text form puts the base text on its
 * own line above the tooth's fields.
 */
using System;
using System.Collections.Generic;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Model;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Descriptions
{
    public class SiCToothSelectorToothDescription : SiCToothSelectorDescriptionBase
    {
        public int Tooth
        {
            get;
            set;
        }

        public SiEToothRestorationType ToothRestorationType
        {
            get;
            set;
        }

        public List<SiCRestorationInformationBase> RestorationInformations
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a description can leave the layer question unanswered; like
        /// RestorationInformations, it stays null unless assigned.
        /// </summary>
        public bool? HasLayerWithRestoration
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("[ {3}{4}[ SiCToothSelectorToothDescription: Tooth: {0}, RestorationType: {1}, ToothSelectionState: {2} ] ]", Tooth, ToothRestorationType, ToothSelectionState, base.ToString(), Environment.NewLine);
        }

        /// <summary>
        /// Fixed at 5 for every single tooth, lower than the 8 used for spans.
        /// </summary>
        public override int SortPriority
        {
            get
            {
                return 5;
            }
        }
    }
}
