/*
 * Represents a magazine bur whose type comes from the low half of its ID, and whose images are
 * cached per GUID across all instances.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using VelleVan;
using VelleVan.Consts;
using VelleVan.Mill;
using SiCommonSysResources;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Annotations;

namespace SiCommonGUI.Controls.Mill.DMU
{
    public class SiCMillDMUMagazineBur : SiCMillBur 
    {
        private static Dictionary<string, ImageSource> Image = new Dictionary<string, ImageSource>();

        public SiCMillDMUMagazineBur(SiSNewMillAvailableBur bur) : base(bur) 
        {
            // Keeps only the low 16 bits, so ID 0x00012345 gives type 0x2345.
            BurType = (Int16)((UInt32)bur.m_iBurID & 0xFFFF);
        }

        public override ImageSource SetBrushFromGUID(string guid)
        {
            ImageSource imageSource;
            if (Image.ContainsKey(guid))
            {
                Image.TryGetValue(guid, out imageSource);
            }
            else
            {
                imageSource = base.SetBrushFromGUID(guid);
                // Null results are not stored, so a failed lookup is retried on the next call.
                if (imageSource != null) { Image.Add(guid, imageSource); }
            }
            return imageSource;
        }
    }
}
