using System.Diagnostics.Eventing.Reader;
using VelleVan.Consts;
using VelleVan;


namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// Helptry/selection list button material class.
    /// </summary>
    internal class SiCIconPresenterButtonMaterialClass : SiCIconPresenterButton
    {
        /// <summary>
        /// Gets the material class info in the help tray button model.
        /// </summary>
        /// <value>The material info based on <see name="VelleVan.Consts.SiSMaterialClassInfo"/>.</value>
        public SiSMaterialClassInfo MaterialClass
        {
            // ItemInfo must be a SiSMaterialClassInfo, otherwise the cast throws.
            get { return (SiSMaterialClassInfo)ItemInfo; }
        }

        protected override void OnItemInfoChanged(SiSListItemInfoBase oldItemInfo, SiSListItemInfoBase newItemInfo)
        {
            base.OnItemInfoChanged(oldItemInfo, newItemInfo);

            // Info of any other type leaves the text and icon unchanged.
            SiSMaterialClassInfo materialClass = newItemInfo as SiSMaterialClassInfo;
            if (materialClass != null)
            {
                // An explicit name takes precedence. Otherwise the resource key is "IDS_" plus the
                // enum member name, and a missing key leaves the text as it was.
                if (!SiSStringTemplates.IsIgnore(materialClass.m_sMaterialName))
                {
                    SetText(materialClass.m_sMaterialName);
                }
                else
                {
                    object resource = TryFindResource("IDS_" + materialClass.m_eMaterialClass.ToString());
                    if (resource != null)
                    {
                        SetText(resource.ToString());
                    }
                }
                SetIconName(materialClass.m_eMaterialClass.ToString(), SiEMaterialClass.EndOfEnum.ToString());
            }
        }

        protected override void OnIconClicked(object sender, SiESelectionClickType clickType)
        {
            SiSMessageWFASelectionListData responseData = new SiSMessageWFASelectionListData();
            responseData.selectionListKey = ListKey;
            responseData.selectionClickType = clickType;
            // The response carries the whole info object, not only the enum value.
            responseData.m_MaterialClass = MaterialClass;
            SendResponse(responseData);
        }

        /// <summary>
        /// Determines if current Item info properties matches same properties in provided Item info.
        /// </summary>
        /// <param name="info">The filter to check.</param>
        /// <returns><c>true</c> if the filters are equal.</returns>
        public override bool IsInfoMatchesTo(SiSListItemInfoBase info)
        {
            // Items match on the enum value alone; names are not compared.
            SiSMaterialClassInfo materialClass = info as SiSMaterialClassInfo;
            return materialClass != null &&
                MaterialClass.m_eMaterialClass == materialClass.m_eMaterialClass;
        }
    }
}
