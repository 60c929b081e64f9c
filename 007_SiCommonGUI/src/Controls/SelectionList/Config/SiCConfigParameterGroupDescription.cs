/*
 * Groups configuration parameter list items by the GroupID of their user control, returning null
 * as the group name for other item types and for empty or ignored IDs.
 */
using System.ComponentModel;
using System.Globalization;

namespace SiCommonGUI.Controls.SelectionList.Config
{
	public class SiCConfigParameterGroupDescription : GroupDescription
	{
		public static SiCConfigParameterGroupDescription Default
		{
			// Each access builds a new instance, so callers never share one description object.
			get
			{
				return new SiCConfigParameterGroupDescription();
			}
		}

		public override object GroupNameFromItem(object item, int level, CultureInfo culture)
		{
			string groupName = null;

			if (item is SiCSelectionListItemCtrlModel<VelleVan.Consts.SiSConfigParametersInfo, SiCIconPresenterButton> listItem)
			{
				if (!VelleVan.Consts.SiSStringTemplates.IsIgnore(listItem.ItemControl.UserControl.GroupID)
					&& !string.IsNullOrEmpty(listItem.ItemControl.UserControl.GroupID))
				{
					groupName = listItem.ItemControl.UserControl.GroupID;
				}
			}

			return groupName;
		}
	}
}
