/*
 * Unlocks a list of items for purchase in the shop from any stage, and describes the unlock either
 * with a custom text or with the first item's name.
 */
using UnityEngine;

[System.Serializable]
public sealed class ItemAvailableReward : BaseAchievementReward
{
	/* 필드 변수 */
	[SerializeField]
	private ItemIndexType[] _itemIds;

	/// <summary>
	/// When set through Init(string), this key replaces the generated item text in the description.
	/// </summary>
	private string _customDescriptionKey;



	/* 생성자 */
	public ItemAvailableReward()
	{

	}



    /* 함수 */
    public void Init()
	{
		Init(null);
	}
	public void Init(string customDescriptionKey)
	{
		_type = AchievementRewardType.ItemAvailable;
		_descriptionKey = "Ach_R_ItemAvailable";
		_isContinuous = true;
		_customDescriptionKey = customDescriptionKey;
	}
	public override void ReleaseSelf()
    {
        base.ReleaseSelf();
        _itemIds = null;
		_customDescriptionKey = null;
    }
	protected override string GetDescription()
	{
		//만약 커스텀 문자열에 값이 할당되어 있다면
		if (_customDescriptionKey != null)
		{
			string ment = TextManager.GetText(_customDescriptionKey);
			return ment;
		}

		//아니라면
		string itemName = TextManager.GetText(_itemIds[0].ToString());
		string description = string.Format(TextManager.GetText(_descriptionKey), itemName);
		return description;
	}
    public override void ApplyReward()
    {
		// _isFirst makes the unlock run only once per reward object, even if ApplyReward is called
		// again.
		if (_isFirst == false)
		{
			_isFirst = true;

			//상점에서 해당 아이템을 구매할 수 있도록
			int itemIdsLength = _itemIds.Length;
			for (int i = 0; i < itemIdsLength; ++i)
			{
				ItemData itemData = CRItemData.GetItemData(_itemIds[i]);
				itemData.merchantData._ableToBuying = true;
				itemData.merchantData._allowStageNumber = 0;
			}
		}
    }
}
