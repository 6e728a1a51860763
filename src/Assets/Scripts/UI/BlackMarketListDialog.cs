/*
 * Builds the black market list panel: a title bar with the money display at the top, and a list of
 * four purchasable entries below it. Each entry pairs a fixed frame from sprite group 6 of the
 * shared inner asset with a description text looked up by a cash item name plus "_D". The
 * remaining methods forward activation, listener, controller, refresh and current-selection calls
 * to the list, and money updates to the title.
 */
using EasyMotion2D;
using UnityEngine;
using Sprite = EasyMotion2D.Sprite;

public class BlackMarketListDialog : FrameDialog
{
    private DialogTitle _dialogTitle;
    
    private SefirahBuyList _sefirahBuyList;

	public BlackMarketListDialog(DialogTitleType titleType, Rect rect, int numberOfTab, Transform parent) : base(FrameType.MercenaryInvenDialog, rect, Values.TOWN_INNER_BD_BG_COLOR, parent) 
	{
        _selfTransform.name = "BlackMarketListDialog";
        _selfTransform.localPosition = new Vector3(rect.x, rect.y, 1f);
        
        float titleHeight = 18.0f;
        // The title rect is inset 18 on the left and right, placed 18 below the top edge and given
        // zero height; the money display is refreshed right away.
        _dialogTitle = new DialogTitle(titleType, new Rect(titleHeight, rect.height - titleHeight, rect.width - titleHeight * 2f, 0f), _selfTransform);
        _dialogTitle.UpdateMoney();

        // Four entries with indices 0 to 3; the fourth uses the RandomUniqueBox description key.
        SefirahBuyListData[]sefirahBuyListDatas = new SefirahBuyListData[4];

        ListElementType element = ListElementType.SefirahBuyList;

        SpriteAsset spriteAsset = (SpriteAsset)Resources.Load("SpriteAssets/BD_Inner_Assets", typeof(SpriteAsset));
        SpriteGroup[] spriteGroups = spriteAsset.spriteGroups;
        Sprite[] sefirahSprites = spriteGroups[6].frames;
        Sprite sefirahIcon500NoAd = sefirahSprites[19];
        Sprite sefirahIcon1100NoAd = sefirahSprites[20];
        Sprite sefirahIcon1700NoAd = sefirahSprites[21];
        Sprite sefirah500SingleplayIcon = sefirahSprites[18];

        string sefirahText500NoAd = TextManager.GetText(CashItemType.Sefirah500.ToString() + "_D");
        string sefirahText1100NoAd = TextManager.GetText(CashItemType.Sefirah1100.ToString() + "_D");
        string sefirahText1700NoAd = TextManager.GetText(CashItemType.Sefirah1700.ToString() + "_D");
        string sefirahText500Singlplay = TextManager.GetText(CashItemType.RandomUniqueBox.ToString() + "_D");

        sefirahBuyListDatas[0] = new SefirahBuyListData(element, 0, sefirahIcon500NoAd, sefirahText500NoAd);
        sefirahBuyListDatas[1] = new SefirahBuyListData(element, 1, sefirahIcon1100NoAd, sefirahText1100NoAd);
        sefirahBuyListDatas[2] = new SefirahBuyListData(element, 2, sefirahIcon1700NoAd, sefirahText1700NoAd);
        sefirahBuyListDatas[3] = new SefirahBuyListData(element, 3, sefirah500SingleplayIcon, sefirahText500Singlplay);

        // The list starts at y 72 and is given the full width and height of the panel rect.
        _sefirahBuyList = new SefirahBuyList(sefirahBuyListDatas, new Rect(0.0f, 72.0f, rect.width, rect.height), 1, _selfTransform);
	}
    
    /// <summary>
    /// Releases the title, then the list, nulling each so repeat calls skip them, and releases the
    /// base frame last.
    /// </summary>
    public void ReleaseSelf()
    {
        if (_dialogTitle != null)
        {
            _dialogTitle.ReleaseSelf();
            _dialogTitle = null;
        }
        
        if (_sefirahBuyList != null)
        {
            _sefirahBuyList.ReleaseSelf();
            _sefirahBuyList = null;
        }
        
        base.ReleaseSelf();
    }

    public void ActivateListener(bool on)
	{
		_sefirahBuyList.ActivateListener(on);
	}
	
	public void SetActivate(bool touchActive, bool objectActive)
	{
		_sefirahBuyList.SetActivate(touchActive, objectActive);
	}

	public void UpdateMoney()
	{
		_dialogTitle.UpdateMoney();
	}

	public void SetBuildingController(BuildingController buildingController)
	{
		_sefirahBuyList.buildingController = buildingController;
	}

	/// <summary>
	/// Returns whatever data the list reports for its current entry.
	/// </summary>
	public ListElementData GetCurrentDescData()
	{
		return _sefirahBuyList.GetCurrentDescData();
	}

	public void SefirahListUpdate()
	{
		_sefirahBuyList.UpdateList();
	}
}
