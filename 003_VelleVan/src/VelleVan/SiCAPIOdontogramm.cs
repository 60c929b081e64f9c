namespace VelleVan
{
    /**
     * <summary>
     * Converts tooth numbers between the international (FDI: quadrant and tooth, 11 to 48) and
     * the American (universal: 1 to 32, from the upper right third molar clockwise) notation.
     * A number that names no permanent tooth converts to 0.
     * </summary>
     */
    public static class SiCAPIOdontogramm
    {
        public static int InternationalToAmerican(int tooth)
        {
            int quadrant = tooth / 10;
            int position = tooth % 10;
            if (quadrant < 1 || quadrant > 4 || position < 1 || position > 8)
            {
                return 0;
            }
            // Upper right and lower left count down to the midline, the other quadrants count up.
            return quadrant == 1 || quadrant == 3 ? (quadrant - 1) * 8 + 9 - position : (quadrant - 1) * 8 + position;
        }

        public static int AmericanToInternational(int tooth)
        {
            if (tooth < 1 || tooth > 32)
            {
                return 0;
            }
            int quadrant = (tooth - 1) / 8 + 1;
            int index = (tooth - 1) % 8 + 1;
            return quadrant * 10 + (quadrant == 1 || quadrant == 3 ? 9 - index : index);
        }
    }
}
