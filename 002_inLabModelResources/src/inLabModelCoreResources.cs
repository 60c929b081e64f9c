/*
 * Defines a WPF resource dictionary that also holds a table of unsigned integer identifiers, one
 * per message or label, grouped by topic into numeric blocks. Each block sits in its own hundred
 * above 9974000: file and load messages, licensing, jaw element names, workflow step warnings,
 * model cutting and reset prompts, and model computation failures. Names ending in TITLE and TEXT
 * come in pairs whose values differ by one, with the title on the lower value. The constants are
 * static, so callers can read them without creating the dictionary.
 */
namespace inLabModelResources
{
    using System.Windows;

    public partial class inLabModelCoreResources : ResourceDictionary
    {
        /// <summary>
        /// Lowest value in the table; the rest of this first block follows in consecutive steps up
        /// to 9974021.
        /// </summary>
        public const uint IDS_STR_GM_HOMEPAGE = 9974000;

        /// <summary>
        /// Because these are const fields, C# copies their values into every assembly that uses
        /// them at compile time, so changing a number means rebuilding those callers as well. All
        /// values in this class are distinct.
        /// </summary>
        public const uint IDS_GM_LOAD_CASE_MESSAGE_TITLE    = 9974001;
        public const uint IDS_GM_LOAD_CASE_MESSAGE_TEXT     = 9974002;

        /// <summary>
        /// A standalone entry with no TITLE/TEXT partner, like the STL filter, the export title and
        /// the default label below.
        /// </summary>
        public const uint IDS_GM_FILETYPE_FILTER_GM = 9974003;

        public const uint IDS_GM_FILE_READ_ERROR_TITLE  = 9974004;
        public const uint IDS_GM_FILE_READ_ERROR_TEXT   = 9974005;
        public const uint IDS_GM_FILE_READ_TOO_OLD_TITLE    = 9974006;
        public const uint IDS_GM_FILE_READ_TOO_OLD_TEXT     = 9974007;
        public const uint IDS_GM_FILE_READ_TOO_NEW_TITLE    = 9974008;
        public const uint IDS_GM_FILE_READ_TOO_NEW_TEXT     = 9974009;

        public const uint IDS_GM_GATEWAY_IMPORT_FAIL_TITLE  = 9974010;
        public const uint IDS_GM_GATEWAY_IMPORT_FAIL_TEXT   = 9974011;

        /// <summary>
        /// Numbering follows declaration order, not topic, so this filter takes 9974012 after the
        /// gateway pair instead of sitting next to the other filter at 9974003.
        /// </summary>
        public const uint IDS_GM_FILETYPE_FILTER_STL = 9974012;

        public const uint IDS_GM_EXPORT_FRAMEWORK_TITLE = 9974013;

        public const uint IDS_GM_JAW_EXPORT_ERROR_TITLE = 9974014;
        public const uint IDS_GM_JAW_EXPORT_ERROR_TEXT  = 9974015;

        public const uint IDS_GM_OVERWRITE_MESSAGE_TITLE    = 9974016;
        public const uint IDS_GM_OVERWRITE_MESSAGE_TEXT     = 9974017;

        public const uint IDS_GM_GENERAL_FILE_ERROR_TITLE   = 9974018;
        public const uint IDS_GM_GENERAL_FILE_ERROR_TEXT    = 9974019;

        public const uint IDS_GM_IMPLANT_UNKNOWN_ERROR_TITLE    = 9974020;
        public const uint IDS_GM_IMPLANT_UNKNOWN_ERROR_TEXT     = 9974021;

        /// <summary>
        /// The licensing block starts at 9974101, not 9974100, and values 9974022 through 9974100
        /// are not assigned in this class.
        /// </summary>
        public const uint IDS_GM_LICENSE_EXPIRED = 9974101;
        public const uint IDS_GM_NO_LICENSE      = 9974102;


        public const uint IDS_GM_ELEMENT_NAME_LOWER_JAW = 9974201;
        public const uint IDS_GM_ELEMENT_NAME_UPPER_JAW = 9974202;


        public const uint IDS_GM_BACK_TO_PREPARATION_WARNING_TITLE   = 9974301;
        public const uint IDS_GM_BACK_TO_PREPARATION_WARNING_TEXT    = 9974302;
        public const uint IDS_GM_BACK_TO_CONSTRUCTION_WARNING_TITLE  = 9974303;
        public const uint IDS_GM_BACK_TO_CONSTRUCTION_WARNING_TEXT   = 9974304;


        /// <summary>
        /// The cutting block runs from 9974401 to 9974412, with each failure or prompt as a
        /// consecutive title/text pair.
        /// </summary>
        public const uint IDS_GM_CUT_MODEL_CLEAN_MODEL_FAILED_TITLE              = 9974401;
        public const uint IDS_GM_CUT_MODEL_CLEAN_MODEL_FAILED_TEXT               = 9974402;
        public const uint IDS_GM_CUT_MODEL_BOX_CREATE_FAILED_TITLE               = 9974403;
        public const uint IDS_GM_CUT_MODEL_BOX_CREATE_FAILED_TEXT                = 9974404;
        public const uint IDS_GM_CUT_MODEL_COUNTER_JAW_PROJECTION_ERROR_TITLE    = 9974405;
        public const uint IDS_GM_CUT_MODEL_COUNTER_JAW_PROJECTION_ERROR_TEXT     = 9974406;
        public const uint IDS_GM_CUT_MODEL_COUNTER_JAW_CLEAN_MODEL_FAILED_TITLE  = 9974407;
        public const uint IDS_GM_CUT_MODEL_COUNTER_JAW_CLEAN_MODEL_FAILED_TEXT   = 9974408;
        public const uint IDS_GM_CUT_MODEL_GENERAL_ERROR_TITLE                   = 9974409;
        public const uint IDS_GM_CUT_MODEL_GENERAL_ERROR_TEXT                    = 9974410;
        public const uint IDS_GM_CUT_MODEL_DELETE_ELEMENTS_TITLE                 = 9974411;
        public const uint IDS_GM_CUT_MODEL_DELETE_ELEMENTS_TEXT                  = 9974412;

        public const uint IDS_GM_RESET_MODEL_DELETE_ELEMENTS_TITLE          = 9974413;
        public const uint IDS_GM_RESET_MODEL_DELETE_ELEMENTS_TEXT           = 9974414;
        public const uint IDS_GM_RESET_LABELS_DELETE_ELEMENTS_TITLE         = 9974415;
        public const uint IDS_GM_RESET_LABELS_DELETE_ELEMENTS_TEXT          = 9974416;

        /// <summary>
        /// Sits among the reset entries at 9974417, so the reset prompts continue at 9974420 after
        /// this and the invalid-input pair.
        /// </summary>
        public const uint IDS_GM_DEFAULT_TEXT_LABEL = 9974417;
 
        public const uint IDS_GM_INVALID_ELEMENT_INPUT_TITLE    = 9974418;
        public const uint IDS_GM_INVALID_ELEMENT_INPUT_TEXT     = 9974419;


        public const uint IDS_GM_RESET_STUMPS_DELETE_ELEMENTS_TITLE      = 9974420;
        public const uint IDS_GM_RESET_STUMPS_DELETE_ELEMENTS_TEXT       = 9974421;
        public const uint IDS_GM_RESET_GINGIVAMASKS_DELETE_ELEMENTS_TITLE= 9974422;
        public const uint IDS_GM_RESET_GINGIVAMASKS_DELETE_ELEMENTS_TEXT = 9974423;
        public const uint IDS_GM_RESET_IMPLANTS_DELETE_ELEMENTS_TITLE    = 9974424;
        public const uint IDS_GM_RESET_IMPLANTS_DELETE_ELEMENTS_TEXT     = 9974425;
        public const uint IDS_GM_RESET_BARS_DELETE_ELEMENTS_TITLE        = 9974426;
        public const uint IDS_GM_RESET_BARS_DELETE_ELEMENTS_TEXT         = 9974427;
        public const uint IDS_GM_RESET_CONNECTORS_DELETE_ELEMENTS_TITLE  = 9974428;
        public const uint IDS_GM_RESET_CONNECTORS_DELETE_ELEMENTS_TEXT   = 9974429;


        /// <summary>
        /// The computation-failure block restarts numbering at 9974501, leaving the rest of the
        /// 99744xx range free after 9974429.
        /// </summary>
        public const uint IDS_GM_COMPUTE_GELLER_MODEL_CSG_CONNECTOR_FAILED_TITLE = 9974501;
        public const uint IDS_GM_COMPUTE_GELLER_MODEL_CSG_CONNECTOR_FAILED_TEXT = 9974502;
        public const uint IDS_GM_COMPUTE_CARVEOUT_MODEL_FAILED_TITLE = 9974503;
        public const uint IDS_GM_COMPUTE_CARVEOUT_MODEL_FAILED_TEXT = 9974504;

        public inLabModelCoreResources()
        {
            // Loads the entries this dictionary defines in its markup when an instance is built.
            // The ID constants above do not depend on this call.
            this.InitializeComponent();
        }
    }
}
