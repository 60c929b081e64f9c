/*
 * Once its template is applied, gives the portal dock icon its label and brush and marks it
 * selected. A missing brush resource leaves it unchanged.
 */
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Controls;

public class SiCDockIconPresenterControlPortal : SiCDockIconPresenterControl
{
	public override void OnApplyTemplate()
	{
		base.OnApplyTemplate();
		Brush iconBrush = Application.Current.TryFindResource("IDI_Dockbar_Portal45") as Brush;
		if (iconBrush == null)
		{
			return;
		}
		BindIconLabelFrontTextProperty("IDS_Dockbar_Portal");
		SetDockItemBrush(iconBrush);
		base.Selected = true;
	}
}
