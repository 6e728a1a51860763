/*
 * Animates the GameObject it sits on with up to three independent coroutines: z rotation, alpha
 * ping-pong and x/y scale ping-pong. Each coroutine advances by a fixed step once per fixed-update
 * tick. Start caches the SpriteRenderer or BitmapFontTextRenderer, sets the fade and scale
 * baselines and, if configured, calls Run. Run and Stop are guarded by _isRun, so repeated calls
 * do nothing. Alpha goes to the sprite renderer when present and otherwise to the text renderer.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

/// <summary>
/// 複数のスプライトに、回転・フェイド・拡大縮小を与えるスクリプト
/// </summary>
public class SpriteEffecter : MonoBehaviour
{
	[SerializeField]
	private bool _startWithRun;	//最初に実行するか
	
	[SerializeField]
	private bool _rotate;		//回転するか
	[SerializeField]
	private float _rotateValue;	//回転の度数
	
	[SerializeField]
	private bool _fadeLoop;		//フェイドするか
	[SerializeField]
	private float _fadeValue;	//フェイドの度数
	[SerializeField]
	private float _fadeMax;		//フェイドの最大値
	[SerializeField]
	private float _fadeMin;		//フェイドの最小値
	
	[SerializeField]
	private bool _scaleLoop;	//拡大縮小するか
	
	[SerializeField]
	private float _scaleXValue;	//X軸の拡大縮小度数(<=0で無視)
	[SerializeField]
	private float _scaleXMin;	//X軸の最小値
	[SerializeField]
	private float _scaleXMax;	//X軸の最大値
	
	[SerializeField]
	private float _scaleYValue;	//Y軸の拡大縮小度数(<=0で無視)
	[SerializeField]
	private float _scaleYMin;	//Y軸の最小値
	[SerializeField]
	private float _scaleYMax;	//Y軸の最大値
	//******************************

	//フェイド用メンバ
	private float _alpha;			//アルファ値
	/// <summary>
	/// false means decreasing, so a fade starts at _fadeMin and takes its first step downward.
	/// </summary>
	private bool _fadeDirection;	//方向
		
	//スケール初期値
	private Vector3 _scale;
	/// <summary>
	/// Both start false, so each enabled axis shrinks on its first step.
	/// </summary>
	private bool _scaleXDirection;	//方向
	private bool _scaleYDirection;	//方向
		
	private Transform _selfTransform;
	private SpriteRenderer _spriteRenderer;
	private BitmapFontTextRenderer _textRenderer;
	
	/// <summary>
	/// Accumulated rotation, zeroed only in Awake, so it carries over a Stop and a later Run.
	/// </summary>
	private float _degree;
	//スクリプトが終了したかどうか
	private bool _isRun;
	
	//破壊の処理
	private void OnDestroy()
	{
		ReleaseSelf();
	}

	//----------------------------
	//リソースの解放
	//----------------------------
	public void ReleaseSelf()
	{
		// Clears both renderers and drops the references; called from OnDestroy.
		_selfTransform = null;
		if( null != _spriteRenderer){
			_spriteRenderer.Clear();
			_spriteRenderer = null;
		}
		
		if( null != _textRenderer){
			_textRenderer.Clear();
			_textRenderer = null;
		}
	}
	
	//Awake
	private void Awake()
	{
		_selfTransform = transform;
		_degree = 0;
	}

	//Start
	private void Start()
	{
		// Run reads these renderers, so Run called before Start finds neither one.
		_spriteRenderer = _selfTransform.GetComponent<SpriteRenderer>();
		_textRenderer = _selfTransform.GetComponent<BitmapFontTextRenderer>();
		
		_isRun = false;
		
		//フェード用初期化
		if (_fadeLoop)
		{
			_alpha = _fadeMin;
			_fadeDirection = false;
		}

		//スケール初期化
		if (_scaleLoop)
		{
			// The baseline scale is captured only when scaling is enabled; ScaleLoop steps from
			// it.
			_scale = _selfTransform.localScale;
		}

		//最初に実行するなら　Run
		if (_startWithRun)
		{
			Run();
		}
	}

	//-------------------------
	//コルーチン実行
	//-------------------------
	public void Run()
	{
		if (!_isRun)
		{
			_isRun = true;
			
			//アルファに依存するので
			if (_spriteRenderer != null)
			{
				// Visibility is forced on before the effects start; the sprite renderer wins over
				// the text renderer when both exist.
				_spriteRenderer.visible = true;
			}
			else if (_textRenderer != null)
			{
				_textRenderer.visible = true;
			}

			//回転
			if (_rotate)
			{
				StartCoroutine(RotateLoop());
			}

			//フェード
			if (_fadeLoop)
			{
				StartCoroutine(FadeLoop());
			}

			//スケール
			if (_scaleLoop)
			{
				StartCoroutine(ScaleLoop());
			}
		}
	}

	//-------------------------
	//コルーチンの終了
	//-------------------------
	public void Stop()
	{
		if (_isRun)
		{
			// Rotation and scale stay where they stopped; only alpha is reset, so a later Run
			// fades from _fadeMin again.
			StopAllCoroutines();

			//アルファを最小値に戻しておく
			_alpha = _fadeMin;
			if (_spriteRenderer != null)
			{
				_spriteRenderer.color.a = _alpha;
			}
			else if (_textRenderer != null)
			{
				_textRenderer.color.a = _alpha;
			}

			_isRun = false;
		}
	}

	//-------------------------------------------
	//回転の計算
	//-------------------------------------------
	private System.Collections.IEnumerator RotateLoop()
	{
		//無限ループ
		while (true)
		{
			//*****************************
			yield return new WaitForFixedUpdate();
			//*****************************

			//回転度数計算
			_degree += _rotateValue;

			//新しい度数の適応
			Vector3 angle = _selfTransform.localEulerAngles;
			// The accumulated angle replaces any other z rotation on every tick.
			angle.z = _degree;
			_selfTransform.localEulerAngles = angle;
		}
	}
	
	//-------------------------------------------
	//フェードの計算
	//-------------------------------------------
	private System.Collections.IEnumerator FadeLoop()
	{
		//無限ループ
		while (true)
		{
			//*****************************
			yield return new WaitForFixedUpdate();
			//*****************************

			//アルファ値を増減させる
			if (_fadeDirection)
			{
				//アルファ増加
				_alpha += _fadeValue;
				//最大値を超えたら反対方向に
				if (_alpha > _fadeMax)
				{
					// Alpha is not clamped, so it can pass a bound by up to one step. Example with
					// min 0, max 1 and step 0.3: 0, -0.3 (flip), 0, 0.3, 0.6, 0.9, 1.2 (flip),
					// 0.9.
					_fadeDirection = false;
				}
			}
			else
			{
				//アルファ減少
				_alpha -= _fadeValue;

				//最小値を下回ったら反対方向に
				if (_alpha < _fadeMin)
				{
					_fadeDirection = true;
				}
			}

			//新しいアルファ値の適応
			if (_spriteRenderer != null)
			{
				_spriteRenderer.color.a = _alpha;
			}
			else if (_textRenderer != null)
			{
				_textRenderer.color.a = _alpha;
			}
		}
	}
	
	//-------------------------------------------
	//拡大縮小の計算
	//-------------------------------------------
	private System.Collections.IEnumerator ScaleLoop()
	{
		//無限ループ
		while (true)
		{
			//*****************************
			yield return new WaitForFixedUpdate();
			//*****************************

			//スケールを増減させる
			float tempScaleX = _scale.x;
			// Unlike alpha, scale is clamped at the bounds. Example with min 0.5, max 1 and step
			// 0.2 from 1: 0.8, 0.6, 0.5 (clamped, flip), 0.7, 0.9, 1.0 (clamped, flip). An axis
			// with a step of 0 or less keeps its baseline.
			float tempScaleY = _scale.y;
			
			//X
			if (_scaleXValue > 0)
			{
				if (_scaleXDirection)
				{
					//Xスケール増加
					tempScaleX += _scaleXValue;

					//XスケールがXスケールの最大値を超えたら反対方向に
					if (tempScaleX > _scaleXMax)
					{
						tempScaleX = _scaleXMax;
						_scaleXDirection = false;
					}
				}
				else
				{
					//Xスケール減少
					tempScaleX -= _scaleXValue;

					//XスケールがXスケールの最小値を下回ったら反対方向に
					if (tempScaleX < _scaleXMin)
					{
						tempScaleX = _scaleXMin;
						_scaleXDirection = true;
					}
				}
				_scale.x = tempScaleX;
			}
			
			//Y
			if (_scaleYValue > 0)
			{
				if (_scaleYDirection)
				{
					//Yスケール増加
					tempScaleY += _scaleYValue;

					//YスケールがYスケールの最大値を超えたら反対方向に
					if (tempScaleY > _scaleYMax)
					{
						tempScaleY = _scaleYMax;
						_scaleYDirection = false;
					}
				}
				else
				{
					//Yスケール減少
					tempScaleY -= _scaleYValue;

					//YスケールがYスケールの最小値を下回ったら反対方向に
					if (tempScaleY < _scaleYMin)
					{
						tempScaleY = _scaleYMin;
						_scaleYDirection = true;
					}
				}

				_scale.y = tempScaleY;
			}
			
			//new scaleの適応
			_selfTransform.localScale = _scale;
		}
	}
}
