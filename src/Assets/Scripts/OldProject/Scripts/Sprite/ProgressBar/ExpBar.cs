/*
 * Shows experience as a gray gauge holding the settled value, a yellow gauge that animates toward
 * it, and a frame, all built at four times the given width and then shown at quarter scale.
 * UpdateValue adds the gain, caps it at the current level's maximum and keeps any overflow. When
 * the yellow gauge's move to a full bar finishes, CompleteMoving calls LevelUp. LevelUp raises the
 * level, resets both gauges to the next requirement and feeds the overflow back through
 * UpdateValue, so one large gain can chain through several level-ups.
 */
using UnityEngine;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

/// <summary>
/// Expゲージ
/// </summary>
public class ExpBar : ProgressBar, IImageEffectCallback
{

	private SpriteRenderer _portrait;			//自身のポートレートSpriteRenderer
	private SpriteRenderer _levelUpRenderer;	//レベルアップ画像のSpriteRenderer

	/// <summary>
	/// LevelUp writes the level text here, so it must be set through UpdateValue's lv argument
	/// before a level-up runs.
	/// </summary>
	private CRText m_Level;

	//ゲージ本体
	private int _level;		//レベル
	private float _maxValue;	//額縁の最大値


	//ゲージ増減用
	//-----------
	private RealGaugeBar _preGauge;	//次のEXPが確定しているEXP量の減少ゲージ
	private VaryGaugeBar _followGauge;	//Preゲージを追いかけて動くゲージ
	/// <summary>
	/// Experience above the current maximum from the last UpdateValue; LevelUp consumes it.
	/// </summary>
	private float _remainExp;			//余剰EXP

	private float _updateSpeed;
	//-----------

	//level			: レベル
	//maxValue		: ゲージが表す最大の値
	//currentValue	: ゲージが表す現在の値
	//position		: ゲージの位置
	//width			: ゲージ全体の横幅
	public ExpBar(int level, float maxValue, float currentValue, Vector2 position, float width)
	{
		Init(level, maxValue, currentValue, position, width);
	}

	public ExpBar(int level, float maxValue, float currentValue, Vector2 position, float width, Transform parent)
		: base(parent)
	{
		Init(level, maxValue, currentValue, position, width);
	}

	public SpriteRenderer portrait
	{
		get { return _portrait; }
		set { _portrait = value; }
	}

	public SpriteRenderer levelUpRenderer
	{
		get { return _levelUpRenderer; }
		set { _levelUpRenderer = value; }
	}

	//----------------------------
	//初期化
	//----------------------------
	private void Init(
		int level,
		float maxValue,
		float currentValue,
		Vector2 position,
		float width
	)
	{

		_level = level;
		_maxValue = maxValue;
		_remainExp = 0;

		selfTransform.localPosition = position;
		selfTransform.name = "EXPBar";

		//横幅規定
		width *= 4f;

		//フレーム生成
		new FrameBar(ProgressBarType.ExpBar, width, this);

		//ゲージ生成
		_preGauge = new RealGaugeBar(ProgressBarType.ExpBar, width, _maxValue, currentValue, this, GaugeType.ExpPre, GaugeColorType.Gray);
		_followGauge = new VaryGaugeBar(ProgressBarType.ExpBar, width, _maxValue, currentValue, this, GaugeType.ExpFollow, GaugeColorType.Yellow);

		//縮尺設定
		selfTransform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
	}


	//----------------------------
	//Exp増 状態変化　適応
	//----------------------------
	public void UpdateValue(float newExpValue)
	{
		// A null lv keeps m_Level, so this overload reuses the stored level text.
		UpdateValue(newExpValue, 1.0f, m_Level);
	}

	//ゲージの総量が経験値の現在の総量を超えた際の余剰量も考えたデータ計算

	//----------------------------
	//Exp増 状態変化　適応
	//----------------------------
	public void UpdateValue(float newExpValue, float updateSpeed, CRText lv)
	{
		// Stored so LevelUp can replay the overflow at the same speed.
		_updateSpeed = updateSpeed;
		_remainExp = 0;
		if( lv != null ){
			m_Level = lv;
		}
		
		//事前に溜まっているexpにプラス
		float currentValue = _preGauge.currentValue + newExpValue;

		//次の更新で使われる余剰分のexp量

		if (currentValue > _maxValue)
		{//ゲージが最大値を超えるとき
			//溜まるバーを0にする。
			_remainExp = currentValue - _maxValue;
			// Example: max 100, gray gauge at 80, gain 50 gives 130, so _remainExp becomes 30 and
			// the target becomes 100.
			currentValue = _maxValue;
		}

		// The duration grows with distance: with the yellow gauge at 80 and a target of 100, the
		// span is 20 * 0.01 / 1.0 = 0.2 at speed 1.
		float spanValue = currentValue - _followGauge.currentValue ;
		float spanTime = spanValue * 0.01f / updateSpeed;

		//アップデートされた情報の値を適応させる
		_preGauge.UpdateValue(currentValue);

		//追跡ゲージのスピードをゆっくり動肌加減で独立させる
		if (currentValue == _maxValue)
		{//追跡ゲージのスピードを落とす
			// Only a full bar passes this object as the callback, so LevelUp runs after the yellow
			// gauge reaches the end. Landing exactly on max leaves _remainExp at 0, and LevelUp
			// then does nothing.
			_followGauge.UpdateValue(currentValue, spanTime, this);
		}
		else
		{//追跡ゲージはすぐ終わる
			_followGauge.UpdateValue(currentValue, spanTime);
		}

	}

	//----------------------------
	//レベルアップ時の演出を行う
	//----------------------------
	public void LevelUp()
	{
		// Acts only when there is overflow. levelUpRenderer must be assigned beforehand, since it
		// is set visible at the end.
		if( _remainExp > 0 ){
			SoundManager.instance.Play(EffectSoundId.LevelUp);
			_level++;
			m_Level.render.text = "Lv " + _level;
			int expValue = CommonMethod.GetRequireExp(_level);
			
			//ゲージのリセット
			_maxValue = expValue;
			
			_preGauge.maxValue = _maxValue;
			_followGauge.maxValue = _maxValue;
			// Reset(false, 0) zeroes current and keeps the max assigned above. The following
			// UpdateValue reads _remainExp as its argument before clearing it.
			_preGauge.Reset(false, 0);
			_followGauge.Reset(false, 0);
			
			//アップデートによるレベルアップが起こっているのに
			//アップデート処理を組んでしまったので、わざと行く。
			UpdateValue(_remainExp, _updateSpeed, m_Level);
			
			//ポートレイトの点滅
			BlinkData blinkData = new BlinkData(_portrait, 0.1f, new Color(0.4f, 0.4f, 0.4f), Color.white, true, null);
			
			ImageEffect.instance.Blink(blinkData);
			
			//ランクアップ点滅
			_levelUpRenderer.visible = true;
		}
	}

	//-----------------------
	//IImageEffectCallbackを実装
	//-----------------------

	public void CompleteFading(CallbackParamData param) { }

	public void CompleteBlinking(CallbackParamData param) { }

	public void CompleteZooming(CallbackParamData param) { }

	/// <summary>
	/// Fires when the yellow gauge's edge move ends, which is only requested when the bar was
	/// filled.
	/// </summary>
	public void CompleteMoving(CallbackParamData param) {
		LevelUp();
	}

	public void CompleteRotating(CallbackParamData param) { }

	public void CompleteScaling(CallbackParamData param) { }

	public void CompleteBlackOut(CallbackParamData param) { }

	public void CompleteWhiteOut(CallbackParamData param) { }

	public void CompleteTextElevator(CallbackParamData param) { }

	public void CompleteNumberElevator(CallbackParamData param) { }
}
