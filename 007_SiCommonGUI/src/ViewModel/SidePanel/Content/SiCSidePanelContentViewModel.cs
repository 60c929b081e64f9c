/*
 * Abstract base for side panel content that acts as a selection list. It holds the list key, the
 * list type and the visible, enabled, top-level and compact-view flags as change-notifying
 * properties. Adding, updating, removing and clearing items is left to subclasses. Every setter
 * goes through SetField; the list-type and compact-view setters call their protected hooks only
 * when SetField reports a change. Open or close requests pass from RequestOpenOrClose through the
 * overridable OnOpenOrCloseRequested to the OpenOrCloseRequested event.
 */
using System;
using System.Collections;
using System.Windows;
using FenraNo;
using FenraNo.Automation;
using FenraNo.SelectionList;
using VelleVan;
using SiCommonGUI.Controls.SelectionList;
using VelleVan.Consts;

namespace SiCommonGUI.ViewModel.SidePanel.Content
{
	/// <summary>
	/// The content of the side panel for one kind of selection list (content could mean a list of crowns, of jaw positions, a text edit, ...)
	/// </summary>
	[System.Diagnostics.DebuggerDisplay("SiCSidePanelContentViewModel(GuiElementKey={GuiElementKey}, IsVisible={IsVisible}, IsEnabled={IsEnabled}, IsTopLevel={IsTopLevel})")]
	public abstract class SiCSidePanelContentViewModel : SiCViewModelBase, SiISelectionList, SiISelectionList<SiSListItemInfoBase, SiESelectionListType>, SiIAutomationIdProvider
	{
		#region Fields

		/// <summary>
		/// Backing field for GuiElementKey; AutomationId falls back to a placeholder while it is
		/// null.
		/// </summary>
		private SiCSelectionListKey _guiElementKey;
		private SiESelectionListType _selectionListType;
		private bool _isVisible;
		private bool _isEnabled;
		private bool _isTopLevel;
		private bool _isCompactView;

		#endregion

		#region Constructor
		/// <summary>
		/// New content starts hidden, disabled and top level, with the radio-button-open list type.
		/// OnSelectionListTypeChanged runs here only if that type differs from the field's default,
		/// and a subclass override of it would then execute before the subclass constructor body.
		/// </summary>
		protected SiCSidePanelContentViewModel(SiCSelectionListKey selectionListKey)
		{
			this.GuiElementKey = selectionListKey;
			this.SelectionListType = SiESelectionListType.SELL_RADIO_BUTTON_OPEN;
			this.IsVisible = false;
			this.IsEnabled = false;
			this.IsTopLevel = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The unique key that identifies the list using this content
		/// </summary>
		public SiCSelectionListKey GuiElementKey
		{
			get { return _guiElementKey; }
			set { this.SetField(ref _guiElementKey, value, nameof(this.GuiElementKey)); }
		}

		#endregion

		#region ISelectionList Properties
		/// <summary>
		/// Always null; this content reports no container type.
		/// </summary>
		public Type ContainerType
		{
			get { return null; }
		}

		public SiESelectionListType SelectionListType
		{
			get { return _selectionListType; }
			set
			{
				if (this.SetField(ref _selectionListType, value, nameof(this.SelectionListType)))
				{
					this.OnSelectionListTypeChanged();
				}
			}
		}
		#endregion

		#region ISiAutomationIdProvider

		public string AutomationId
		{
			get
			{
                // Example: a key whose target formats as X gives "SidePanel_Content_X"; with no
                // key the id becomes "SidePanel_Content_<unknown>".
                object element = "<unknown>";
	            if (this.GuiElementKey != null)
	            {
                    element = GuiElementKey.GetTarget();
                }

	            return string.Format("SidePanel_Content_{0}", element);
			}
		}

		#endregion

		#region SelectionList Properties

		public virtual bool IsVisible
		{
			get { return _isVisible; }
			set { this.SetField(ref _isVisible, value, nameof(this.IsVisible)); }
		}

        public virtual bool IsCompactView
        {
            get { return _isCompactView; }
            set
            {
                if (this.SetField(ref _isCompactView, value, nameof(this.IsCompactView)))
                {
                    this.OnIsCompactViewChanged();
                }
            }
        }

        /// <summary>
        /// False at this level; it is virtual so derived content can report nested content.
        /// </summary>
        public virtual bool HasSubContent
        {
            get { return false; }
        }

        public virtual bool IsEnabled
        {
            get { return _isEnabled; }
            set { this.SetField(ref _isEnabled, value, nameof(this.IsEnabled)); }
        }

		public bool IsTopLevel
		{
			get { return _isTopLevel; }
			set { this.SetField(ref _isTopLevel, value, nameof(this.IsTopLevel)); }
		}

		#endregion

		#region SelectionList Methods

		public abstract void AddItem(SiSListItemInfoBase info);

		public abstract void HandleFocusLost();

		public abstract void AddRange(System.Collections.IList list);

		public abstract bool UpdateItem(SiSListItemInfoBase info);

		public abstract bool RemoveItem(SiSListItemInfoBase info);

		public abstract void ClearItems();

		#endregion

        /// <summary>
        /// Raised when it is attempted to open or close the content on the side panel level.
        /// </summary>
        public event EventHandler<SiCEventArgs<Boolean>> OpenOrCloseRequested;

        /// <summary>
        /// Raises the OpenOrCloseRequested event.
        /// </summary>
        /// <param name="isOpen">The desired state of the content.</param>
        protected virtual void OnOpenOrCloseRequested(Boolean isOpen)
        {
            // The null check means raising with no subscribers does nothing instead of throwing.
            if (this.OpenOrCloseRequested != null)
            {
                this.OpenOrCloseRequested(this, new SiCEventArgs<Boolean>(isOpen));
            }
        }

        protected virtual void OnSelectionListTypeChanged()
        {
        }

	    protected virtual void OnIsCompactViewChanged()
	    {}
		#region Public Methods

		public virtual void Cleanup()
		{
		}

		/// <summary>
		/// No selection lists should be displayed in the chrystal layer.
		/// Thus this method returns false.
		/// </summary>
		/// <returns>false</returns>
		public bool ShowOnCrystalLayer()
		{
			return false;
		}

		/// <summary>
		/// Always null here; no selection is tracked at this level.
		/// </summary>
		public object GetSelectedItem()
		{
			return null;
		}

		#endregion

        /// <summary>
        /// Public entry for asking the side panel to open (true) or close (false) this content; it
        /// only raises the event and changes no state of its own.
        /// </summary>
        public void RequestOpenOrClose(Boolean isOpen)
        {
            this.OnOpenOrCloseRequested(isOpen);
        }
	}
}
