/*
 * Builds a title panel with a yellow title line and a white description line, plus an optional
 * full-width dark band behind them. Its height depends on the TitleType. Both constructors go
 * through Init, which leaves the panel forced fully faded out so that a later FadeIn reveals it.
 * The parent constructor always adds the band and leaves the text empty for SetText. The list
 * constructor fills the text at once from its first two entries.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;

/// <summary>
/// 스테이지/분할 타이틀. 제목과 설명 두 줄을 보이고 FadeIn, FadeOut 으로 나타났다 사라진다.
/// </summary>
public class StageTitle : Dialog
{
	private BitmapFontTextRenderer _titleTextRenderer;
	private BitmapFontTextRenderer _descTextRenderer;

	public StageTitle(TitleType type, Transform parent) : base(parent)
	{
		Init(type, true);
	}

	public StageTitle(TitleType type, bool containBG, List<string> titleStrings)
	{
		Init(type, containBG);
		// titleStrings must hold at least two entries: entry 0 becomes the title and entry 1 the
		// description.
		SetText(titleStrings[0], titleStrings[1]);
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

		base.ReleaseSelf();
	}

	public void SetText(string title, string description)
	{
		_titleTextRenderer.text = title;
		_descTextRenderer.text = description;
	}

	private void Init(TitleType type, bool containBG)
	{
		_selfTransform.name = "StageTitle";

		CameraUtil cameraUtil = CameraUtil.instance;
		float centerX = cameraUtil.fixedHalfScreenWidth;
		float centerY;
		// SegmentDescription titles sit 120 below the screen top, and every other type sits 80
		// above screen centre. On a 640-high screen that is y 520 versus y 400.
		if(type == TitleType.SegmentDescription) {
			centerY = cameraUtil.fixedScreenHeight - 120f;
		}
		else {
			centerY = cameraUtil.fixedHalfScreenHeight + 80f;
		}
		// x stays 0 because the band starts at the left edge and spans the whole screen width. The
		// text lines carry the horizontal centring through centerX instead.
		_selfTransform.localPosition = new Vector3(0f, centerY, 0f);

		if(containBG) {
			_bgMaxAlpha = 0.6f;
			CRBlankBox bg = new CRBlankBox(true, new Rect(0f, 0f, cameraUtil.fixedScreenWidth, 120f), new Color(0f, 0f, 0f, _bgMaxAlpha), (int)GameSceneDepth.TitleBG, SpriteRendererAnchor.MiddleLeft, "BG", _selfTransform);
			AddBG(bg.render);
		}

		// The title is placed 18 above the panel's y and the description 26 below it, so both
		// lines fall inside the 120-high band, which is anchored middle-left on that y.
		CRText titleText = new CRText(true, new Vector3(centerX, 18f, 0f), string.Empty, "NanumMyungjo", 36f, Color.yellow, (int)GameSceneDepth.TitleText, SpriteRendererAnchor.MiddleCenter, "Title", _selfTransform);
		AddText(_titleTextRenderer = titleText.render);
		CRText descText = new CRText(true, new Vector3(centerX, -26f, 0f), string.Empty, "NanumMyungjo", 26f, Color.white, (int)GameSceneDepth.TitleText, SpriteRendererAnchor.MiddleCenter, "Description", _selfTransform);
		AddText(_descTextRenderer = descText.render);

		// FadeIn 으로 나타나도록 투명하게 시작한다.
		ForceFadeOut();
	}
}
