/*
 * Nineteen feature points with the values 0 to 18 in declaration order, from None to
 * INTEROCULAR_DISTANCE.
 */
namespace VelleVan.Consts
{
    public enum SiEFeaturePoint
    {
        None,
        /// <summary>
        /// si_FEATURE_POINT_UNDEFINED is 1, separate from None, which is 0 and the default.
        /// </summary>
        si_FEATURE_POINT_UNDEFINED,
        LEFT_CORNER_OF_EYE,
        RIGHT_CORNER_OF_EYE,
        TIP_OF_NOSE,
        LEFT_EARLOBE,
        RIGHT_EARLOBE,
        LEFT_CORNER_OF_MOUTH,
        RIGHT_CORNER_OF_MOUTH,
        UPPER_LIP_HALF,
        LOWER_LIP_HALF,
        UPPER_LIP_QUARTER,
        LOWER_LIP_QUARTER,
        UPPER_LIP_THREE_QUARTER,
        LOWER_LIP_THREE_QUARTER,
        LEFT_SIDE_OF_FACE,
        RIGHT_SIDE_OF_FACE,
        CHIN,
        INTEROCULAR_DISTANCE
    }
}
