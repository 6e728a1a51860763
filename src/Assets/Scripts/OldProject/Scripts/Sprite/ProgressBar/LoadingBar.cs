/*
 * Shows a loading value as a frame with one yellow gauge that changes at once, built at four times
 * the given width and displayed at quarter scale. UpdateValue clamps input to 0..100 before
 * drawing.
 */
using UnityEngine;

/// <summary>
/// ローディングゲージ、Mercenary、経験値専用
/// </summary>
public class LoadingBar : ProgressBar
{

	private FrameBar _frame;
	private RealGaugeBar _real;

	//HPバーやExpバー最大値の高さの目安用
	private float _maxValue;

	//position		: ゲージの位置
	//width			: ゲージ全体の横幅
	public LoadingBar(Vector2 position, float width)
	{
		Init(position, width);
	}

	public LoadingBar(Vector2 position, float width, Transform parent)
		: base(parent)
	{
		Init(position, width);
	}

	//----------------------------
	//初期化
	//----------------------------
	private void Init(
		Vector2 position,
		float width
	)
	{

		selfTransform.localPosition = position;
		selfTransform.name = "LoadingBar";

		//横幅規定
		width *= 4f;
		this._width=width;
		

		//フレーム生成
		_frame = new FrameBar(ProgressBarType.LoadingBar, this._width, this);


		// A fixed max of 100 lets callers pass percentages straight to UpdateValue.
		_maxValue = 100;
		//ゲージ生成
		_real = new RealGaugeBar(ProgressBarType.LoadingBar, this._width, _maxValue, 0, this, GaugeType.Real, GaugeColorType.Yellow);

		//縮尺設定
		selfTransform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
	}

	//----------------------------
	//LoadingGauge
	//----------------------------
	public void UpdateValue(float currentValue)
	{
		if (currentValue > _maxValue)
		{
			currentValue = _maxValue;
		}
		else if (currentValue < 0)
		{
			currentValue = 0;
		}

		_real.UpdateValue(currentValue);
	}

	//-----------------------------------
	//ゲージ増減方向変更
	//-----------------------------------
	public void ChangeDirection(int direction)
	{
		_real.ChangeDirection(direction);
	}

	//----------------------------
	//表示深度設定
	//----------------------------
	public void UpdateDepth(int characterDepth){
		// Example: characterDepth 300 puts frame edges and line at 81 and the frame background at
		// 87. The gauge line goes to 83 and its edge cap to 84.
		_frame.UpdateDepth(characterDepth - 219);//char200+19
		_real.UpdateDepth(characterDepth - 217);
	}
}
