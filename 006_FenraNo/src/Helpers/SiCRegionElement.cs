namespace FenraNo.Helpers
{
    /// <summary>
    /// One country: its ISO 3166-1 codes and its name in each language of the first start. The
    /// English name serves en-GB and en-US alike.
    /// </summary>
    public class SiCRegionElement
    {
        public SiCRegionElement(string numericCode, string threeLetterCode, string enName, string deName, string esName, string frName, string itName)
        {
            NumericCode = numericCode;
            ThreeLetterCode = threeLetterCode;
            EnGBName = enName;
            EnUSName = enName;
            DeDEName = deName;
            EsESName = esName;
            FrFRName = frName;
            ItITName = itName;
        }

        /// <summary>
        /// The numeric code as a number.
        /// </summary>
        public int NumericCodeInt()
        {
            return int.Parse(NumericCode, System.Globalization.CultureInfo.InvariantCulture);
        }

        public string NumericCode { get; private set; }
        public string ThreeLetterCode { get; private set; }
        public string DeDEName { get; private set; }
        public string EnGBName { get; private set; }
        public string EnUSName { get; private set; }
        public string EsESName { get; private set; }
        public string FrFRName { get; private set; }
        public string ItITName { get; private set; }
    }
}
