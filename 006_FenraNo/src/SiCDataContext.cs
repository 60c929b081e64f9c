using System;
using FenraNo.Base;

namespace FenraNo
{
    /// <summary>
    /// Walks the data objects behind the controls, from an item up through the parents that hold it.
    /// </summary>
    public static class SiCDataContext
    {
        /// <summary>
        /// The nearest holder of <paramref name="dataContext"/> that is a <paramref name="type"/>
        /// (<paramref name="dataContext"/> itself too, with <paramref name="includeSelf"/>); or null.
        /// </summary>
        public static object FindParent(object dataContext, Type type, bool includeSelf)
        {
            object current = includeSelf ? dataContext : (dataContext as SiIChildObject)?.Parent;
            while (current != null && !type.IsInstanceOfType(current))
            {
                current = (current as SiIChildObject)?.Parent;
            }
            return current;
        }
    }
}
