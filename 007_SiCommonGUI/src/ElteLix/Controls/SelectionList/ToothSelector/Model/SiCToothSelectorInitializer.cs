/*
 * Holds the two static lookup tables, teeth and smarties, keyed by tooth number, that seed the
 * tooth selector. Both are created once when the class is first used and are shared by every
 * caller. Because each is a SiCCloneableDictionary, a caller can Clone it to get its own set of
 * representation objects instead of changing the shared ones. Smarty keys include joining keys
 * between neighbouring teeth, and SiCSmartiesComparer sorts them so each joining key sits between
 * the two teeth it joins.
 */
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Manager;
using SiCommonGUI.Controls.SelectionList.RestorationSelector.ToolTip.Model.Informations;
using SiCommonGUI.Controls.SelectionList.ToothSelector.Comparer;

namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Model
{
    internal static class SiCToothSelectorInitializer
    {
        #region Public Properties

        /// <summary>
        /// Returns the shared table itself; changes to its entries are seen by every other user, so
        /// Clone it for an independent set.
        /// </summary>
        public static SiCCloneableDictionary<int, SiCSmartyRespresentation> Smarties
        {
            get { return _smarties; }
        }

        /// <summary>
        /// Returns the shared tooth table itself; Clone gives a copy whose representations are
        /// cloned one by one.
        /// </summary>
        public static SiCCloneableDictionary<int, SiCToothRespresentation> Tooths
        {
            get { return _tooths; }
        }

        #endregion // Public Properties

        #region Private Fields

        /// <summary>
        /// 32 two-digit tooth keys and 30 four-digit keys, each joining two neighbouring teeth,
        /// e.g. 1817 between 18 and 17, 1121 across 11 and 21, 3141 across 31 and 41. Sorted with
        /// SiCSmartiesComparer the upper jaw runs 18, 1817, 17, …, 11, 1121, 21, …, 28, and the
        /// lower jaw 48, 4748, 47, …, 41, 3141, 31, …, 38. Each value is a fresh representation
        /// that is enabled, with its type visible and not turned.
        /// </summary>
        private static readonly SiCCloneableDictionary<int, SiCSmartyRespresentation> _smarties =
            new SiCCloneableDictionary<int, SiCSmartyRespresentation>
            {
                {18, new SiCSmartyRespresentation()},
                {1817, new SiCSmartyRespresentation()},
                {17, new SiCSmartyRespresentation()},
                {1716, new SiCSmartyRespresentation()},
                {16, new SiCSmartyRespresentation()},
                {1615, new SiCSmartyRespresentation()},
                {15, new SiCSmartyRespresentation()},
                {1514, new SiCSmartyRespresentation()},
                {14, new SiCSmartyRespresentation()},
                {1413, new SiCSmartyRespresentation()},
                {13, new SiCSmartyRespresentation()},
                {1312, new SiCSmartyRespresentation()},
                {12, new SiCSmartyRespresentation()},
                {1211, new SiCSmartyRespresentation()},
                {11, new SiCSmartyRespresentation()},
                {1121, new SiCSmartyRespresentation()},
                {21, new SiCSmartyRespresentation()},
                {2122, new SiCSmartyRespresentation()},
                {22, new SiCSmartyRespresentation()},
                {2223, new SiCSmartyRespresentation()},
                {23, new SiCSmartyRespresentation()},
                {2324, new SiCSmartyRespresentation()},
                {24, new SiCSmartyRespresentation()},
                {2425, new SiCSmartyRespresentation()},
                {25, new SiCSmartyRespresentation()},
                {2526, new SiCSmartyRespresentation()},
                {26, new SiCSmartyRespresentation()},
                {2627, new SiCSmartyRespresentation()},
                {27, new SiCSmartyRespresentation()},
                {2728, new SiCSmartyRespresentation()},
                {28, new SiCSmartyRespresentation()},
                {38, new SiCSmartyRespresentation()},
                {3837, new SiCSmartyRespresentation()},
                {37, new SiCSmartyRespresentation()},
                {3736, new SiCSmartyRespresentation()},
                {36, new SiCSmartyRespresentation()},
                {3635, new SiCSmartyRespresentation()},
                {35, new SiCSmartyRespresentation()},
                {3534, new SiCSmartyRespresentation()},
                {34, new SiCSmartyRespresentation()},
                {3433, new SiCSmartyRespresentation()},
                {33, new SiCSmartyRespresentation()},
                {3332, new SiCSmartyRespresentation()},
                {32, new SiCSmartyRespresentation()},
                {3231, new SiCSmartyRespresentation()},
                {31, new SiCSmartyRespresentation()},
                {3141, new SiCSmartyRespresentation()},
                {41, new SiCSmartyRespresentation()},
                {4142, new SiCSmartyRespresentation()},
                {42, new SiCSmartyRespresentation()},
                {4243, new SiCSmartyRespresentation()},
                {43, new SiCSmartyRespresentation()},
                {4344, new SiCSmartyRespresentation()},
                {44, new SiCSmartyRespresentation()},
                {4445, new SiCSmartyRespresentation()},
                {45, new SiCSmartyRespresentation()},
                {4546, new SiCSmartyRespresentation()},
                {46, new SiCSmartyRespresentation()},
                {4647, new SiCSmartyRespresentation()},
                {47, new SiCSmartyRespresentation()},
                {4748, new SiCSmartyRespresentation()},
                {48, new SiCSmartyRespresentation()}
            };

        /// <summary>
        /// The 32 tooth numbers 11–18, 21–28, 31–38 and 41–48; each value is a fresh representation
        /// with Default selection and a Preparation restoration type.
        /// </summary>
        private static readonly SiCCloneableDictionary<int, SiCToothRespresentation> _tooths =
            new SiCCloneableDictionary<int, SiCToothRespresentation>
            {
                {11, new SiCToothRespresentation()},
                {12, new SiCToothRespresentation()},
                {13, new SiCToothRespresentation()},
                {14, new SiCToothRespresentation()},
                {15, new SiCToothRespresentation()},
                {16, new SiCToothRespresentation()},
                {17, new SiCToothRespresentation()},
                {18, new SiCToothRespresentation()},
                {21, new SiCToothRespresentation()},
                {22, new SiCToothRespresentation()},
                {23, new SiCToothRespresentation()},
                {24, new SiCToothRespresentation()},
                {25, new SiCToothRespresentation()},
                {26, new SiCToothRespresentation()},
                {27, new SiCToothRespresentation()},
                {28, new SiCToothRespresentation()},
                {31, new SiCToothRespresentation()},
                {32, new SiCToothRespresentation()},
                {33, new SiCToothRespresentation()},
                {34, new SiCToothRespresentation()},
                {35, new SiCToothRespresentation()},
                {36, new SiCToothRespresentation()},
                {37, new SiCToothRespresentation()},
                {38, new SiCToothRespresentation()},
                {41, new SiCToothRespresentation()},
                {42, new SiCToothRespresentation()},
                {43, new SiCToothRespresentation()},
                {44, new SiCToothRespresentation()},
                {45, new SiCToothRespresentation()},
                {46, new SiCToothRespresentation()},
                {47, new SiCToothRespresentation()},
                {48, new SiCToothRespresentation()}
            };

        #endregion // Private Fields
    }
}
