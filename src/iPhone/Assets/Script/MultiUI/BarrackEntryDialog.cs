/*
 * Builds the barrack's entry-slot frame. It reads the current profile's entry mercenary ids, pairs
 * each of the first four with its portrait, and hands the result to a MercEntryList inside the
 * frame. The other public methods pass straight to that list, and EntryUpdate rebuilds the same
 * data to refresh it.
 */
using UnityEngine;
using EasyMotion2D;

public class BarrackEntryDialog : FrameDialog
{
	private MercEntryList _mercEntryList;
	
	public BarrackEntryDialog(Rect rect, Transform parent) : base (FrameType.EntrySlotDialog, rect, Values.TOWN_INNER_BD_BG_COLOR, parent)
	{
		Init(rect);
	}
	
	public void ReleaseSelf()
	{
		if(_mercEntryList != null) _mercEntryList.ReleaseSelf();
		
		base.ReleaseSelf();
	}
	
	/// <summary>
	/// The sprite asset must load and the profile's entry array must hold at least four ids, or the
	/// indexing below fails.
	/// </summary>
	private void Init(Rect rect)
	{
		_selfTransform.name = "EntryDialog";
		_selfTransform.localPosition = new Vector3(rect.x, rect.y, 1f);
		
		SpriteAsset mercenaryPortraitAsset = Resources.Load("SpriteAssets/BD_Inner_Assets",typeof(SpriteAsset)) as SpriteAsset;
		SpriteGroup[] mercenaryPortraitGroups = mercenaryPortraitAsset.spriteGroups;
		// A fixed group and frame of this asset serve as the fallback portrait.
		Sprite[] mercenaryPortraitFrame = mercenaryPortraitGroups[6].frames;
		Sprite	defaultSprite = mercenaryPortraitFrame[40];
		
		MercenaryId[] mercenaryPortraitIds = GameManager.instance.currentProfile._entryMercenary;
		
		// The array has 14 slots, but only the first four are filled; the rest stay null.
		MercEntryListItemData[] entryMercenaryData = new MercEntryListItemData[14];
		for(int i = 0; i < 4; i++)
		{
			Sprite newSprite = GameManager.instance.GetMercenaryPortrait(true, mercenaryPortraitIds[i]);
			if(newSprite == null) 	newSprite = defaultSprite;
			
			entryMercenaryData[i] = new MercEntryListItemData(ListElementType.MercenaryEntry, (int)mercenaryPortraitIds[i], newSprite);
		}	
		
		// The list starts 72 units up inside the frame and keeps the frame's full width and
		// height.
		Rect listRect = new Rect(0f,72f,rect.width,rect.height);
		_mercEntryList = new MercEntryList(entryMercenaryData, listRect, 4, _selfTransform);
		
		_mercEntryList.SetActivate(true, true);
	}
	
	public void ActivateListener(bool on)
	{
		_mercEntryList.ActivateListener(on);
	}
	
	public void SelectEntrySlot(int slotNum)
	{
		_mercEntryList.SelectElement(slotNum);
	}
	
	public void SetBuildingController(BuildingController buildingController)
	{
		_mercEntryList.buildingController = buildingController;
	}
	
	public void SetActivate(bool touchActive, bool objectActive)
	{
		_mercEntryList.SetActivate(touchActive, objectActive);
	}
	
	/// <summary>
	/// Repeats Init's data build and pushes it into the existing list, so Init must already have
	/// created _mercEntryList.
	/// </summary>
	public void EntryUpdate()
	{
		SpriteAsset mercenaryPortraitAsset = Resources.Load("SpriteAssets/BD_Inner_Assets",typeof(SpriteAsset)) as SpriteAsset;
		SpriteGroup[] mercenaryPortraitGroups = mercenaryPortraitAsset.spriteGroups;
		Sprite[] mercenaryPortraitFrame = mercenaryPortraitGroups[6].frames;
		Sprite	defaultSprite = mercenaryPortraitFrame[40];
		
		MercenaryId[] mercenaryPortraitIds = GameManager.instance.currentProfile._entryMercenary;
		
		MercEntryListItemData[] entryMercenaryData = new MercEntryListItemData[14];
		for(int i = 0; i < 4; i++)
		{
			Sprite newSprite = GameManager.instance.GetMercenaryPortrait(true, mercenaryPortraitIds[i]);
			if(newSprite == null) 	newSprite = defaultSprite;
			
			entryMercenaryData[i] = new MercEntryListItemData(ListElementType.MercenaryEntry, (int)mercenaryPortraitIds[i], newSprite);
		}	
		
		_mercEntryList.UpdateList(entryMercenaryData);
	}
}
