/*
 * Shows a marker sprite at a destination point and hides it once the grandparent transform comes
 * within 10 units of it. Awake caches the transforms and attaches the sprite, and a
 * self-restarting coroutine polls the distance about every 0.01 s. Show(position) arms the marker
 * and fades it in, Hide only hides it, and HideAndClear also disarms it.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;

public class CmdDot : MonoBehaviour
{
	Transform _dotTransform;
	Transform _charTransform;
	Vector3 _dstPosition = new Vector3();
	EasyMotion2D.SpriteRenderer _renderer;
	bool _enable;
	bool _isRunning;
	
	void OnDestroy()
	{
		ReleaseSelf();
	}
	
	public void ReleaseSelf() //on game over,stage clear release all 
	{
		_dotTransform  = null;
		_charTransform = null;
		if (_renderer != null)
		{
			_renderer.Clear();
			_renderer = null;
		}
	}

	void Awake()
	{
		_dotTransform                = this.transform;
		// The dot must sit exactly two levels below the tracked transform.
		_charTransform               = _dotTransform.parent.parent;
		_renderer                    = this.transform.GetComponent<EasyMotion2D.SpriteRenderer>();
		_renderer.visible            = false;
		_enable                      = false;
		_isRunning                   = false;

		SpriteAsset spriteAsset      = (SpriteAsset)Resources.Load("SpriteAssets/GameSceneUIAssets", typeof(SpriteAsset));
		SpriteGroup[] spriteGroups   = spriteAsset.spriteGroups;
		EasyMotion2D.Sprite[] sprites = spriteGroups[0].frames;

		EasyMotion2D.Sprite dot      = sprites[2];
		_renderer.AttachSprite(dot);
		
		_dotTransform.localScale     = new Vector3(8, 4, 1);
	}

	void Start()
	{
		StartCoroutine( UpdateAnimation() );	
	}
	
	IEnumerator UpdateAnimation()
	{
		if(_enable)
		{
			// For example, a distance of 9 hides the marker and ends the run, while 12 keeps it
			// shown.
			if(Vector3.Distance(_charTransform.position, _dstPosition) < 10.0f)
			{
				_isRunning               = false;
				Hide();
			}
			else
			{
				// World position is reapplied each tick so the marker stays put while its parents
				// move.
				_dotTransform.position   = _dstPosition;
			}
		}
		
		yield return new WaitForSeconds(0.01f);
		// Each tick starts a fresh coroutine, so polling continues until the object is destroyed.
		StartCoroutine(UpdateAnimation());
	}

	public void Show()
	{
		// Show() alone only re-displays after Show(position); it does nothing after HideAndClear
		// or after arrival.
		if ( _isRunning )
		{
			_renderer.color.a            = 0.0f;
			IEFadeData fadeData          = new IEFadeData( ImageObjectType.Sprite, _dotTransform.GetComponent<EasyMotion2D.SpriteRenderer>(), null, 0.2f, 1, 0, false, true );
			ImageEffect.instance.FadeIn( fadeData );
			_renderer.visible            = true;
			_enable                      = true;
		}
	}
	
	public void Show(Vector3 position)
	{
		_dstPosition                     = position;
		_isRunning                       = true;
		this.Show();
	}

	public void Hide()
	{
		_renderer.visible                = false;
		_enable                          = false;
	}

	public void HideAndClear()
	{
		_renderer.visible                = false;
		_enable                          = false;
		_isRunning                       = false;
	}
}
