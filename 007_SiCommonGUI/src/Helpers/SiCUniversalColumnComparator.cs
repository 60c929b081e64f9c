using System.Reflection;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Compares any object by the string form of the property named in SortMemberPath.
    /// </summary>
    public class SiCUniversalColumnComparator : SiCCustomColumnAlphanumComparator
    {
        /// <summary>
        /// Compare an arbitrary object by its attribute given as SortMemberPath
        /// </summary>
        /// <param name="x">Object to compare with y</param>
        /// <param name="y">Object to compare with x</param>
        /// <returns>The string values of the SortMemberPath property of x and y</returns>
        protected override string[] GetSourceStrings(object x, object y)
        {
            // Initialize all the members to avoid NullPointerExceptions
            string[] sortStrings = new string[2];
            if (x == null |
                y == null)
            {
                return sortStrings;
            }

            // Each object's own type is queried, so x and y may be different classes as long as
            // both have the property. A missing property or a null value leaves null, and the pair
            // then compares equal.
            PropertyInfo xInfo = x.GetType().GetProperty(SortMemberPath);
            if (xInfo != null)
            {
                object xObject = xInfo.GetValue(x, null);
                if (xObject != null)
                {
                    sortStrings[0] = xObject.ToString();
                }
            }

            PropertyInfo yInfo = y.GetType().GetProperty(SortMemberPath);
            if (yInfo != null)
            {
                object yObject = yInfo.GetValue(y, null);
                if (yObject != null)
                {
                    sortStrings[1] = yObject.ToString();
                }
            }
            return sortStrings;
        }
    }
}
