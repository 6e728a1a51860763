using UnityEngine;
using System.Collections.Generic;

using GamesCore;

/// <summary>
/// 기본 아이템 수집 업적 클래스
/// </summary>
public abstract class BaseItemCollectionAchievement : BaseAchievementData
{
	/* constant */


	/* enum */


	/* public - 프로퍼티 변수 */


	/* public - 필드 변수 */


	/* protected - 인스펙터 노출 변수 */


	/* protected - 프로퍼티 변수 */


	/* protected - 필드 변수 */

	protected ItemGradeType _grade;
	protected ItemCategoryType _category;
	protected List<ItemIndexType> _checkItems;


	/* private - 인스펙터 노출 변수 */


	/* private - 프로퍼티 변수 */


	/* private - 필드 변수 */



	/* 유니티 예약 함수 */


	/* public - 유니티 예약 함수 */


	/* public - [abstract & virtual] 함수 */


	/* public - 함수 */
	public override void Init()
	{
		_type = AchievementType.ItemCollection;
		_checkItems = new List<ItemIndexType>();
		var wholeItems = CRItemData.WholeItemArray;
		int wholeItemIndex;
		int wholeItemCount;

		for (wholeItemIndex = 0, wholeItemCount = wholeItems.Length;
			wholeItemIndex < wholeItemCount;
			++wholeItemIndex)
		{
			bool isAvailableGrade = false;
			bool isAvailableCategory = false;

			if (_grade == ItemGradeType.None || wholeItems[wholeItemIndex].gradeType == _grade)
				isAvailableGrade = true;

			if (_category == ItemCategoryType.None
				|| CRItemData.GetItemCategoryType(wholeItems[wholeItemIndex].id) == _category)
			{
				isAvailableCategory = true;
			}

			if (isAvailableGrade && isAvailableCategory)
				_checkItems.Add(wholeItems[wholeItemIndex].id);
		}

		base.Init ();
	}	


	/* public - [정적] 함수 */


	/* protected - [abstract & virtual] 함수 */


	/* protected - 함수 */


	/* private - 함수 */


	/* 코루틴 */


	/* 유니티 에디터 전용 */


	/* delegate 함수 */




	/* class */


	public override void ReleaseSelf()
	{
		base.ReleaseSelf();

		if (_checkItems != null)
		{
			_checkItems.Clear();
			_checkItems = null;
		}
	}


	public AchievementStateType CheckAchievement()
	{
		if (_achievementState == AchievementStateType.Close)
		{
			//모두 모음
			bool isAllOwned = true;
			SaveData saveData = GameManager.instance.currentProfile;
			int checkItemsCount = _checkItems.Count;
			int ownedItemCount = 0;

			for (int i = 0; i < checkItemsCount; ++i)
			{
				bool isOwnedItem = saveData.IsOwnershipItem(_checkItems[i]);
				//하나라도 소유하지 않았다면
				if (isOwnedItem == false)
					isAllOwned = false;
				else
					++ownedItemCount;
			}

			if (isAllOwned)
			{
				_achievementState = AchievementStateType.Clear;
				GameManager.instance.SetAchievementState(_id, _achievementState);
			}

			float per = (ownedItemCount * 100f) / _checkItems.Count;
			GameCenterAdaptor.instance.UpdateAchievement(_id, per);
		}

		return _achievementState;
	}
	/* public - 함수 */


	/* protected - 함수 */


	/* private - 함수 */



	/* 코루틴 */


	/* 유니티 에디터 전용 */


	/* delegate 함수 */
}
