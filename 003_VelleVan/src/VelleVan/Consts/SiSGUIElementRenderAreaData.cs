using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Area of the 3D scene that an element of the GUI covers, in pixels.
    /// </summary>
    [Serializable]
    public class SiSGUIElementRenderAreaData : SiSItemInfoBase
    {
        public SiSGUIElementRenderAreaData(EGUIElementType elementType, int x, int y, int width, int height)
        {
            m_eElementType = elementType;
            m_iX = x;
            m_iY = y;
            m_iWidth = width;
            m_iHeight = height;
        }

        public EGUIElementType m_eElementType;
        public int m_iX;
        public int m_iY;
        public int m_iWidth;
        public int m_iHeight;
    }
}
