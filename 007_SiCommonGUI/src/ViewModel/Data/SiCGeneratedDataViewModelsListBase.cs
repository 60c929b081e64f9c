/*
 * Extends a model-based selection list item view model with grouping data (mode, description, ID,
 * horizontal group ID) and a sort index. Each of these raises PropertyChanged under the name held
 * in its static field. OnUpdate copies the values from a T data record after the base update,
 * skipping fields marked invalid or ignore, so a partial record leaves earlier values in place.
 * Both CompareTo implementations order items by SortIndex alone.
 */
using System;
using VelleVan.Consts;
using FenraNo.Base;
using FenraNo.Data;
using FenraNo.SelectionList;

namespace SiCommonGUI.ViewModel.Data
{
    public class SiCGeneratedDataViewModelsListBase<T> : SiCModelBasedSelectionListItemViewModelBase<T>, IComparable, IComparable<SiCGeneratedDataViewModelsListBase<T>> where T : SiSListItemInfoBase
    {
        public static string GroupModePropertyName = "GroupMode";

        private SiEGroupMode _groupMode;
        public virtual VelleVan.Consts.SiEGroupMode GroupMode
        {
            get { return _groupMode; }
            set
            {
                if (_groupMode != value)
                {
                    _groupMode = value;
                    OnPropertyChanged(GroupModePropertyName);
                }
            }
        }

        public static string GroupDescriptionPropertyName = "GroupDescription";

        private string _groupDescription;
        public virtual string GroupDescription
        {
            get { return _groupDescription; }
            set
            {
                // String != compares contents, so assigning an equal string raises no
                // notification.
                if (_groupDescription != value)
                {
                    _groupDescription = value;
                    OnPropertyChanged(GroupDescriptionPropertyName);
                }
            }
        }

        public static string GroupIDPropertyName = "GroupID";

        private string _groupID;
        public virtual string GroupID
        {
            get { return _groupID; }
            set
            {
                if (_groupID != value)
                {
                    _groupID = value;
                    OnPropertyChanged(GroupIDPropertyName);
                }
            }
        }

        public static string HorizontalGroupIDPropertyName = "HorizontalGroupID";

        private string _horizontalGroupID;
        public virtual string HorizontalGroupID
        {
            get { return _horizontalGroupID; }
            set
            {
                if (_horizontalGroupID != value)
                {
                    _horizontalGroupID = value;
                    OnPropertyChanged(HorizontalGroupIDPropertyName);
                }
            }
        }

        public static string SortIndexPropertyName = "SortIndex";

        private ulong _sortIndex;
        public virtual ulong SortIndex
        {
            get { return _sortIndex; }
            set
            {
                if (_sortIndex != value)
                {
                    _sortIndex = value;
                    OnPropertyChanged(SortIndexPropertyName);
                }
            }
        }

        /// <summary>
        /// The base class update runs first; a null data record then changes none of the grouping
        /// fields.
        /// </summary>
        protected override void OnUpdate(T data)
        {
            base.OnUpdate(data);
            if (data != null)
            {
                // GROUPMODE_INVALID means "no change" rather than a mode to store.
                if (data.m_eGroupMode != SiEGroupMode.GROUPMODE_INVALID)
                {
                    GroupMode = data.m_eGroupMode;
                }

                // A null string, or one that SiSStringTemplates.IsIgnore accepts, keeps the
                // current description, so an update cannot clear it to null. The same rule holds
                // for GroupID and HorizontalGroupID below.
                if (data.m_sGroupDescription != null && !SiSStringTemplates.IsIgnore(data.m_sGroupDescription))
                {
                    GroupDescription = data.m_sGroupDescription;
                }

                if (data.m_sGroupID != null && !SiSStringTemplates.IsIgnore(data.m_sGroupID))
                {
                    GroupID = data.m_sGroupID;
                }

                if (data.m_sHorizontalGroupID != null && !SiSStringTemplates.IsIgnore(data.m_sHorizontalGroupID))
                {
                    HorizontalGroupID = data.m_sHorizontalGroupID;
                }

                // The sort index uses its own ignore check from SiSListItemInfoBase, since a ulong
                // cannot be null.
                if (!SiSListItemInfoBase.IsSortindexIgnore(data.m_uiSortIndex))
                {
                    SortIndex = data.m_uiSortIndex;
                }
            }
        }

        /// <summary>
        /// A null other sorts before this item. Otherwise the result is a ulong comparison of
        /// SortIndex; for example, 3 against 7 gives a negative value. Items with equal SortIndex
        /// compare as 0 regardless of their grouping.
        /// </summary>
        int IComparable<SiCGeneratedDataViewModelsListBase<T>>.CompareTo(SiCGeneratedDataViewModelsListBase<T> other)
        {
            if (other == null)
            {
                return 1;
            }

            return SortIndex.CompareTo(other.SortIndex);
        }

        int IComparable.CompareTo(object obj)
        {
            // The as cast turns an object of any other type into null, so such an object yields 1
            // instead of throwing an exception.
            return ((IComparable<SiCGeneratedDataViewModelsListBase<T>>) this).CompareTo(obj as SiCGeneratedDataViewModelsListBase<T>);
        }
    }
}
