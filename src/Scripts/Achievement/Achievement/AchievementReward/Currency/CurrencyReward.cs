/*
 * Gives the player an amount of gold or Sefirah, set in the inspector, and describes it with a
 * localized text that carries the amount.
 */
using UnityEngine;

/// <summary>
/// 화폐 획득
/// </summary>
[System.Serializable]
public sealed class CurrencyReward : BaseAchievementReward
{
	/* 필드 변수 */
	[SerializeField]
	private CurrencyType _currencyType;
	[SerializeField]
	private int _amount;



	/* 생성자 */
	public CurrencyReward()
	{

	}



    /* 함수 */
	public void Init()
	{
		_type = AchievementRewardType.Currency;
		_isContinuous = false;

		// A currency left at None is treated as gold, so the switch below always has a known key.
		if (_currencyType == CurrencyType.None)
			_currencyType = CurrencyType.Gold;

		switch (_currencyType)
		{
			case CurrencyType.Gold:
				_descriptionKey = "Ach_R_Gold";
				break;

			case CurrencyType.Sefirah:
				_descriptionKey = "Ach_R_Sefirah";
				break;

			default:
				_descriptionKey = "Not Assigned";
				break;
		}
	}


	public override void ReleaseSelf()
    {
        base.ReleaseSelf();
    }


	protected override string GetDescription()
	{
		// "N0" adds digit grouping and no decimals, so 1500 becomes "1,500" in cultures that use a
		// comma.
		string amountString = _amount.ToString("N0");
		string description = string.Format(TextManager.GetText(_descriptionKey), amountString);
		return description;
	}


    public override void ApplyReward()
    {
		SoundManager.instance.Play(EffectSoundId.Gold);

		//게임 보상 적용
		switch (_currencyType)
		{
			case CurrencyType.Gold:
				GameManager.instance.commonSaveData._ownGolds += _amount;
				// A gold reward rechecks gold-acquisition achievements, since this reward itself
				// may complete one.
				AchievementManager.instance.CheckGoldAcquisition();
				break;

			case CurrencyType.Sefirah:
				GameManager.instance.commonSaveData._ownSefirahs += _amount;
				break;
		}
    }
}
