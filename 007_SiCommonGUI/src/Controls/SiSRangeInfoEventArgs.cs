/*
 * Event data carrying a single SiSRangeInfo, fixed at construction and read-only.
 */
using System;
using VelleVan.Consts;

namespace SiCommonGUI.Controls;

public class SiSRangeInfoEventArgs : EventArgs
{
	private readonly SiSRangeInfo _info;

	public SiSRangeInfo Info => _info;

	public SiSRangeInfoEventArgs(SiSRangeInfo info)
	{
		_info = info;
	}
}
