/*
 * Shows a character's HP as a frame, a green or red gauge that changes at once, and a yellow one
 * that trails it with animation, built at four times the given width and then scaled to a quarter.
 * UpdateValue clamps values to 0..max before passing them to both gauges. Visibility is held by
 * Show, cleared by Hide, or transient: TransientShow starts a CoroutineProxy timer named
 * HideTimerRepeater, and CoroutineProxyCallback hides the bar when it fires unless Show holds it.
 * Init ends hidden.
 */
using UnityEngine;
using EasyMotion2D;
using Sprite = EasyMotion2D.Sprite;

/// <summary>
/// HPゲージ
/// </summary>
public class HPBar : ProgressBar, ICoroutineProxy
{

	//フレーム
	private FrameBar _frame;

	//HP現在値
	private RealGaugeBar _real;

	//HP後追い
	private VaryGaugeBar _vary;



	private bool _isShowHolding;	//常に表示
	private bool _isShow;			//今、表示されているか

	/// <summary>
	/// -1 means no timer. TransientShow stores the proxy's ID here, and a negative ID counts as a
	/// failed registration.
	/// </summary>
	private int _transisentID;	//一時表示用ID（登録・解除用）

	private float _maxValue;

	//type			: ゲージの種類
	//maxValue		: ゲージが表す最大の値
	//currentValue	: ゲージが表す現在の値
	//position		: ゲージの位置
	//width			: ゲージ全体の横幅
	public HPBar(HPBarType type, float maxValue, float currentValue, Vector2 position, float width)
	{
		Init(type, maxValue, currentValue, position, width);
	}

	public HPBar(HPBarType type, float maxValue, float currentValue, Vector2 position, float width, Transform parent)
		: base(parent)
	{
		Init(type, maxValue, currentValue, position, width);
	}

	//------------------------------------
	//最大値設定
	//------------------------------------
	public void SetMaxValue(float maxValue)
	{
		// Only stores the new max on both gauges; the bars redraw on the next UpdateValue,
		// ForceSetMaxValue or Reset.
		_maxValue = maxValue;
		_real.maxValue = maxValue;
		_vary.maxValue = maxValue;
	}

	//----------------------------
	//初期化
	//----------------------------
	private void Init(
		HPBarType type,
		float maxValue,
		float currentValue,
		Vector2 position,
		float width
	)
	{

		_maxValue = maxValue;

		selfTransform.localPosition = position;
		selfTransform.name = "HPBar";

		//横幅規定
		width *= 4f;

		//フレーム生成
		_frame = new FrameBar((ProgressBarType)type, width, this);

		//ゲージの種類
		GaugeColorType gaugeColorType;
		switch (type)
		{
			case HPBarType.Mercenary:
				gaugeColorType = GaugeColorType.Green;
				break;
			case HPBarType.Enemy:
				//モンスターのHPゲージが浮いて見えているので色を赤に変更
				gaugeColorType = GaugeColorType.Red;
				break;
			default:
				// An unrecognized type returns before the gauges and depths are set, so _real and
				// _vary stay null.
				CommonMethod.Assert("HPBarInitError: Wrong HPBar Type");
				return;
		}

		//生成
		_real = new RealGaugeBar((ProgressBarType)type, width, _maxValue, currentValue, this, GaugeType.Real, gaugeColorType);
		// The casts pass HPBarType by numeric value, which GaugeBar.init matches against
		// ProgressBarType's HP cases. Those cases leave depths at 0, and the explicit depths below
		// replace them.
		_vary = new VaryGaugeBar((ProgressBarType)type, width, _maxValue, currentValue, this, GaugeType.Vary, GaugeColorType.Yellow);

		//縮尺設定
		selfTransform.localScale = new Vector3(0.25f, 0.25f, 0.25f);

		_transisentID = -1;

		_frame._leftEdgeRenderer.depth	= 58;
		_frame._rightEdgeRenderer.depth	= 58;
		_frame._lineRenderer.depth		= 59;
		_frame._frameBGRenderer.depth	= 64;
		_vary._rightEdgeRenderer.depth	= 60;
		_vary._lineRenderer.depth		= 61;
		_real._rightEdgeRenderer.depth	= 62;
		_real._lineRenderer.depth		= 63;


		//最初は非表示
		Hide();
	}

	//----------------------------------
	//転生した時用　色を変える
	//----------------------------------
	public void ChangeColor(ForceType forceType)
	{
		// Swaps sprites on the instant gauge's renderers only; the trailing gauge keeps its yellow
		// sprites. An unlisted ForceType leaves everything unchanged.
		SpriteAsset sa = (SpriteAsset)Resources.Load("SpriteAssets/GameSceneUIAssets", typeof(SpriteAsset));
		SpriteGroup[] sg = sa.spriteGroups;
		Sprite[] sf = sg[1].frames;

		Sprite edge, bar;
		switch (forceType)
		{
			case ForceType.Mercenary:
				edge = sf[7];
				bar = sf[6];
				break;

			case ForceType.Enemy:
				edge = sf[9];
				bar = sf[8];
				break;

			default:
				return;
		}

		_real._lineRenderer.Clear();
		_real._lineRenderer.AttachSprite(edge);
		_real._rightEdgeRenderer.Clear();
		_real._rightEdgeRenderer.AttachSprite(bar);
	}
	//----------------------------
	//HP増 状態変化　適応
	//（瞬発的に値を適応させない場合はupdateValue関数を使う）
	//----------------------------
	public void ForceSetMaxValue(float currentValue)
	{
		// Sets max and current to the same value on both gauges and redraws them at once, so the
		// bar shows full without animation.
		_maxValue = currentValue;
		_real.maxValue = currentValue;
		_real.currentValue = currentValue;
		_real.ForceApply();
		_vary.maxValue = currentValue;
		_vary.currentValue = currentValue;
		_vary.ForceApply();
	}

	//----------------------------
	//HP増 状態変化　即適応（常時表示）
	//（瞬発的に値を適応させない場合はupdateValue関数ではなく、updateValueTrans関数を使う）
	//----------------------------
	public void UpdateValue(float currentValue)
	{
		UpdateValue(currentValue, true);
	}

	//-------------------------------------------
	//HP増 状態変化　即適応（表示非表示選択）
	//（瞬発的に値を適応させない場合はupdateValue関数ではなく、updateValueTrans関数を使う）
	//-------------------------------------------
	public void UpdateValue(float currentValue, bool visible)
	{
		//HPが最大値を超えないように
		if (currentValue > _maxValue)
		{
			currentValue = _maxValue;
		}
		//HPが0より小さくならにように
		if (currentValue < 0)
		{
			currentValue = 0;
		}

		// The instant gauge jumps to the value, while the trailing gauge animates toward it over
		// its default 0.4.
		_real.UpdateValue(currentValue);
		_vary.UpdateValue(currentValue);

		if (visible)
		{
			//一時的に表示
			TransientShow();
		}
	}

	//----------------------------
	//ゲージリセット　0か100に
	//----------------------------
	public void Reset(bool full, float maxValue)
	{
		// Both gauges reset to the same state; see RealGaugeBar.Reset for how full and maxValue
		// are applied.
		_maxValue = maxValue;
		_real.Reset(full, _maxValue);
		_vary.Reset(full, _maxValue);
	}

	//-----------------------------------
	//ゲージ増減方向変更
	//-----------------------------------
	public void ChangeDirection(int direction)
	{
		// Both calls act on the same shared transform; the second finds it already flipped and
		// changes nothing.
		_real.ChangeDirection(direction);
		_vary.ChangeDirection(direction);
	}

	//----------------------------
	//表示深度設定
	//recultDepth : フレーム＝レジャーラスタ + 1
	//				ゲージ　＝レジャーラスタ　である
	//----------------------------
	public void UpdateDepth(int characterDepth)
	{
		// Example: characterDepth 300 puts frame edges and line at 98 and the background at 104.
		// The instant gauge's line and edge go to 99 and 100, and the trailing gauge's to 100 and
		// 101.
		_frame.UpdateDepth(characterDepth - 202);
		_real.UpdateDepth(characterDepth - 201);
		_vary.UpdateDepth(characterDepth - 200);
	}


	//-----------------------------
	//表示
	//-----------------------------
	//常に表示
	public void Show()
	{
		// Holding display cancels any pending hide timer.
		_isShow = _isShowHolding = true;
		CoroutineProxy.instance.StopCoroutineProxy(_transisentID);
		TurnVisible(true);
	}

	//一時的に表示
	public void TransientShow()
	{
		// Each call cancels the previous timer and starts a new one with 1f, so repeated updates
		// keep postponing the hide.
		CoroutineProxy.instance.StopCoroutineProxy(_transisentID);
		_transisentID = CoroutineProxy.instance.StartCoroutineProxy("HideTimerRepeater", 1f, false, null, this);

		//コルーチンの登録に失敗した時は消してしまう
		if (_transisentID < 0)
		{
			// A failed registration hides the bar and clears _isShowHolding, even if Show was
			// holding it.
			Hide();
		}
		else if (!_isShow && !_isShowHolding)
		{
			// Already visible bars are not touched again; only the timer was restarted.
			_isShow = true;
			TurnVisible(true);
		}
	}

	//-----------------------------
	//非表示
	//-----------------------------
	public void Hide()
	{
		_isShow = _isShowHolding = false;
		TurnVisible(false);
	}

	//--------------------------
	//コルーチンプロキシで呼ばれる可能性がある関数
	//--------------------------
	public void CoroutineProxyCallback(string methodName)
	{
		// Hides only on the timer's method name and only when not held by Show, then cancels the
		// timer.
		if (methodName.Equals("HideTimerRepeater") && !_isShowHolding)
		{
			//~f後に非表示にする
			Hide();
			CoroutineProxy.instance.StopCoroutineProxy(_transisentID);
		}
	}
	//--------------------------
	//コルーチンプロキシで呼ばれる可能性がある関数
	//--------------------------
	public void CoroutineProxyCallback(string methodName, object paramData)
	{

	}
}
