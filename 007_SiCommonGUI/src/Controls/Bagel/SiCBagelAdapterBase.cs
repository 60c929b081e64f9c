/*
 * Gives subclasses a way to build and remove a bagel menu by sending selection-list messages to
 * SiCSelectionListManager and getting back the shared SiCBagelManager. A subclass supplies the
 * menu key and may hook the creating, created, deleting and deleted steps. Each adapter subscribes
 * to the manager's property changes on construction. When the manager's IsVisible turns false
 * through any path other than this adapter's own IsVisible setter, the adapter runs Delete.
 */
namespace SiCommonGUI.Controls.Bagel {
    using System.ComponentModel;
    using System.Windows;
    using VelleVan.Consts;
    using SiCommonGUI.Controls.SelectionList;

    public abstract class SiCBagelAdapterBase  :DependencyObject
	{
		protected bool Lock {
			get {
				return this._lock;
			}
		}
		private bool _lock;
		private bool _lockIsVisible;
		protected abstract SiCSelectionListKey CreateMenuKey();

        public bool IsVisible {
            get {
                return SiCBagelManager.Instance.IsVisible;
            }
            set {
                // The flag is raised around the write so that Instance_PropertyChanged does not
                // call Delete for a hide caused by this adapter itself.
                _lockIsVisible = true;
                SiCBagelManager.Instance.IsVisible = value;
                _lockIsVisible = false;
            }
        }

		public SiCBagelAdapterBase() {
            SiCBagelManager.Instance.PropertyChanged += Instance_PropertyChanged;
        }

        /// <summary>
        /// The _lock flag blocks reentrant calls made while a create is in progress, for example
        /// from OnCreating or OnCreated. The finally block clears it even if a step throws.
        /// </summary>
        protected void Create() {
			if (!this._lock) {
                this._lock = true;
                try {
                    SiSMessageGUISelectionListData data = CreateData(SiEMessageAction.CREATE);
                    OnCreating(data, SiEMessageAction.CREATE);
                    SendToManager(data);
                    OnCreated(SiCBagelManager.Instance, data);
                }
                finally {
                    this._lock = false;
                }
			}
		}

        public void Delete() {
            OnDeleting();
            SiSMessageGUISelectionListData data = CreateData(SiEMessageAction.DELETE);
            SendToManager(data);
            OnDeleted();
        }

		/// <summary>
		/// Each message gets a fresh key from CreateMenuKey, an empty parent key and an empty item
		/// list. OnCreating can fill that list for CREATE, while Delete sends it unchanged.
		/// </summary>
		protected SiSMessageGUISelectionListData CreateData(SiEMessageAction msgAction) {
			SiSMessageGUISelectionListData data = new SiSMessageGUISelectionListData {
				selectionListKey = CreateMenuKey(),
				parentSelectionListKey = new SiCSelectionListKey(),
				eMsgAction = msgAction,
				aBagelItemList = new System.Collections.Generic.List<VelleVan.Consts.SiSBagelItemInfo>()
			};
			return data;
		}

		protected SiCBagelManager SendToManager(SiSMessageGUISelectionListData data) {
			// The `as` cast returns null if the manager answers with anything other than a
			// SiCBagelManager.
			return SiCSelectionListManager.Instance.ProcessMessage(data) as SiCBagelManager;
		}

		protected virtual void OnCreating(SiSMessageGUISelectionListData data, SiEMessageAction itemAction){}
		protected virtual void OnCreated(SiCBagelManager bagelModel, SiSMessageGUISelectionListData data){}
		protected virtual void OnDeleted(){}
		protected virtual void OnDeleting(){}

        private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == "IsVisible" && !IsVisible && !this._lockIsVisible) {
                Delete();
            }
        }
    }
}
