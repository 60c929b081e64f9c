/*
 * Keeps a list item's unique ID and its text and image resource keys as bindable string
 * properties, and copies them in from an SiSParameterListItemInfo update. OnUpdate sets each
 * property through its setter, so a change notification fires only for a value that actually
 * differs, and then passes the update to the base class.
 */
using System.Timers;

using VelleVan.Consts;
using SiCommonGUI.Base;

namespace SiCommonGUI.ViewModel.Data
{
    public abstract class _SiCParameterListItemInfoViewModel : SiCGeneratedDataViewModelsListBase<SiSParameterListItemInfo>
    {
        private string _uniqueID;
        private string _textResourceKey;
        private string _imageResourceKey;

        public virtual string UniqueID
        {
            get { return _uniqueID; }
            set
            {
                // String != compares by value, so assigning an equal string raises no "UniqueID"
                // notification.
                if (_uniqueID != value)
                {
                    _uniqueID = value;
                    OnPropertyChanged("UniqueID");
                }
            }
        }

        public virtual string TextResourceKey
        {
            get { return _textResourceKey; }
            set
            {
                if (_textResourceKey != value)
                {
                    _textResourceKey = value;
                    OnPropertyChanged("TextResourceKey");
                }
            }
        }

        public virtual string ImageResourceKey
        {
            get { return _imageResourceKey; }
            set
            {
                if (_imageResourceKey != value)
                {
                    _imageResourceKey = value;
                    OnPropertyChanged("ImageResourceKey");
                }
            }
        }

        protected virtual void Initialize()
        {
        }

        protected override void OnUpdate(SiSParameterListItemInfo updateInfo)
        {
            // A null field, or one flagged by SiSStringTemplates.IsIgnore, leaves the current
            // value in place. For example, with UniqueID "A", an update carrying null keeps "A",
            // while "B" replaces it and notifies once.
            if ((updateInfo.m_sUniqueID != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sUniqueID)))
            {
                UniqueID = updateInfo.m_sUniqueID;
            }
            if ((updateInfo.m_sTextResourceKey != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sTextResourceKey)))
            {
                TextResourceKey = updateInfo.m_sTextResourceKey;
            }
            if ((updateInfo.m_sImageResourceKey != null) && (!SiSStringTemplates.IsIgnore(updateInfo.m_sImageResourceKey)))
            {
                ImageResourceKey = updateInfo.m_sImageResourceKey;
            }
            base.OnUpdate(updateInfo);
        }
    }
}
