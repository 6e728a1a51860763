/*
 * Frame dialog that a TabDialog reports to, forwarding description clearing to a building
 * controller. Its tab and controller hooks do nothing here.
 */
using UnityEngine;

public class TabFrameDialog : FrameDialog
{
	protected BuildingController _buildingController;

	/// <summary>
	/// The base always receives FrameType.MercenaryInvenDialog; type only reaches Init.
	/// </summary>
	public TabFrameDialog(FrameType type, Rect rect, Transform parent)
		: base(FrameType.MercenaryInvenDialog, rect, Values.TOWN_INNER_BD_BG_COLOR, parent)
	{
		Init(type, rect, new Color(0, 0, 0, 0.6f));
	}

	public TabFrameDialog(FrameType type, Rect rect, Color bgColor, Transform parent)
		: base(FrameType.MercenaryInvenDialog, rect, Values.TOWN_INNER_BD_BG_COLOR, parent)
	{
		Init(type, rect, bgColor);
	}
	
	public void ReleaseSelf()
	{
		if(_buildingController != null)
		{
			_buildingController = null;
		}

		base.ReleaseSelf();
	}

	public void ClearDescription()
	{
		// This class never assigns _buildingController, so it must be set elsewhere before this
		// runs.
		_buildingController.ClearDescription();
	}

	public virtual void TabSelected(int tabNumber){ }

	public virtual void SetBuildingController(BuildingController buildingController){ }
}
