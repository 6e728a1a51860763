/*
 * Builds a dialog's title strip as a compound sprite placed at the top center of the window rect.
 * By title type it chooses between a gold and sefirah counter pair, a large centered title, or a
 * small left-side title. Init first picks which decorations apply, then creates the text
 * renderers, then adds a stretched line and edge sprites for the large types. UpdateMoney,
 * SetGold, SetSefirah and SetTitle later change only the renderers this type created, and do
 * nothing for the others.
 */
using UnityEngine;
using EasyMotion2D;

public class DialogTitle : CompoundSprite
{
	private BitmapFontTextRenderer _titleText;

	private BitmapFontTextRenderer _goldText;
	private BitmapFontTextRenderer _sefirahText;

	// DialogTitleType.LargeSingleString타입에서 block사이즈가 32이상이 될 때, '앞으로'를 뜻하는 Button과 현재Step 텍스트가 Title보다 길어지는 이슈 발생
	// 이를 방지하기위해 왼쪽에는 Title Anchor가 SpriteRendererAnchor.TopCenter로 들어가도 왼쪽 Edge에 고정, 오른쪽 Edge에는 원래 마지막 아이콘의 중간에 딱 고정된 형태. (20160229)
	private float _smallCenterPosX;		// SpriteRendererAnchor.TopCenter일 때 고정 X값.
	private float _smallLeftGapX;			// SpriteRendererAnchor.TopLeft일 때 고정 X값.
	private float _textGapY;					// 텍스트 Y값.
	private Rect _rect;

	public DialogTitle(DialogTitleType type, Rect rect, Transform parent) : base(parent)
	{
		// rect는 Title 뿐 아니라 Window전체의 Rect를 뜻한다.
		Init(type, rect, string.Empty);
	}
	public DialogTitle(DialogTitleType type, Rect rect, string titleString, Transform parent) : base(parent)
	{
		// rect는 Title 뿐 아니라 Window전체의 Rect를 뜻한다.
		Init(type, rect, titleString);
	}

	public void ReleaseSelf()
	{
		if(_titleText != null)
		{
			_titleText.Clear();
			_titleText = null;
		}
		if(_goldText != null)
		{
			_goldText.Clear();
			_goldText = null;
		}
		if(_sefirahText != null)
		{
			_sefirahText.Clear();
			_sefirahText = null;
		}
		base.ReleaseSelf();
	}

	private void Init(DialogTitleType type, Rect rect, string titleString)
	{
		selfTransform.name = "DialogTitle";
		// x is the window's horizontal center, so every child position below is relative to that
		// center. For example, with rect x 0 and width 400 the title sits at x 200 and the left
		// edge at local -200.
		selfTransform.localPosition = new Vector3(rect.x + rect.width * 0.5f, rect.y, 1);
		_rect = rect;

		// 대화상자만 특수하게 양쪽 끝에 대화상자를 닫는 버튼이 있기 때문에 조정해준다.
		bool firstLine = false;
		bool leftEnd = false;
		bool rightEnd = false;
		float magnetude = 0;

		CRSpriteData lineData;
		CRSpriteData leftEndData;
		CRSpriteData rightEndData;

		switch(type)
		{
			case DialogTitleType.LargeGoldNSefirah:
				firstLine = true;
				rightEnd = true;
				leftEnd = true;
				magnetude = 4;

				lineData = UISettingValues.dialogTitleLargeLine;
				leftEndData = UISettingValues.dialogTitleLargeEdgeL;
				rightEndData = UISettingValues.dialogTitleLargeEdgeR;
				break;
			case DialogTitleType.LargeSingleString:
				firstLine = true;
				rightEnd = true;
				leftEnd = true;
				magnetude = 4;

				lineData = UISettingValues.dialogTitleLargeLine;
				leftEndData = UISettingValues.dialogTitleLargeEdgeL;
				rightEndData = UISettingValues.dialogTitleLargeEdgeR;
				break;
			case DialogTitleType.SmallSingleString:
				leftEnd = false;

				lineData = UISettingValues.nullValue;
				leftEndData = UISettingValues.nullValue;
				rightEndData = UISettingValues.nullValue;
				break;
			// An unknown type returns before any renderer is made, leaving all text fields null,
			// so the setters later do nothing.
			default:
				return;
		}

		switch(type)
		{
			case DialogTitleType.LargeGoldNSefirah:
			{
				float firstPart = 40;
				float iconPartVertical = 28;
				float iconPartHorizontal = 24;

				// With a width of 400, the gold icon sits at (-160, -28) and the sefirah icon at
				// (40, -28). The texts below go 24 to the right of each icon, at y -16.8.
				Vector3 lPos = new Vector3(-_rect.width * 0.5f + firstPart, -iconPartVertical, 0);
				Vector3 rPos = new Vector3(firstPart, -iconPartVertical, 0);

				AddSprite(new CRSprite(lPos, UISettingValues.goldIconData, _selfTransform).render);
				AddSprite(new CRSprite(rPos, UISettingValues.sefirahIconData, _selfTransform).render);

				lPos = new Vector3(lPos.x + iconPartHorizontal, -iconPartVertical * 0.6f, 0);
				rPos = new Vector3(rPos.x + iconPartHorizontal, -iconPartVertical * 0.6f, 0);

				// Both texts start empty and are filled by UpdateMoney or the two setters.
				CRText lText = new CRText(true, lPos, string.Empty, "NanumMyungjo", 28f, Color.yellow, 41, 
					SpriteRendererAnchor.TopLeft, _selfTransform);
				CRText rText = new CRText(true, rPos, string.Empty, "NanumMyungjo", 28f, Color.cyan, 41, 
					SpriteRendererAnchor.TopLeft, _selfTransform);

				_goldText = lText.render;
				_sefirahText = rText.render;
				_titleText = null;

				AddText(_goldText);
				AddText(_sefirahText);
			}
			break;
			case DialogTitleType.LargeSingleString:
			{
				_textGapY = 16;

				Vector3 pos = new Vector3(0, -_textGapY);
				CRText titleText = new CRText(true, pos, titleString, "NanumMyungjo", 30f, Color.white, 41,
					SpriteRendererAnchor.TopCenter, _selfTransform);
				_titleText = titleText.render;
				_goldText = _sefirahText = null;
				AddText(_titleText);
			}
			break;
			case DialogTitleType.SmallSingleString:
			{
				_smallCenterPosX = 58;
				_smallLeftGapX = 12;
				_textGapY = 8;

				Vector3 pos = new Vector3(-_rect.width * 0.5f + _smallCenterPosX, -_textGapY);
				CRText titleText = new CRText(true, pos, titleString, "NanumMyungjo", 18f, Color.white, 41,
					SpriteRendererAnchor.TopLeft, _selfTransform);
				_titleText = titleText.render;
				_goldText = _sefirahText = null;
				AddText(_titleText);
			}
			break;
		}

		if(firstLine)
		{
			float firstPart = 19;
			float lineEdgePart = 4;

			// The line spans the width less 19, plus 4 on each side, and its x scale is that width
			// divided by magnetude. A width of 400 gives 389 and an x scale of 97.25.
			float width = _rect.width - firstPart;
			width += lineEdgePart * 2;

			CRSprite line = new CRSprite(true, new Vector3(-lineEdgePart, 0, 0), lineData, "titleLine", _selfTransform);
			Vector3 localScale = line.selfTransform.localScale;
			localScale.x = width / magnetude;
			line.selfTransform.localScale = localScale;
			AddSprite(line.render);
		}
		if(leftEnd)
			AddSprite(new CRSprite(true, new Vector3(-_rect.width * 0.5f, 0, 0), leftEndData, "titleEdge", _selfTransform).render);
		if(rightEnd)
			AddSprite(new CRSprite(true, new Vector3(_rect.width * 0.5f, 0, 0), rightEndData, "titleEdge", _selfTransform).render);
	}

	public void UpdateMoney()
	{
		int gold = GameManager.instance.commonSaveData._ownGolds;
		int sefirah = GameManager.instance.commonSaveData._ownSefirahs;

		SetGold(gold);
		SetSefirah(sefirah);
	}
	public void SetGold(int amount)
	{
		if(_goldText != null)
		{
			// N0 gives whole numbers with culture-specific group separators; for example, 12345
			// becomes 12,345 under an English culture.
			_goldText.text = amount.ToString("N0");
		}
	}
	public void SetSefirah(int amount)
	{
		if(_sefirahText != null)
		{
			_sefirahText.text = amount.ToString("N0");
		}
	}

	public void SetTitle(string str)
	{
		SetTitle(str, SpriteRendererAnchor.TopCenter);
	}
	/// <summary>
	/// Only TopLeft and TopCenter move the text; any other anchor keeps its position. For
	/// LargeSingleString the small gaps stay 0, so TopCenter puts the text back at (0, -16) as Init
	/// did. For SmallSingleString, TopLeft gives (12, -8) and TopCenter gives (58, -8).
	/// </summary>
	public void SetTitle(string str, SpriteRendererAnchor anchor)
	{
		if(_titleText != null)
		{
			_titleText.text = str;

			_titleText.anchor = anchor;
			if(anchor == SpriteRendererAnchor.TopLeft)
			{
				_titleText.transform.localPosition = new Vector3(_smallLeftGapX, -_textGapY, 0);
			}
			else if(anchor == SpriteRendererAnchor.TopCenter)
			{
				_titleText.transform.localPosition = new Vector3(_smallCenterPosX, -_textGapY, 0);
			}
		}
	}
}
