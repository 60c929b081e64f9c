/*
 * Abstract base view model for one side-panel content area, exposed through both selection-list
 * interfaces and as an automation id provider. It stores the list key, the list type and the
 * visible, enabled, top-level and compact flags through SetField, and calls virtual hooks when the
 * type or compact flag changes. The constructor fixes the starting state: side-area type, hidden,
 * disabled and top-level. Derived classes supply every item operation (add, range add, update,
 * remove, clear, focus loss). RequestOpenOrClose passes through a virtual raiser to the
 * OpenOrCloseRequested event.
 */
using VelleVan.Consts;
using SiCommonGUI.Controls.SelectionList;
using SiCommonGUI.ViewModel.SidePanel.Adapters;
using FenraNo;
using FenraNo.Automation;
using FenraNo.SelectionList;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using SiCommonGUI.ViewModel.SidePanel.Content;

namespace ElteLix.ViewModel.SidePanel.Content
{
    [DebuggerDisplay("SiCSidePanelContentViewModel(GuiElementKey={GuiElementKey}, IsVisible={IsVisible}, IsEnabled={IsEnabled}, IsTopLevel={IsTopLevel})")]
    public abstract class SiCSidePanelContentViewModel : SiCViewModelBase, SiCommonGUI.Controls.SelectionList.SiISelectionList, FenraNo.SelectionList.SiISelectionList<SiSListItemInfoBase, SiESelectionListType>, FenraNo.Automation.SiIAutomationIdProvider
    {

        #region Private Fields
        //============================================================================
        private SiCSelectionListKey _guiElementKey;
        private SiESelectionListType _selectionListType;
        private bool _isVisible;
        private bool _isEnabled;
        private bool _isTopLevel;
        private bool _isCompactView;

        #endregion // Private Fields
        #region Properties
        //============================================================================
        public SiCSelectionListKey GuiElementKey
        {
            get
            {
                return _guiElementKey;
            }
            set
            {
                SetField(ref _guiElementKey, value);
            }
        }

        /// <summary>
        /// Fixed at null for every content view model; derived classes cannot change it.
        /// </summary>
        public System.Type ContainerType => null;

        public SiESelectionListType SelectionListType
        {
            get
            {
                return _selectionListType;
            }

            set
            {
                // The hook fires only when SetField reports a change, so assigning the current
                // value again does nothing. When this runs from the base constructor, a derived
                // override executes before the derived constructor body, so fields that
                // constructor sets are not yet assigned.
                var hasChanged = SetField(ref _selectionListType, value);
                if (hasChanged)
                {
                    // Unfortunately this method is called from the Constructor, so need to override.
                    OnSelectionListTypeChanged();
                }
            }
        }

        //----------------------------------------------------------------------------
        public string AutomationId
        {
            get
            {
                // Fallback used while no key is set, giving "SidePanel_Content_<unknown>".
                var target = "<unknown>";
                if (GuiElementKey != null)
                {
                    // The id depends on the target's ToString: a target that prints as "Tools"
                    // yields "SidePanel_Content_Tools".
                    target = GuiElementKey.GetTarget().ToString();
                }
                return $"SidePanel_Content_{target}";
            }
        }

        public virtual bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                SetField(ref _isVisible, value);
            }
        }

        public virtual bool IsCompactView
        {
            get
            {
                return _isCompactView;
            }
            set
            {
                // Like the list type, the hook runs only on an actual change of the compact flag.
                bool hasChanged = SetField(ref _isCompactView, value);
                if (hasChanged)
                {
                    OnIsCompactViewChanged();
                }
            }
        }

        /// <summary>
        /// Defaults to no sub content; derived classes override it to report their own.
        /// </summary>
        public virtual bool HasSubContent => false;

        public virtual bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                SetField(ref _isEnabled, value);
            }
        }

        public bool IsTopLevel
        {
            get
            {
                return _isTopLevel;
            }
            set
            {
                SetField(ref _isTopLevel, value);
            }
        }


        #endregion // Properties

        #region Events
        //============================================================================

        public event EventHandler<SiCEventArgs<bool>> OpenOrCloseRequested;

        /// <summary>
        /// Virtual so derived classes can intercept or extend the request before subscribers see
        /// it.
        /// </summary>
        protected virtual void OnOpenOrCloseRequested(bool isOpen)
        {
            // With no subscribers the request is silently dropped; the event argument carries the
            // requested open state.
            OpenOrCloseRequested?.Invoke(this, new SiCEventArgs<bool>(isOpen));
        }

        #endregion //Events
        #region Constructor
        //====================================================================
        protected SiCSidePanelContentViewModel(SiCSelectionListKey selectionListKey)
        {
            // The key is stored first so AutomationId resolves to a real target from construction
            // on.
            GuiElementKey = selectionListKey;
            // Every content starts as a side-area list; assigning through the property lets the
            // change hook run when the value differs from the field's initial value.
            SelectionListType = SiESelectionListType.SideArea;
            // New content starts hidden and disabled until a caller turns it on, and is treated as
            // top-level unless changed later.
            IsVisible = false;
            IsEnabled = false;
            IsTopLevel = true;
        }

        #endregion // Constructor

        #region SelectionList protected methods
        //============================================================================



        protected virtual void OnSelectionListTypeChanged()
        {
        }



        /// <summary>
        /// Called after IsCompactView changes; derived classes override it to adapt their layout.
        /// </summary>
        protected virtual void OnIsCompactViewChanged()
        {
            // Nothing to do with base class.
        }

        //--------------------------------------------------------------------------
        #endregion // SelectionList protected methods

        #region Public ISelectionList methods
        //=========================================================================

        public abstract void AddItem(SiSListItemInfoBase info);

        /// <summary>
        /// Derived classes decide what happens to their state when the content loses focus.
        /// </summary>
        public abstract void HandleFocusLost();

        /// <summary>
        /// Takes an untyped list, so derived classes must check the element types themselves.
        /// </summary>
        public abstract void AddRange(System.Collections.IList list);

        //--------------------------------------------------------------------------
        public abstract bool UpdateItem(SiSListItemInfoBase info);

        public abstract bool RemoveItem(SiSListItemInfoBase info);

        public abstract void ClearItems();

        //--------------------------------------------------------------------------
        public virtual void Cleanup()
        {
            // Empty to be overwritten, for most cases.
        }

        //--------------------------------------------------------------------------
        public bool ShowOnCrystalLayer()
        {
            // Base content is never shown on the crystal layer.
            return false;
        }

        //--------------------------------------------------------------------------
        public object GetSelectedItem()
        {
            // Base content reports no selected item.
            return null;
        }

        public void RequestOpenOrClose(bool isOpen)
        {
            // Public entry for open or close requests; it only raises the event and keeps no open
            // state of its own.
            OnOpenOrCloseRequested(isOpen);
        }

        #endregion // Public ISelectionList methods
    }
}
