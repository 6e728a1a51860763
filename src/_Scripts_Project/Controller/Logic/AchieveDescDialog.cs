/*
 * Shows one achievement's title, description and reward text, plus a confirm button that is shown
 * and touchable only when the data supplies button text. The constructor registers the dialog with
 * the shared touch interface, and PressedButton then follows each touch from Began through Move to
 * End. A release over the armed button calls DescriptionButtonDo on the controller given to
 * SetBuildingController. SetText(null) hides the whole dialog.
 */
using UnityEngine;
using EasyMotion2D;

public class AchieveDescDialog : DescriptionDialog, ITouchInterface
{
	private BitmapFontTextRenderer _titleTextRenderer;
	private BitmapFontTextRenderer _descTextRenderer;
	private BitmapFontTextRenderer _rewardTextRenderer;
	private BitmapFontTextRenderer _buttonTextRenderer;

	private SpriteRenderer _buttonNormalRenderer;
	private SpriteRenderer _buttonSelectRenderer;

	private Transform _buttonTransform;

	private BuildingController _buildingController;

	/// <summary>
	/// This is the button's only collider. SetActivate switches it on or off to enable or block
	/// touches without changing what is visible.
	/// </summary>
	protected BoxCollider _boxColliders;

	// 터치 시작지점 변수
	private bool _touchBegan;

	public AchieveDescDialog(Rect rect, Transform parent)
		: base(rect, parent)
	{
		float centerX = rect.width * 0.5f;
		float textX = 24f;
		CRText titleText = new CRText(true, new Vector3(centerX, 290f, 0f), string.Empty, "NanumMyungjo", 30f, Color.yellow, 41, SpriteRendererAnchor.UpperCenter, "Title", _selfTransform);
		AddText(_titleTextRenderer = titleText.render);
		CRText descText = new CRText(true, new Vector3(textX, 240f, 0f), string.Empty, "NanumMyungjo", 26f, Color.white, 41, SpriteRendererAnchor.UpperLeft, "Description", _selfTransform);
		AddText(_descTextRenderer = descText.render);
		CRText rewardText = new CRText(true, new Vector3(textX, 150f, 0f), string.Empty, "NanumMyungjo", 26f, Color.white, 41, SpriteRendererAnchor.UpperLeft, "Reward", _selfTransform);
		AddText(_rewardTextRenderer = rewardText.render);
		CRText buttonText = new CRText(true, new Vector3(centerX, 60f, 0f), string.Empty, "NanumMyungjo", 30f, Color.white, 41, SpriteRendererAnchor.UpperCenter, "ButtonText", _selfTransform);
		AddText(_buttonTextRenderer = buttonText.render);

		// The normal and selected sprites share one position. The selected sprite stays invisible
		// except while an armed press is over the button.
		CRSprite buttonNormal = new CRSprite(new Vector3(centerX, 48f, 0f), UISettingValues.BDConfirmButtonNormal, "ButtonNormal", _selfTransform);
		AddImage(_buttonNormalRenderer = buttonNormal.render);
		_buttonTransform = buttonNormal.selfTransform;

		CRSprite buttonSelect = new CRSprite(new Vector3(centerX, 48f, 0f), UISettingValues.BDConfirmButtonSelect, "ButtonSelect", _selfTransform);
		AddImage(_buttonSelectRenderer = buttonSelect.render);
		_buttonSelectRenderer.visible = false;

		// The collider is attached to the normal sprite's transform, so a touch counts as a button
		// hit when the touched transform equals _buttonTransform. 190 by 50 is the size of that
		// touch area.
		_buttonTransform.gameObject.AddComponent(typeof(BoxCollider));
		BoxCollider bc = _buttonTransform.GetComponent<BoxCollider>();
		bc.size = new Vector3(190f, 50f);
		_boxColliders = bc;

		CommonTouchInterface cti = CameraUtil.instance.commonTouchInterface;
		// From this point the dialog receives touch events through PressedButton.
		cti.AddListener(this);
	}

	public void ReleaseSelf()
	{
		if(_titleTextRenderer != null) {
			_titleTextRenderer.Clear();
			_titleTextRenderer = null;
		}

		if(_descTextRenderer != null) {
			_descTextRenderer.Clear();
			_descTextRenderer = null;
		}

		if(_rewardTextRenderer != null) {
			_rewardTextRenderer.Clear();
			_rewardTextRenderer = null;
		}

		if(_buttonTextRenderer != null) {
			_buttonTextRenderer.Clear();
			_buttonTextRenderer = null;
		}

		if(_buttonNormalRenderer != null) {
			_buttonNormalRenderer.Clear();
			_buttonNormalRenderer = null;
		}

		if(_buttonSelectRenderer != null) {
			_buttonSelectRenderer.Clear();
			_buttonSelectRenderer = null;
		}

		_buttonTransform = null;

		_buildingController = null;

		_boxColliders = null;

		base.ReleaseSelf();
	}

	public void SetText(AchieveDescParamData data)
	{
		if(data != null)
		{
			// The dialog is reactivated before its text is filled, so an earlier SetText(null) or
			// SetActivate(false) is undone here.
			_selfTransform.gameObject.SetActiveRecursively(true);

			_titleTextRenderer.text = data.title;
			_descTextRenderer.text = data.description;
			_rewardTextRenderer.text = data.rewardDescription;

			// 받을 보상이 있을 때만 버튼을 보인다.
			if(data.buttonText != null) {
				_buttonTextRenderer.text = data.buttonText;
				_buttonNormalRenderer.visible = true;
			}
			else {
				// The empty button text also serves as the flag that PressedButton checks, so
				// touches on the hidden button are ignored.
				_buttonTextRenderer.text = string.Empty;
				_buttonNormalRenderer.visible = false;
			}
			// Each new data set clears any highlight left over from an earlier press.
			_buttonSelectRenderer.visible = false;
		}
		else
		{
			_selfTransform.gameObject.SetActiveRecursively(false);
		}
	}

	public void SetActivate(bool touchActive, bool objectActive)
	{
		_boxColliders.enabled = touchActive;
		_selfTransform.gameObject.SetActiveRecursively(objectActive);
	}

	public void SetBuildingController(BuildingController buildingController)
	{
		_buildingController = buildingController;
	}

	// 보상 받기 버튼
	public void PressedButton(Vector3 position, TouchState state, Transform transform)
	{
		switch(state) {
		case TouchState.Began:
				// Every touch starts unarmed. Only a Began on the button while it has text arms
				// it, so a drag that starts elsewhere can never trigger the action.
				_touchBegan = false;

				// 터치 시작 지점 트랜스폼이 null 이면 터치 무효
				if(transform == null) {
					return;
				}

				if(transform == _buttonTransform && _buttonTextRenderer.text != string.Empty) {
					_touchBegan = true;
					_buttonSelectRenderer.visible = true;
				}
				break;
		case TouchState.Move:
				// While armed, the highlight follows the finger, showing only while the touched
				// transform is still the button.
				if(_touchBegan) {
					if(transform == _buttonTransform) {
						_buttonSelectRenderer.visible = true;
					}
					else {
						_buttonSelectRenderer.visible = false;
					}
				}
				break;
		case TouchState.End:
				if(_touchBegan) {
					_buttonSelectRenderer.visible = false;

					// The action runs only if the release lands on the button and the button still
					// has text, so releasing off the button cancels the press. _buildingController
					// must already be set by SetBuildingController.
					if(transform == _buttonTransform && _buttonTextRenderer.text != string.Empty) {
						_buildingController.DescriptionButtonDo();
					}
				}
				break;
		}
	}
}
