namespace VelleVan.Consts
{
    /// <summary>
    /// Members after eLI_None count on from 1, so FeaturePointsOcculsionRight is 2 and
    /// FeaturePointsOverjet is 5; insert new members only at the end.
    /// </summary>
    public enum SiELegendImage
    {
        /// <summary>
        /// ignore this info
        /// </summary>
        eLI_Ignore = 0,

        /// <summary>
        /// no image available
        /// </summary>
        eLI_None = 1,

        /// <summary>
        /// cbite feature right        
        /// </summary>
        eLI_FeaturePointsOcculsionRight,

        /// <summary>
        /// cbite feature left
        /// </summary>
        eLI_FeaturePointsOcculsionLeft,

        /// <summary>
        /// cbite feature overbite
        /// </summary>
        eLI_FeaturePointsOverBite,

        /// <summary>
        /// cbite feature overjet
        /// </summary>
        eLI_FeaturePointsOverjet,
        Undefined = eLI_Ignore,
        Hide = eLI_None
    }
}
