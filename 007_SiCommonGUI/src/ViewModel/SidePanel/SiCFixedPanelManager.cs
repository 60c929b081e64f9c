/*
 * Keeps one registry of fixed side panels for the whole process, keyed by the text of their
 * selection target, and builds or removes the content view models shown in them. CreateFixedPanel
 * picks a content type from the target, the current product and the control style. It then either
 * wraps that content in a new top-level panel or attaches it as sub content under existing parent
 * content. Lookups walk each panel's content chain through
 * SiIHierarchicalContentViewModel.SubContent, so a target can be found at any depth.
 * DeleteFixedPanel removes a whole panel when the target owns one, and otherwise clears the sub
 * content slot that holds the target.
 */
using System.Collections.Generic;
using FenraNo;
using VelleVan.Consts;
using SiCommonGUI.Managers;
using SiCommonGUI.ViewModel.SidePanel.Content;

namespace SiCommonGUI.ViewModel.SidePanel
{
    public class SiCFixedPanelManager : SiCNotificationBase
    {
        #region Singleton

        /// <summary>
        /// Created on first access to Instance; the getter does no locking.
        /// </summary>
        static SiCFixedPanelManager _instance;

        /// <summary>
        /// A missing key gives default(TValue), which is null for the panel controls, instead of a
        /// KeyNotFoundException. Setting adds or replaces. Because the indexer uses `new`, this
        /// behaviour applies only when the dictionary is accessed through this type, not through
        /// Dictionary or its interfaces.
        /// </summary>
        public class SiCFixedPanelDictionary<TKey, TValue> : Dictionary<TKey, TValue>
        {
            new public TValue this[TKey key]
            {
                get
                {
                    TValue value;
                    return TryGetValue(key, out value) ? value : default(TValue);
                }
                set
                {
                    base[key] = value;
                }
            }
        }

        /// <summary>
        /// The key is the ToString of the panel's selection target, so at most one top-level panel
        /// is registered per target.
        /// </summary>
        public SiCFixedPanelDictionary<string, Controls.SidePanel.SiCSidePanelFixed> FixedSidePanels { get; private set; }

        public static SiCFixedPanelManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SiCFixedPanelManager();
                }
                return _instance;
            }
        }

        private SiCFixedPanelManager ()
        {
            FixedSidePanels = new SiCFixedPanelDictionary<string, Controls.SidePanel.SiCSidePanelFixed>();
        }

        #endregion

        #region Methods for fixed panels

        public SiCSidePanelViewModel GetFixedPanelViewModel(SiCSelectionListKey selectionListKey)
        {
            // The search includes sub content, so the result is the panel whose chain holds the
            // target at any depth, or null if no chain holds it.
            SiCSidePanelViewModel matchingSidePanelVM = GetMatchingSidePanelVM(selectionListKey.GetTarget(), true);
            return matchingSidePanelVM;
        }

        public SiCSidePanelContentViewModel CreateFixedPanel(SiCSelectionListKey selectionListKey, SiCSelectionListKey parentSelectionListKey)
        {
            SiCSidePanelContentViewModel newContentVM;

            var currentProduct = SiCApplicationInformationManager.Instance.ProductInfo.eProduct;

            // Indications get their own content type only for eEvvovik and eSisaBi. For other
            // products they fall through to stacked items.
            if ( (selectionListKey.GetTarget() == SiESelectionTarget.eSiIndication) &&
                ( (currentProduct == EProduct.eEvvovik) || (currentProduct == EProduct.eSisaBi) ) )
            {
                newContentVM = new SiCIndicationsContentViewModel(selectionListKey);
            }
            else if ( (selectionListKey.GetTarget() == SiESelectionTarget.eSTBI) && (SiCThemeSettings.CurrentControlStyle == EControlStyle.SW_AL))
            {
                newContentVM = new SiCStackedItemsSubContentBelowViewModel(selectionListKey);
            }
            else if ( selectionListKey.GetTarget() == SiESelectionTarget.ContactScanning )
            {
                newContentVM = new SiCStagingContentViewModel(selectionListKey);
            }
            else
            {
                newContentVM = new SiCStackedItemsViewModel(selectionListKey);
            }


            // No parent key means a new top-level panel, and the same view model serves as both
            // DataContext and Content of the control. Dictionary.Add throws if a panel is already
            // registered for this target.
            if ((parentSelectionListKey == null) || parentSelectionListKey.IsEmpty())
            {
                SiCSidePanelViewModel newSidePanelVM = new SiCSidePanelViewModel(newContentVM);
                Controls.SidePanel.SiCSidePanelFixed newSidePanel = new Controls.SidePanel.SiCSidePanelFixed() { DataContext = newSidePanelVM, Content = newSidePanelVM };
                FixedSidePanels.Add(selectionListKey.GetTarget().ToString(), newSidePanel);
                OnPropertyChanged("FixedSidePanels");
            }
            else
            {
                // With a parent key, the new content replaces whatever sub content the parent
                // holds. If no parent is found, or it is not hierarchical, the content is still
                // returned but is attached nowhere.
                var parentSelectionTarget = parentSelectionListKey.GetTarget();
                var parentContentVM = GetMatchingContentVM(parentSelectionTarget) as SiIHierarchicalContentViewModel;
                if (parentContentVM != null)
                {
                    parentContentVM.SubContent = newContentVM;
                }
            }
            return newContentVM;
        }

        public bool DeleteFixedPanel(SiCSelectionListKey selectionListKey)
        {
            // The result is true when a top-level panel was removed or a nested content was
            // detached, and false when the target was found in neither place.
            var deleted = false;
            var selectionTarget = selectionListKey.GetTarget();
            // Only each panel's own SelectionTarget is checked here, so a target that lives as sub
            // content goes to the else branch.
            var sidePanelVM = GetMatchingSidePanelVM(selectionTarget);
            if (sidePanelVM != null)
            {
                // Cleanup runs even when the Remove that follows returns false.
                sidePanelVM.Cleanup();
                var wasRemoved = FixedSidePanels.Remove(selectionTarget.ToString());
                OnPropertyChanged("FixedSidePanels");
                deleted = wasRemoved;
            }
            else
            {
                // returnParent asks for the hierarchical content that holds the target. Clearing
                // its SubContent detaches the target together with everything nested below it.
                var subContentVM = GetMatchingContentVM(selectionTarget, true) as SiIHierarchicalContentViewModel;
                if (subContentVM != null)
                {
                    subContentVM.SubContent = null;
                    deleted = true;
                }
            }
            return deleted;
        }


        // Here, we assume there is only one SiCSidePanelViewModel for each ViewModelType (however many SiCSidePanelFixed's there may be)
        private SiCSidePanelViewModel GetMatchingSidePanelVM(SiESelectionTarget selectionTarget, bool searchSubContent = false)
        {
            // With searchSubContent the panel is found by walking the content chains. Without it,
            // only each panel view model's own SelectionTarget is compared, in dictionary
            // enumeration order.
            SiCSidePanelViewModel matchingSidePanelVM = null;

            if (searchSubContent)
            {
                SiCSidePanelContentViewModel matchingContentVM;
                SiIHierarchicalContentViewModel parentContentVM;
                TryGetMatchingVMHierarchically(selectionTarget, out matchingContentVM, out parentContentVM, out matchingSidePanelVM);
            }
            else
            {
                foreach (var sidePanelKVP in FixedSidePanels)
                {
                    // Null controls, and controls whose DataContext is not a side panel view
                    // model, drop out through the null-conditional chain and never match.
                    var sidePanelVM = sidePanelKVP.Value?.DataContext as SiCSidePanelViewModel;

                    if (sidePanelVM?.SelectionTarget == selectionTarget)
                    {
                        matchingSidePanelVM = sidePanelVM;
                        break;
                    }
                }
            }

            return matchingSidePanelVM;
        }

        // Here, we assume there is only one SiCSidePanelContentViewModel for each ViewModelType (however many SiCSidePanelFixed's there may be)
        private SiCSidePanelContentViewModel GetMatchingContentVM(SiESelectionTarget selectionTarget, bool returnParent = false)
        {
            // Returns the matching content, or with returnParent the hierarchical parent recorded
            // by the walk. Returns null when nothing matches.
            SiCSidePanelContentViewModel matchingContentVM;
            SiIHierarchicalContentViewModel parentContentVM;
            SiCSidePanelViewModel containingSidePanelVM;
            if (TryGetMatchingVMHierarchically(selectionTarget, out matchingContentVM, out parentContentVM, out containingSidePanelVM))
            {
                if (returnParent) { return parentContentVM as SiCSidePanelContentViewModel; }
                else return matchingContentVM;
            }
            return null;
        }

        /// <summary>
        /// Walks each panel's chain from the top: it compares the content key's target, then steps
        /// into SubContent while the content is hierarchical. The first match in enumeration order
        /// wins. Example: panel A holds X, X's sub content is Y, and Y's sub content is Z.
        /// Searching for Z's target compares X and then Y, then returns Z with parent Y and panel
        /// A.
        /// </summary>
        private bool TryGetMatchingVMHierarchically(SiESelectionTarget selectionTarget,
            out SiCSidePanelContentViewModel matchingContentVM, out SiIHierarchicalContentViewModel parentContentVM, out SiCSidePanelViewModel containingSidePanelVM)
        {
            matchingContentVM = null;
            parentContentVM = null;
            containingSidePanelVM = null;

            foreach (var sidePanelKVP in FixedSidePanels)
            {
                var sidePanelVM = sidePanelKVP.Value?.DataContext as SiCSidePanelViewModel;
                var contentVM = sidePanelVM?.Content;

                while (contentVM != null && matchingContentVM == null)
                {
                    if (contentVM.GuiElementKey.GetTarget() == selectionTarget)
                    {
                        matchingContentVM = contentVM;
                        containingSidePanelVM = sidePanelVM;
                        break;
                    }

                    var hierarchicalContentVM = contentVM as SiIHierarchicalContentViewModel;
                    // Content that is not hierarchical ends the chain for this panel.
                    if (hierarchicalContentVM == null) { break; }

                    parentContentVM = hierarchicalContentVM;
                    contentVM = hierarchicalContentVM.SubContent;
                }

                // Once a match is recorded, the outer loop stops as well.
                if (matchingContentVM != null) { break; }
            }

            return (matchingContentVM != null);
        }
        #endregion
    }
}
