using System;
using FenraNo.Base;
using FenraNo.SelectionList;
using SiCommonGUI.Data;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Item model whose values are the fields of the info type it is initialized with, read by
    /// their property names.
    /// </summary>
    public class SiCSelectionListItemAutoModel : SiCSelectionListItemDynamicModel
    {
        /// <summary>
        /// Without a dynamic object the item keeps its values in a SiCDynamicGuiObject.
        /// </summary>
        public SiCSelectionListItemAutoModel(SiCDynamicObject dynamicObject)
            : base(dynamicObject ?? new SiCDynamicGuiObject())
        {
        }

        /// <summary>
        /// The info type the item was initialized with.
        /// </summary>
        public Type InitType { get; private set; }

        public void Initialize(Type type)
        {
            InitType = type;
            DynamicObject.Initialize(type);
        }

        /// <summary>
        /// The value of the named property, or null if the item has none of that name.
        /// </summary>
        public object GetProperty(string name)
        {
            object value;
            DynamicObject.TryGetValue(name, out value);
            return value;
        }
    }
}
