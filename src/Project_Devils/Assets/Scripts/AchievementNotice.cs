/*
 * Builds a 480 by 96 notice panel near the top centre of the screen, with a dark translucent
 * background, a yellow title line and a white description line. The panel starts hidden. Show
 * fills both lines from an achievement's title and description and then activates the panel, and
 * Hide deactivates it again. Show and Hide rely on the renderers that the constructor creates, so
 * they must not be called after ReleaseSelf has cleared them.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// 업적 달성 알림. 화면 위쪽 가운데에 업적 이름과 설명을 보인다.
/// </summary>
public class AchievementNotice : Dialog
{
	private BitmapFontTextRenderer _titleTextRenderer;
	private BitmapFontTextRenderer _descTextRenderer;

	public AchievementNotice()
	{
		_selfTransform.name = "AchievementNotice";

		float width = 480f;
		float height = 96f;
		CameraUtil cameraUtil = CameraUtil.instance;
		// The x offset is half the screen width minus half the panel width, which centres the
		// panel horizontally. The bottom-left-anchored panel sits 16 below the screen top, so its
		// bottom is at fixedScreenHeight - 112.
		_selfTransform.localPosition = new Vector3(cameraUtil.fixedHalfScreenWidth - width * 0.5f, cameraUtil.fixedScreenHeight - height - 16f, 0f);

		_bgMaxAlpha = 0.8f;
		CRBlankBox bg = new CRBlankBox(true, new Rect(0f, 0f, width, height), new Color(0f, 0f, 0f, _bgMaxAlpha), 5, SpriteRendererAnchor.BottomLeft, "BG", _selfTransform);
		AddBG(bg.render);

		CRText titleText = new CRText(true, new Vector3(width * 0.5f, height - 12f, 0f), string.Empty, "NanumMyungjo", 30f, Color.yellow, 4, SpriteRendererAnchor.UpperCenter, "Title", _selfTransform);
		AddText(_titleTextRenderer = titleText.render);
		CRText descText = new CRText(true, new Vector3(width * 0.5f, height - 52f, 0f), string.Empty, "NanumMyungjo", 24f, Color.white, 4, SpriteRendererAnchor.UpperCenter, "Description", _selfTransform);
		AddText(_descTextRenderer = descText.render);

		// The panel is deactivated right after it is built, so nothing appears until Show is
		// called.
		_selfTransform.gameObject.SetActiveRecursively(false);
	}

	public void ReleaseSelf()
	{
		// Each renderer is cleared and nulled only if it is still set, so calling ReleaseSelf a
		// second time does not touch a cleared renderer.
		if(_titleTextRenderer != null) {
			_titleTextRenderer.Clear();
			_titleTextRenderer = null;
		}

		if(_descTextRenderer != null) {
			_descTextRenderer.Clear();
			_descTextRenderer = null;
		}

		base.ReleaseSelf();
	}

	public void Show(BaseAchievementData data)
	{
		_titleTextRenderer.text = data.title;
		_descTextRenderer.text = data.description;

		_selfTransform.gameObject.SetActiveRecursively(true);
	}

	public void Hide()
	{
		_selfTransform.gameObject.SetActiveRecursively(false);
	}
}
