/*
 * Fills the response's implant connection type from the chosen item's ImplantConnectionType
 * property and returns true. Null arguments or a missing property return false and leave the
 * response as it was.
 */
using System;
using VelleVan.Consts;
using SiCommonGUI.Controls;

namespace SiCommonGUI.Controls.SelectionList
{
    internal class SiCImplantConnectionTypeResponseBuilder : SiIItemAutoModelResponseBuilder
    {
        #region Implementation of ISelectionListItemAutoModelResponseBuilder

        public bool BuildResponseMessage(SiCSelectionListItemAutoModel item, ref SiSMessageWFASelectionListData response)
        {
            if (item == null || response == null)
            {
                return false;
            }
            object itemSource = item.GetProperty("ImplantConnectionType");

            if (itemSource != null)
            {
                // The value goes through its text, so a stored EImplantConnection, a member name,
                // or a numeric string all parse. Any other text makes Enum.Parse throw
                // ArgumentException.
                response.m_ImplantConnectionTypeInfo = new SiSImplantConnectionTypeInfo
                {
                    m_eImplantConnectionType =
                        (EImplantConnection)
                            Enum.Parse(typeof (EImplantConnection), itemSource.ToString())
                };

                return true;
            }
            return false;
        }
        #endregion Implementation of ISelectionListItemAutoModelResponseBuilder
    }
}
