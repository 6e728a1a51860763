/*
 * Builds HP, experience and loading gauges out of child sprites under one parent transform, with
 * each part layered by renderer depth. A FrameBar lays out a left edge, a stretched middle line, a
 * right edge and a background from a given bar width. A GaugeBar adds a fill made of a
 * horizontally scaled line sprite and a right-edge cap placed at the filled width. RealGaugeBar
 * redraws the fill at once, while VaryGaugeBar animates it through ImageEffect scaling and moving,
 * so a Real and Vary pair on one bar shows an instant value with a trailing one. Every part
 * registers its renderers through AddSprite and is parented to the shared selfTransform.
 */
using UnityEngine;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

/// <summary>
/// モンスターとかのＨＰ表示用
/// </summary>
public class ProgressBar : CompoundSprite
{

	/// <summary>
	/// Picks the sprite pair in GaugeBar.init: each member maps to one HPBarSpriteType Edge and
	/// Line pair.
	/// </summary>
	protected enum GaugeColorType
	{
		Red,    //赤
		Green,  //緑
		Blue,   //青
		Yellow, //黄色
		Gray,	//灰色
	}

	/// <summary>
	/// Selects the depth pair in GaugeBar.init. LoadingBar accepts Real and Vary, and ExpBar
	/// accepts ExpFollow and ExpPre; any other combination for those two types makes init return
	/// before any sprite is built.
	/// </summary>
	protected enum GaugeType
	{
		Real, //リアルタイムな変化値
		Vary, //後追いの変化値
		ExpFollow, //経験値の後追い
		ExpPre,    //経験値の現在値
	}

	protected ProgressBarType _type;
	protected Vector2 _position;
	protected float _width;

	//----------------------------------------------
	//関数
	//----------------------------------------------

	public ProgressBar() : base() { }
	public ProgressBar(Transform parent) : base(parent) { }

	//----------------------------
	//ゲージ基盤
	//----------------------------
	protected class Bar
	{
		/// <summary>
		/// State shared by frame and gauge parts. Subclasses set the two image widths, which turn a
		/// width in units into an x scale.
		/// </summary>
		protected ProgressBarType _type;	//ゲージの種類
		protected float _barWidth;	//ゲージ全体の横幅
		protected float _maxValue;  //ゲージが表す最大の値

		//ゲージコンポーネント
		protected ProgressBar _progressBar;	//ゲージの親

		protected Transform _rightEdge;			//ゲージの右端
		/// <summary>
		/// Renderers are public so an owning bar such as HPBar can set their depths directly after
		/// construction.
		/// </summary>
		public SpriteRenderer _rightEdgeRenderer;

		protected Transform _line;				//ゲージ本体
		public SpriteRenderer _lineRenderer;

		protected float _edgeImageWidth; //edgeゲージのの元絵寸法
		protected float _lineImageWidth; //lineゲージの元絵寸法

		public Bar() { }

		//ゲージが表す最大の値（リアルタイムで変更）
		//HPが回復した時や、経験値がレベルアップした時とかに必要
		public float maxValue
		{
			get { return _maxValue; }
			// Only stores the value; the fill is redrawn on the next ForceApply, UpdateValue or
			// Reset.
			set { _maxValue = value; }
		}
	}

	//--------------------------
	//フレーム
	//--------------------------
	protected class FrameBar : Bar
	{
		private Transform _leftEdge;			//フレームの左端
		public SpriteRenderer _leftEdgeRenderer;

		private Transform _frameBG;			    //フレームの背景
		public SpriteRenderer _frameBGRenderer;

		private float _barOffsetX;	//フレームがゲージと比べて横方向に割るほど縮まっているか（縮尺についてではなく、実際の縮まり幅）
		private float _barOffsetY;	//フレームがゲージと比べて縦方向に割るほど縮まっているか（縮尺についてではなく、実際の縮まり幅）

		//type		: ゲージの種類
		//barWidth	: ゲージ全体の横幅
		//parent	: ゲージの親
		public FrameBar(ProgressBarType type, float barWidth, ProgressBar progressBar)
		{
			this._type = type;
			this._barWidth = barWidth;
			this._progressBar = progressBar;

			// Offsets of the frame's left edge from the gauge origin; init derives every other
			// frame x position from these and the image widths.
			_barOffsetX = -12;
			_barOffsetY = 8;
			_edgeImageWidth = 40;
			_lineImageWidth = 8;

			// init reads _type, _barWidth, the offsets and the image widths, so all of them must
			// be assigned before this call.
			init();
		}

		//----------------------------
		//表示深度設定
		//----------------------------
		public void UpdateDepth(int depth)
		{
			// Edges and line share one depth, and the background goes 6 higher; for example, depth
			// 98 puts the background at 104.
			_leftEdgeRenderer.depth = depth;
			_rightEdgeRenderer.depth = depth;
			_lineRenderer.depth = depth;
			_frameBGRenderer.depth = depth + 6;
		}

		//----------------------------
		//ゲージ作成
		//----------------------------
		protected void init()
		{
			//フレームの各構成パーツの表示深度
			int edgeDepth = 0;
			int lineDepth = 0;
			int backGroundDepth = 0;

			// Only ExpBar gets preset depths here; other types keep 0 until the owner calls
			// UpdateDepth or sets the renderer depths itself, as HPBar does.
			switch (_type)
			{
				case ProgressBarType.ExpBar:
					edgeDepth = 22;
					lineDepth = 23;
					backGroundDepth = 28;
					break;

			}

			//ゲージ生成
			_leftEdge = UIObjectFactory.MakeSubSprite(AssetFileType.GameSceneUIAssets, 1, 3);
			_rightEdge = UIObjectFactory.MakeSubSprite(AssetFileType.GameSceneUIAssets, 1, 4);
			_line = UIObjectFactory.MakeSubSprite(AssetFileType.GameSceneUIAssets, 1, 5);
			_frameBG = UIObjectFactory.MakeSubSprite(AssetFileType.GameSceneUIAssets, 1, 2);

			// Parenting to the bar's selfTransform makes the parts follow its position, scale and
			// any mirroring from ChangeDirection.
			_leftEdge.parent = _progressBar.selfTransform;
			_rightEdge.parent = _progressBar.selfTransform;
			_line.parent = _progressBar.selfTransform;
			_frameBG.parent = _progressBar.selfTransform;

			//左フレーム
			Vector3 tempVector3 = _leftEdge.localPosition;
			tempVector3.x = _barOffsetX;
			tempVector3.y = _barOffsetY;
			_leftEdge.localPosition = tempVector3;

			//フレームライン
			tempVector3 = _line.localPosition;
			// The line starts where the left edge image ends, overlapping it by one line image
			// width: -12 + 40 - 8 = 20.
			tempVector3.x = _barOffsetX + _edgeImageWidth - _lineImageWidth;
			tempVector3.y = _barOffsetY;
			_line.localPosition = tempVector3;
			//フレームライン縮尺
			float lineFrameWidth = _barWidth + 32 + _barOffsetX * 2;
			float lineFrameMainWidth = lineFrameWidth - _edgeImageWidth - 16;
			Vector3 tempScale = _line.localScale;
			tempScale.x = lineFrameMainWidth / _lineImageWidth + 2;
			_line.localScale = tempScale;

			//フレーム背景
			Vector3 framePosition = _frameBG.localPosition;
			// tempVector3 still holds the line position here, so the background x is 20 - 10 = 10
			// in the example. Its scale is (352 + 40) / 8 = 49.
			framePosition.x = tempVector3.x - 10;
			framePosition.y = 4;
			_frameBG.localPosition = framePosition;

			//フレーム背景の縮尺
			tempScale = _frameBG.localScale;
			tempScale.x = (lineFrameMainWidth + 40) / _lineImageWidth;
			_frameBG.localScale = tempScale;

			//右フレーム
			tempVector3 = _rightEdge.localPosition;
			// The right edge sits after the left edge image and the main width: -12 + 40 + 352 =
			// 380 in the example.
			tempVector3.x = _barOffsetX + _edgeImageWidth + lineFrameMainWidth;
			tempVector3.y = _barOffsetY;
			_rightEdge.localPosition = tempVector3;

			//depth設定
			_leftEdgeRenderer = _leftEdge.GetComponent<SpriteRenderer>();
			_rightEdgeRenderer = _rightEdge.GetComponent<SpriteRenderer>();
			_lineRenderer = _line.GetComponent<SpriteRenderer>();
			_frameBGRenderer = _frameBG.GetComponent<SpriteRenderer>();

			_leftEdgeRenderer.depth = edgeDepth;
			_rightEdgeRenderer.depth = edgeDepth;
			_lineRenderer.depth = lineDepth;
			_frameBGRenderer.depth = backGroundDepth;

			//コンポーネント追加
			_progressBar.AddSprite(_leftEdgeRenderer);
			_progressBar.AddSprite(_rightEdgeRenderer);
			_progressBar.AddSprite(_lineRenderer);
			_progressBar.AddSprite(_frameBGRenderer);

		}
	}

	//--------------------------
	//ゲージ
	//--------------------------
	protected class GaugeBar : Bar
	{
		protected GaugeColorType _colorType;    //ゲージの種類
		protected float _currentValue;  //ゲージが現在表している値

		//type			: ゲージの種類
		//barWidth		: ゲージ全体の横幅
		//progressBar	: ゲージの親
		//maxValue		: ゲージが表す最大の値
		//currentValue	: ゲージが表す現在の値
		//colorType		: カラーの種類
		public GaugeBar(ProgressBarType type, float barWidth, float maxValue, float currentValue, ProgressBar progressBar, GaugeColorType colorType, GaugeType gaugeType)
		{
			this._type = type;
			this._barWidth = barWidth;
			this._maxValue = maxValue;
			this._currentValue = currentValue;
			this._progressBar = progressBar;
			this._colorType = colorType;

			// A filled width w becomes a line x scale of w / 10 + 1, and the edge cap is placed at
			// x = w.
			_edgeImageWidth = 16;
			_lineImageWidth = 10;

			init(gaugeType);
		}

		//ゲージが表している現在の値
		public float currentValue
		{
			get { return _currentValue; }
			set { _currentValue = value; }
		}


		//-----------------------------------
		//ゲージ増減方向変更
		//-----------------------------------
		public void ChangeDirection(int direction)
		{
			// Mirrors the whole ProgressBar, not just this gauge, by negating the shared
			// transform's x scale and x position. The sign checks make repeat calls harmless, so
			// HPBar calling it on both gauges flips only once. A direction of 0 writes the values
			// back unchanged.
			Vector3 prevScale = _progressBar.selfTransform.localScale;
			Vector3 tempVector3 = _progressBar.selfTransform.localPosition;

			if (direction < 0)
			{//マイナス方向
				if (prevScale.x > 0)
				{
					prevScale.x = prevScale.x * -1;
					tempVector3.x = tempVector3.x * -1;
				}
			}
			else if (direction > 0)
			{//プラス方向
				if (prevScale.x < 0)
				{
					prevScale.x = prevScale.x * -1;
					tempVector3.x = tempVector3.x * -1;
				}
			}
			_progressBar.selfTransform.localScale = prevScale;
			_progressBar.selfTransform.localPosition = tempVector3;
		}




		//----------------------------
		//表示深度設定
		//----------------------------
		public void UpdateDepth(int depth)
		{
			// The edge cap is kept one depth above its line.
			_rightEdgeRenderer.depth = depth + 1;
			_lineRenderer.depth = depth;
		}

		//----------------------------
		//ゲージ生成
		//----------------------------
		protected void init(GaugeType gaugeType)
		{
			//ゲージの各構成パーツの表示深度
			int edgeDepth = 0;
			int lineDepth = 0;

			//ゲージの種類ごとの深度設定
			switch (_type)
			{
				// HP types keep depth 0 here for any gaugeType. ExpBar and LoadingBar accept only
				// their own gauge types; other combinations return here, leaving _line and both
				// renderers unassigned.
				case ProgressBarType.HPBarMercenary:
				case ProgressBarType.HPBarEnemy:
					break;
				case ProgressBarType.ExpBar:
					switch (gaugeType)
					{
						case GaugeType.ExpFollow:
							edgeDepth = 24;
							lineDepth = 25;
							break;
						case GaugeType.ExpPre:
							edgeDepth = 26;
							lineDepth = 27;
							break;
						default:
							return;
					}
					break;
				case ProgressBarType.LoadingBar:
					switch (gaugeType)
					{
						case GaugeType.Real:
							edgeDepth = 59;
							lineDepth = 60;
							break;
						case GaugeType.Vary:
							edgeDepth = 61;
							lineDepth = 62;
							break;
						default:
							return;
					}
					break;
				default:
					return;
			}

			//カラーの種類ごとに、edgeと　ineの表示画像設定
			HPBarSpriteType edgeType;
			HPBarSpriteType lineType;

			switch (_colorType)
			{
				case GaugeColorType.Red:
					edgeType = HPBarSpriteType.HPBar_Red_Edge;
					lineType = HPBarSpriteType.HPBar_Red_Line;
					break;
				case GaugeColorType.Green:
					edgeType = HPBarSpriteType.HPBar_Green_Edge;
					lineType = HPBarSpriteType.HPBar_Green_Line;
					break;
				case GaugeColorType.Blue:
					edgeType = HPBarSpriteType.HPBar_Blue_Edge;
					lineType = HPBarSpriteType.HPBar_Blue_Line;
					break;
				case GaugeColorType.Yellow:
					edgeType = HPBarSpriteType.HPBar_Yellow_Edge;
					lineType = HPBarSpriteType.HPBar_Yellow_Line;
					break;
				case GaugeColorType.Gray:
					edgeType = HPBarSpriteType.HPBar_Gray_Edge;
					lineType = HPBarSpriteType.HPBar_Gray_Line;
					break;
				default:
					return;
			}

			//ゲージ生成
			_rightEdge = UIObjectFactory.MakeSubSprite(AssetFileType.GameSceneUIAssets, 1, (int)edgeType);
			_line = UIObjectFactory.MakeSubSprite(AssetFileType.GameSceneUIAssets, 1, (int)lineType);
			_rightEdge.parent = _progressBar.selfTransform;
			_line.parent = _progressBar.selfTransform;

			//位置設定
			Vector3 tempVector3 = _line.localPosition;
			// The line is anchored at the origin, so the fill grows in +x from 0 and the edge cap
			// marks its end.
			tempVector3.x = 0;
			tempVector3.y = 0;			
			_line.localPosition = tempVector3;

			//縮尺
			float gaugeRate = _currentValue * (1 / _maxValue);
			// Example: barWidth 400, current 50 and max 100 give a rate of 0.5 and a width of 200.
			// The line scale becomes 200 / 10 + 1 = 21, and the right edge moves to x = 200.
			float gaugeWidth = _barWidth * gaugeRate;
			Vector3 tempScale = _line.localScale;
			tempScale.x = gaugeWidth / _lineImageWidth + 1;
			_line.localScale = tempScale;

			tempScale = _rightEdge.localScale;
			// The edge cap stays at scale 1 so only the line stretches with the value.
			tempScale.x = 1;
			_rightEdge.localScale = tempScale;
			tempVector3 = _rightEdge.localPosition;
			tempVector3.x = gaugeWidth;
			tempVector3.y = 0;
			_rightEdge.localPosition = tempVector3;

			//深度設定
			_rightEdgeRenderer = _rightEdge.GetComponent<SpriteRenderer>();
			_lineRenderer = _line.GetComponent<SpriteRenderer>();
			_rightEdgeRenderer.depth = edgeDepth;
			_lineRenderer.depth = lineDepth;

			//コンポーネント追加
			_progressBar.AddSprite(_rightEdgeRenderer);
			_progressBar.AddSprite(_lineRenderer);
		}
	}
	
	//-----------------------------
	//リアルタイムゲージ
	//-----------------------------
	protected class RealGaugeBar : GaugeBar
	{
		//type			: ゲージの種類
		//barWidth		: ゲージ全体の横幅
		//mother		: ゲージの親
		//maxValue		: ゲージが表す最大の値
		//currentValue	: ゲージが表す現在の値
		//gaugeType		: 1.リアルタイムに変化するゲージ 2.後追い用ゲージ 3.経験値の溜まり方　4.経験値の更新目安
		//colorType		: カラーの種類
		public RealGaugeBar(ProgressBarType type, float barWidth, float maxValue, float currentValue, ProgressBar mother, GaugeType gaugeType, GaugeColorType colorType)
			: base(type, barWidth, maxValue, currentValue, mother, colorType, gaugeType) { }


		//----------------------------
		//HPゲージやExpゲージやのリセット
		//----------------------------
		public void Reset(bool full, float maxValue)
		{
			// With full set, max and current both become maxValue and the edge cap is hidden.
			// Otherwise current drops to 0, and the maxValue argument is not used, so the existing
			// max is kept.
			if (full)
			{
				this._maxValue = maxValue;
				this._currentValue = maxValue;
				_rightEdgeRenderer.visible = false;
			}
			else
			{
				_currentValue = 0;
			}

			ForceApply();
		}

		//----------------------------
		//HP増 状態変化　適応
		//（瞬発的に値を適応させない場合はupdateValue関数を使う）
		//----------------------------
		public void ForceApply()
		{
			// Redraws at once from _currentValue / _maxValue with the same width-to-scale rule as
			// init, then moves the edge cap to the filled width.
			float newRate = _currentValue * (1 / _maxValue);

			Vector3 tempScale = _line.localScale;

			float width = _barWidth * newRate;
			if (width < 0)
			{
				width = 0;
			}
			else
			{
				tempScale.x = width * (1 / _lineImageWidth) + 1;
			}

			if (tempScale.x < 0)
			{
				tempScale.x = 0;
			}

			_line.localScale = tempScale;
			Vector3 prevPosition = _rightEdge.localPosition;
			prevPosition.x = width;
			prevPosition.y = 0;
			_rightEdge.localPosition = prevPosition;
		}

		//state変化　すぐ適応
		//（HPゲージ使用:回復後をすぐ反映）
		public void UpdateValue(float currentValue)
		{
			// Negative input becomes 0; there is no upper clamp here, so callers such as HPBar and
			// LoadingBar clamp to max before calling.
			if (currentValue < 0)	currentValue = 0;
			_currentValue = currentValue;
			//変化後幅計算
			float newRate = _currentValue * (1 / _maxValue);
			Vector3 tempScale = _line.localScale;
			
			//幅大きい時誤差うまってはみ不具合防止
			float width = _barWidth * newRate;
			if (width < 0)
			{
				width = 0;
			}
			else
			{
				tempScale.x = width * (1 / _lineImageWidth) + 1;
			}
			if (tempScale.x < 0)
			{
				_rightEdgeRenderer.visible = false;
			}
			_line.localScale = tempScale;
			Vector3 tempPosition = _rightEdge.localPosition;
			tempPosition.x = width;
			tempPosition.y = 0;
			_rightEdge.localPosition = tempPosition;
		}
	}

	//-----------------------------
	//連続アニメーションゲージ
	//-----------------------------
	protected class VaryGaugeBar : GaugeBar
	{
		//type			: ゲージの種類
		//barWidth		: ゲージ全体の横幅
		//mother		: ゲージの親
		//maxValue		: ゲージが表す最大の値
		//currentValue	: ゲージが表す現在の値
		//gaugeType		: 1.リアルタイムに変化するゲージ 2.後追い用ゲージ 3.経験値の溜まり方　4.経験値の更新目安
		//colorType		: カラーの種類
		public VaryGaugeBar(ProgressBarType type, float barWidth, float maxValue, float currentValue, ProgressBar mother, GaugeType gaugeType, GaugeColorType colorType)
			: base(type, barWidth, maxValue, currentValue, mother, colorType, gaugeType) { }

		//----------------------------
		//HPゲージやExpゲージやのリセット
		//----------------------------
		public void Reset(bool full, float maxValue)
		{
			// Same as RealGaugeBar.Reset, except the edge cap stays visible.
			if (full)
			{
				this._maxValue = maxValue;
				this._currentValue = maxValue;
			}
			else
			{
				_currentValue = 0;
			}

			ForceApply();
		}

		//----------------------------
		//HP増 状態変化　適応
		//（瞬発的に値を適応させない場合はupdateValue関数を使う）
		//----------------------------
		public void ForceApply()
		{
			// Same instant redraw as RealGaugeBar.ForceApply, except that only the edge's x is
			// written.
			float newRate = _currentValue / _maxValue;

			float width = _barWidth * newRate;
			Vector3 tempScale = _line.localScale;
			if (width < 0)
			{
				width = 0;
			}
			else
			{
				tempScale.x = width / _lineImageWidth + 1;
			}

			if (tempScale.x < 0)
			{
				tempScale.x = 0;
			}

			_line.localScale = tempScale;

			Vector3 prevPosition = _rightEdge.localPosition;
			prevPosition.x = width;
			_rightEdge.localPosition = prevPosition;
		}

		//state変化　すぐ適応
		//（HPゲージ使用:回復後をすぐ反映）
		public void UpdateValue(float currentValue)
		{
			// Default animation length is 0.4, with no completion callback.
			UpdateValue(currentValue, 0.4f, null);
		}

		public void UpdateValue(float currentValue, float duration)
		{
			UpdateValue(currentValue, duration, null);
		}

		//state変化　すぐ適応
		//（HPゲージ使用:回復後をすぐ反映）
		public void UpdateValue(float currentValue, float duration, IImageEffectCallback callback)
		{
			// Computes the target scale and width like ForceApply, then animates toward them
			// rather than setting them.
			if (currentValue < 0) currentValue = 0;
			_currentValue = currentValue;

			float newRate = _currentValue * (1 / _maxValue);
			float width = _barWidth * newRate;
			Vector3 tempScale = _line.localScale;
			if (width < 0)
			{
				width = 0;
			}
			else
			{
				tempScale.x = width * (1 / _lineImageWidth) + 1;
			}

			if (tempScale.x < 0)
			{
				tempScale.x = 0;
			}

			// Cancels scale and move effects on both parts, then snaps the edge to the line's
			// current scale so both animations start from matching points.
			ImageEffect.instance.StopScaling(_line);
			ImageEffect.instance.StopMoving(_rightEdge);
			Vector3 temppos = _rightEdge.localPosition;
			// Inverse of scale = width / 10 + 1: a current line scale of 21 puts the edge at 21 *
			// 10 - 10 = 200.
			temppos.x = _line.localScale.x * _lineImageWidth - _lineImageWidth;
			_rightEdge.localPosition = temppos;
			// The same vector is reused: after the snap is written, it becomes the move target.
			temppos.x = width;

			// The callback is attached only to the edge move, so the caller hears when the edge
			// arrives, not when the scaling ends.
			IEScaleData edata = new IEScaleData(_line, duration, tempScale, 0f, true);
			IEMoveData mdata = new IEMoveData(_rightEdge, duration, temppos, 0f, true, callback, null);
			ImageEffect.instance.ScaleTo(edata);
			ImageEffect.instance.MoveTo(mdata);
		}
	}
}
