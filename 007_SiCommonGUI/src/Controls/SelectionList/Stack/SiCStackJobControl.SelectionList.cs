/*
 * Makes this items control work as a selection list for stack jobs by forwarding the list members
 * to the shared SiCStackJobModel singleton, so every instance reads and changes the same model
 * state. Items arrive as SiSListItemInfoBase and are cast to SiSStackJobInfo before being passed
 * on.
 */
using System.Windows;
using System.Windows.Controls;
using VelleVan.Consts;
using FenraNo.SelectionList;
using System.Collections;

namespace SiCommonGUI.Controls.SelectionList.Stack
{
    /// <summary>
    /// Interaction logic for SiCStackJobControl
    /// </summary>
    public partial class SiCStackJobControl : ItemsControl, SiISelectionList, FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>, SiIMonolithicList
    {
        /// <summary>
        /// Points the default style key at this type, so WPF looks up the theme style defined for
        /// SiCStackJobControl rather than the ItemsControl one.
        /// </summary>
        static SiCStackJobControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCStackJobControl),
                        new FrameworkPropertyMetadata(typeof(SiCStackJobControl)));
        }
        
        #region ISelectionList members
        public SiCSelectionListKey GuiElementKey
        {
            get
            {
                return SiCStackJobModel.Instance.GuiElementKey;
            }

            set
            {
                SiCStackJobModel.Instance.GuiElementKey = value;
            }
        }

        /// <summary>
        /// The interface's IsEnabled setter goes to the WPF IsEnabled property, not to the model.
        /// </summary>
        bool FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>.IsEnabled { set => IsEnabled = value; }

        public void AddRange(IList list)
        {
            SiCStackJobModel.Instance.AddRange(list);
        }

        public void AddItem(SiSListItemInfoBase info)
        {
            // The as cast yields null for any other item type, and that null is what reaches the
            // model.
            var jobInfo = info as SiSStackJobInfo;
            SiCStackJobModel.Instance.AddItem(jobInfo);
        }

        /// <summary>
        /// Reports true whatever the model did with the item; RemoveItem behaves the same way.
        /// </summary>
        public bool UpdateItem(SiSListItemInfoBase info)
        {
            var jobInfo = info as SiSStackJobInfo;
            SiCStackJobModel.Instance.UpdateItem(jobInfo);

            return true;
        }

        public bool RemoveItem(SiSListItemInfoBase info)
        {
            var jobInfo = info as SiSStackJobInfo;
            SiCStackJobModel.Instance.RemoveItem(jobInfo);

            return true;
        }

        public void ClearItems()
        {
            SiCStackJobModel.Instance.ClearItems();
        }

        public SiESelectionListType SelectionListType
        {
            get
            {
                return SiCStackJobModel.Instance.SelectionListType;
            }

            set
            {
                SiCStackJobModel.Instance.SelectionListType = value;
            }
        }

        /// <summary>
        /// Hides UIElement.IsVisible with the model's flag. Code that goes through the base type
        /// still sees WPF's own visibility.
        /// </summary>
        public new bool IsVisible
        {
            get
            {
                return SiCStackJobModel.Instance.IsVisible;
            }

            set
            {
                SiCStackJobModel.Instance.IsVisible = value;
            }
        }

        public bool ShowOnCrystalLayer()
        {
            return true;
            //should be implemented if we want to change order of child view elements
            //in our case ShowOnCrystalLayer does absolutly nothing and can be removed
            //is only here because of base implementation of SiCSelectionListMgr.Add
        }

        public System.Type ContainerType {
            get
            {
                return SiCStackJobModel.Instance.ContainerType;
            }
        }

        public object GetSelectedItem()
        {
            return SiCStackJobModel.Instance.GetSelectedItem();
        }

        public void ListUpdateStarted()
        {
            SiCStackJobModel.Instance.ListUpdateStarted();
        }

        public void ListUpdateCompleted()
        {
            SiCStackJobModel.Instance.ListUpdateCompleted();
        }

        #endregion
    }
}
