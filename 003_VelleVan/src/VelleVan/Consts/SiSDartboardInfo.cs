/*
 * Holds a valid area, given as a center and separate x and y radii, plus a cursor position and a
 * mouse event.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDartboardInfo
    {
        public double m_dCenterXOfValidArea;
        public double m_dCenterYOfValidArea;
        public double m_dCursorPositionX;
        public double m_dCursorPositionY;
        public double m_dRadiusXOfValidArea;
        public double m_dRadiusYOfValidArea;
        public SiERangeManipulation m_eMouseEvent;
    }
}
