using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

public class AchieveListDialog : FrameDialog
{
	private DialogTitle _dialogTitle;
	private AchieveList _achieveList;

	/// <summary>
	/// Initializes a new instance of the <see cref="AchieveListDialog"/> class.
	/// </summary>
	/// <param name='titleType'>
	/// Title type.
	/// </param>
	/// <param name='rect'>
	/// Rect.
	/// </param>
	/// <param name='row'>
	/// 한 페이지에 보이는 업적 수.
	/// </param>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	public AchieveListDialog(DialogTitleType titleType, Rect rect, int row, Transform parent)
		: base(FrameType.MercenaryInvenDialog, rect, Values.TOWN_INNER_BD_BG_COLOR, parent)
	{
		_selfTransform.name = "AchieveListDialog";

		_selfTransform.localPosition = new Vector3(rect.x, rect.y, 1f);

		float width = 18f;
		Rect titleRect = new Rect(width, rect.height-width, rect.width-width*2, 0f);
		_dialogTitle = new DialogTitle(titleType, titleRect, TextManager.GetText("HallOfFame_Sign"), _selfTransform);

		_achieveList = new AchieveList(MakeListData(), new Rect(0, 72, rect.width, rect.height), row, _selfTransform);
	}

	/// <summary>
	/// Releases the self.
	/// </summary>
	public void ReleaseSelf()
	{
		if(_dialogTitle != null) {
			_dialogTitle.ReleaseSelf();
			_dialogTitle = null;
		}

		if(_achieveList != null) {
			_achieveList.ReleaseSelf();
			_achieveList = null;
		}

		base.ReleaseSelf();
	}

	/// <summary>
	/// Activates the listener.
	/// </summary>
	public void ActivateListener(bool on)
	{
		if(_achieveList != null) {
			_achieveList.ActivateListener(on);
		}
	}

	/// <summary>
	/// Sets the activate.
	/// </summary>
	/// <param name='touchActive'>
	/// true면 터치 리스너 작동
	/// </param>
	/// <param name='objectActive'>
	/// true면 액티브 된다. false면 비활성화
	/// </param>
	public void SetActivate(bool touchActive, bool objectActive)
	{
		if(_achieveList != null) {
			_achieveList.SetActivate(touchActive, objectActive);
		}
	}

	public void SetBuildingController(BuildingController buildingController)
	{
		if(_achieveList != null) {
			_achieveList.buildingController = buildingController;
		}
	}

	public void AchieveListUpdate()
	{
		_achieveList.UpdateList(MakeListData());
	}

	// 업적 목록을 리스트 데이터로 만든다. index 는 AchievementManager.achievementDataList 의 순번.
	private AchievementListData[] MakeListData()
	{
		List<BaseAchievementData> achievementDataList = AchievementManager.instance.achievementDataList;
		int count = achievementDataList.Count;
		AchievementListData[] listData = new AchievementListData[count];
		// 행 이미지: 다른 목록의 행처럼 BD_Inner_Assets 공용 그룹의 슬롯 프레임.
		SpriteAsset spriteAsset = (SpriteAsset)Resources.Load("SpriteAssets/BD_Inner_Assets", typeof(SpriteAsset));
		EasyMotion2D.Sprite rowSprite = spriteAsset.spriteGroups[(int)SPRITE_GROUP_INDEX.COMMON_STUFF].frames[43];
		for(int i = 0; i < count; i++) {
			BaseAchievementData achieveData = achievementDataList[i];
			AchievementStateType state = achieveData.achievementState;

			Color color;
			if(state == AchievementStateType.Clear) {
				color = Color.yellow;
			}
			else if(state == AchievementStateType.Reward) {
				color = Color.white;
			}
			else {
				color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}

			listData[i] = new AchievementListData(i, rowSprite, achieveData.title, color, state == AchievementStateType.Clear);
		}

		return listData;
	}
}
