using System.Collections.Generic;
using FenraNo.Base;

namespace FenraNo.SelectionList
{
    /// <summary>
    /// Item model that keeps the values of the info sent for it in a dynamic object, by property
    /// name, and reports each value that changes.
    /// </summary>
    public class SiCSelectionListItemDynamicModel : SiCSelectionListItemModel
    {
        public SiCSelectionListItemDynamicModel()
            : this(new SiCDynamicObject())
        {
        }

        protected SiCSelectionListItemDynamicModel(SiCDynamicObject dynamicObject)
        {
            DynamicObject = dynamicObject;
        }

        public SiCDynamicObject DynamicObject { get; private set; }

        public IDictionary<string, object> Data
        {
            get { return DynamicObject.Values; }
        }

        protected override void Update(object info)
        {
            base.Update(info);
            foreach (string name in DynamicObject.Update(info))
            {
                OnPropertyChanged(name);
            }
        }
    }
}
