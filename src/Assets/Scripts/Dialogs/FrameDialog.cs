/*
 * Builds a framed dialog panel out of sprites. The frame type picks which pieces are drawn, their
 * offsets, their sprite data, the background depth and the background alpha, and Init then creates
 * those pieces under the dialog's own transform. Every constructor goes through Init, passing
 * black at 0.6 alpha when no colour is given. The frame is laid out in local coordinates with the
 * origin at its bottom-left corner, and it is centred on the fixed screen size. The background is
 * either a stretched sprite or a coloured blank box, and only the sprite form is kept in a field
 * so ReleaseSelf can clear it before the base release runs.
 */
using UnityEngine;

public class FrameDialog : Dialog
{
	/// <summary>
	/// Holds the centred local position computed in Init; only x and y are written, so z stays at
	/// the field's default of zero.
	/// </summary>
	protected Vector3		_position;

	/// <summary>
	/// Set only for frame types that draw a sprite background (BattleSpeech and
	/// StageSelectDescription); it stays null for blank-box backgrounds.
	/// </summary>
	protected EasyMotion2D.SpriteRenderer		_bgImageRender;

	/// <summary>
	/// The default background is black at 0.6 alpha; for the Mercenary, Description, Tab, EntrySlot
	/// and BuildingPopup types, Init replaces that alpha anyway.
	/// </summary>
	public FrameDialog(FrameType type, Rect rect) : base()
	{
		Init(type, rect, new Color(0.0f, 0.0f, 0.0f, 0.6f));
	}

	public FrameDialog(FrameType type, Rect rect, Transform parent) : base(parent)
	{
		Init(type, rect, new Color(0.0f, 0.0f, 0.0f, 0.6f));
	}

	/// <summary>
	/// A passed colour tints the blank-box background, but its alpha survives only for types that
	/// do not overwrite _bgMaxAlpha.
	/// </summary>
	public FrameDialog(FrameType type, Rect rect, Color bgColor) : base()
	{
		Init(type, rect, bgColor);
	}

	public FrameDialog(FrameType type, Rect rect, Color bgColor, Transform parent) : base(parent)
	{
		Init(type, rect, bgColor);
	}

	/// <summary>
	/// Declared with new, so it hides the base method rather than overriding it: a call through a
	/// Dialog-typed reference runs only the base body and does not clear this renderer.
	/// </summary>
	public new void ReleaseSelf()
	{
		if(_bgImageRender != null)
		{
			// The renderer is cleared and the field nulled before the base release, so a second
			// call skips this block.
			_bgImageRender.Clear();

			_bgImageRender = null;
		}

		base.ReleaseSelf();
	}

	public void Init(FrameType type, Rect rect, Color bgColor)
	{
		// Starts from the caller's alpha; the switch may overwrite it, and the final value is
		// written back into bgColor after the switch.
		_bgMaxAlpha = bgColor.a;

		bool drawLineTop = false;
		bool drawLineBottom = false;
		bool drawLineLeft = false;
		bool drawLineRight = false;

		bool drawEdgeTopLeft = false;
		bool drawEdgeTopRight = false;
		bool drawEdgeBottomLeft = false;
		bool drawEdgeBottomRight = false;

		bool drawImageBG = false;

		float lineDivideScaleX = 1.0f;
		float lineDivideScaleY = 1.0f;

		lineDivideScaleX = lineDivideScaleY = 1.0f;


		float edgeLeftOffset = 0.0f;
		float edgeTopOffset = 0.0f;
		float rightOffsetX = 0.0f;
		float rightOffsetY = 0.0f;
		float btOffsetX = 0.0f;
		float btOffsetY = 0.0f;
		float btRightOffsetX = 0.0f;
		float btRightOffsetY = 0.0f;

		// These locals are assigned only inside the switch; the default branch returns, so every
		// path that reaches the drawing code has set them.
		int bgDepth;
		CRSpriteData edgeTL, edgeTR, edgeBL, edgeBR;
		CRSpriteData lineT, lineB, lineL, lineR;
		CRSpriteData bgImage;

		// Each case fixes which edges and lines to draw, the divisor that turns a pixel length
		// into a line scale, the corner offsets, the background depth and the sprite data for
		// every piece.
		switch(type)
		{
			case FrameType.NormalConfirm :
				drawLineTop = drawLineBottom = drawLineLeft = drawLineRight = true;
				drawEdgeTopLeft = drawEdgeTopRight = drawEdgeBottomLeft = drawEdgeBottomRight = true;

				// A line's local scale is its target length divided by this value, so a 400-wide
				// frame gives the top line an x scale of 100.
				lineDivideScaleX = lineDivideScaleY = 4.0f;

				// Corner offsets are measured from the frame's corners: with height 200, the
				// top-left piece lands at (-8, 224) and the bottom-left at (-18, -8).
				edgeLeftOffset = -8.0f;

				edgeTopOffset = 24.0f;
				rightOffsetX = 8.0f;
				rightOffsetY = 24.0f;

				btOffsetX = -18.0f;
				btOffsetY = -8.0f;
				btRightOffsetX = 18.0f;
				btRightOffsetY = -8.0f;

				bgDepth = 10;

				edgeTL = UISettingValues.frameDialogNormalConfirmEdgeTL;
				edgeTR = UISettingValues.frameDialogNormalConfirmEdgeTR;
				edgeBL = UISettingValues.frameDialogNormalConfirmEdgeBL;
				edgeBR = UISettingValues.frameDialogNormalConfirmEdgeBR;

				lineT = UISettingValues.frameDialogNormalConfirmLineT;
				lineB = UISettingValues.frameDialogNormalConfirmLineB;
				lineL = UISettingValues.frameDialogNormalConfirmLineL;
				lineR = UISettingValues.frameDialogNormalConfirmLineR;

				bgImage = UISettingValues.nullValue;
				break;
			case FrameType.BattlePopup :
				drawLineTop = drawLineBottom = drawLineLeft = drawLineRight = true;
				drawEdgeTopLeft = drawEdgeTopRight = drawEdgeBottomLeft = drawEdgeBottomRight = true;

				lineDivideScaleX = lineDivideScaleY = 4.0f;

				edgeLeftOffset = -8.0f;

				edgeTopOffset = 24.0f;
				rightOffsetX = 8.0f;
				rightOffsetY = 24.0f;

				btOffsetX = -18.0f;
				btOffsetY = -8.0f;
				btRightOffsetX = 18.0f;
				btRightOffsetY = -8.0f;

				bgDepth = 11;

				edgeTL = UISettingValues.frameDialogBattlePopupEdgeTL;
				edgeTR = UISettingValues.frameDialogBattlePopupEdgeTR;
				edgeBL = UISettingValues.frameDialogBattlePopupEdgeBL;
				edgeBR = UISettingValues.frameDialogBattlePopupEdgeBR;

				lineT = UISettingValues.frameDialogBattlePopupLineT;
				lineB = UISettingValues.frameDialogBattlePopupLineB;
				lineL = UISettingValues.frameDialogBattlePopupLineL;
				lineR = UISettingValues.frameDialogBattlePopupLineR;

				bgImage = UISettingValues.nullValue;
				break;
			// Draws only the top line and the two top corners, and uses a stretched sprite instead
			// of a blank box for the background.
			case FrameType.BattleSpeech :
				drawLineTop = true;
				drawEdgeTopLeft = drawEdgeTopRight = true;
				drawImageBG = true;

				lineDivideScaleX = 4.0f;

				edgeLeftOffset = -10.0f;

				edgeTopOffset = 28.0f;
				rightOffsetX = 10.0f;
				rightOffsetY = 28.0f;

				lineDivideScaleY = rect.height;

				bgDepth = 49;

				edgeTL = UISettingValues.frameDialogSpeechEdgeL;
				edgeTR = UISettingValues.frameDialogSpeechEdgeR;
				edgeBL = edgeBR = UISettingValues.nullValue;

				lineT = UISettingValues.frameDialogSpeechLineT;
				lineB = UISettingValues.nullValue;
				lineL = UISettingValues.nullValue;
				lineR = UISettingValues.nullValue;

				bgImage = UISettingValues.frameDialogSpeechBG;
				break;
			// The name tag also draws only the top line and corners, but over a blank-box
			// background, with its corners pushed out to -24/+24 and raised only 4.
			case FrameType.BattleSpeechNameTag :
				drawLineTop = true;
				drawEdgeTopLeft = drawEdgeTopRight = true;

				lineDivideScaleX = 4.0f;

				edgeLeftOffset = -24.0f;

				edgeTopOffset = 4.0f;
				rightOffsetX = 24.0f;
				rightOffsetY = 4.0f;

				lineDivideScaleY = rect.height;

				bgDepth = 45;

				edgeTL = UISettingValues.frameDialogSpeechNameTagEdgeL;
				edgeTR = UISettingValues.frameDialogSpeechNameTagEdgeR;
				edgeBL = edgeBR = UISettingValues.nullValue;

				lineT = UISettingValues.frameDialogSpeechNameTagLineT;
				lineB = UISettingValues.nullValue;
				lineL = UISettingValues.nullValue;
				lineR = UISettingValues.nullValue;

				bgImage = UISettingValues.nullValue;
				break;
			case FrameType.StageSelectDescription :
				drawLineTop = true;
				drawEdgeTopLeft = drawEdgeTopRight = true;
				drawImageBG = true;

				lineDivideScaleX = 4.0f;
				
				edgeLeftOffset = -10.0f;
				
				edgeTopOffset = 28.0f;
				rightOffsetX = 10.0f;
				rightOffsetY = 28.0f;

				lineDivideScaleY = rect.height;

				bgDepth = 23;

				edgeTL = UISettingValues.frameDialogSpeechEdgeL;
				edgeTR = UISettingValues.frameDialogSpeechEdgeR;
				edgeBL = edgeBR = UISettingValues.nullValue;

				lineT = UISettingValues.frameDialogSpeechLineT;
				lineB = UISettingValues.nullValue;
				lineL = UISettingValues.nullValue;
				lineR = UISettingValues.nullValue;

				bgImage = UISettingValues.frameDialogSpeechBG;
				break;
			// The Mercenary, Description, Tab and EntrySlot types leave every offset at zero, so
			// their corners sit exactly on the frame's corners; they also force alpha 0.6 whatever
			// colour was passed.
			case FrameType.MercenaryInvenDialog :
				drawLineTop = drawLineBottom = drawLineLeft = drawLineRight = true;
				drawEdgeTopLeft = drawEdgeTopRight = drawEdgeBottomLeft = drawEdgeBottomRight = true;

				lineDivideScaleX = lineDivideScaleY = 4.0f;

				bgDepth = 55;

				edgeTL = UISettingValues.BDOutterDialogEdgeTL;
				edgeTR = UISettingValues.BDOutterDialogEdgeTR;
				edgeBL = UISettingValues.BDOutterDialogEdgeBL;
				edgeBR = UISettingValues.BDOutterDialogEdgeBR;

				lineT = UISettingValues.BDOutterDialogLineT;
				lineB = UISettingValues.BDOutterDialogLineB;
				lineL = UISettingValues.BDOutterDialogLineL;
				lineR = UISettingValues.BDOutterDialogLineR;

				bgImage = UISettingValues.nullValue;

				_bgMaxAlpha = 0.6f;				
				break;
			case FrameType.MercenarySlotDialog :
				drawLineTop = drawLineBottom = drawLineLeft = drawLineRight = true;
				drawEdgeTopLeft = drawEdgeTopRight = drawEdgeBottomLeft = drawEdgeBottomRight = true;
				
				lineDivideScaleX = lineDivideScaleY = 4.0f;
				
				bgDepth = 55;

				edgeTL = UISettingValues.BDOutterDialogEdgeTL;
				edgeTR = UISettingValues.BDOutterDialogEdgeTR;
				edgeBL = UISettingValues.BDOutterDialogEdgeBL;
				edgeBR = UISettingValues.BDOutterDialogEdgeBR;

				lineT = UISettingValues.BDOutterDialogLineT;
				lineB = UISettingValues.BDOutterDialogLineB;
				lineL = UISettingValues.BDOutterDialogLineL;
				lineR = UISettingValues.BDOutterDialogLineR;

				bgImage = UISettingValues.nullValue;
				
				_bgMaxAlpha = 0.6f;				
				break;
			case FrameType.DescriptionDialog :
				drawLineTop = drawLineBottom = drawLineLeft = drawLineRight = true;
				drawEdgeTopLeft = drawEdgeTopRight = drawEdgeBottomLeft = drawEdgeBottomRight = true;
				
				lineDivideScaleX = lineDivideScaleY = 4.0f;
				
				bgDepth = 55;

				edgeTL = UISettingValues.BDOutterDialogEdgeTL;
				edgeTR = UISettingValues.BDOutterDialogEdgeTR;
				edgeBL = UISettingValues.BDOutterDialogEdgeBL;
				edgeBR = UISettingValues.BDOutterDialogEdgeBR;

				lineT = UISettingValues.BDOutterDialogLineT;
				lineB = UISettingValues.BDOutterDialogLineB;
				lineL = UISettingValues.BDOutterDialogLineL;
				lineR = UISettingValues.BDOutterDialogLineR;

				bgImage = UISettingValues.nullValue;
				
				_bgMaxAlpha = 0.6f;
				break;
			// Omits only the top line; all four corners are still drawn.
			case FrameType.TabDialog :
				drawLineTop = false;
				drawLineBottom = drawLineLeft = drawLineRight = true;
				drawEdgeTopLeft = drawEdgeTopRight = drawEdgeBottomLeft = drawEdgeBottomRight = true;
				
				lineDivideScaleX = lineDivideScaleY = 4.0f;
				
				bgDepth = 52;

				edgeTL = UISettingValues.BDTabDialogEdgeTL;
				edgeTR = UISettingValues.BDTabDialogEdgeTR;
				edgeBL = UISettingValues.BDTabDialogEdgeBL;
				edgeBR = UISettingValues.BDTabDialogEdgeBR;

				lineT = UISettingValues.nullValue;
				lineB = UISettingValues.BDTabDialogLineB;
				lineL = UISettingValues.BDTabDialogLineL;
				lineR = UISettingValues.BDTabDialogLineR;

				bgImage = UISettingValues.nullValue;
				
				_bgMaxAlpha = 0.6f;
				break;
			case FrameType.EntrySlotDialog :
				drawLineTop = drawLineBottom = drawLineLeft = drawLineRight = true;
				drawEdgeTopLeft = drawEdgeTopRight = drawEdgeBottomLeft = drawEdgeBottomRight = true;
				
				lineDivideScaleX = lineDivideScaleY = 4.0f;

				bgDepth = 52;

				edgeTL = UISettingValues.BDCharSlotFrameEdgeTL;
				edgeTR = UISettingValues.BDCharSlotFrameEdgeTR;
				edgeBL = UISettingValues.BDCharSlotFrameEdgeBL;
				edgeBR = UISettingValues.BDCharSlotFrameEdgeBR;

				lineT = UISettingValues.BDCharSlotFrameLineT;
				lineB = UISettingValues.BDCharSlotFrameLineB;
				lineL = UISettingValues.BDCharSlotFrameLineL;
				lineR = UISettingValues.BDCharSlotFrameLineR;

				bgImage = UISettingValues.nullValue;
				
				_bgMaxAlpha = 0.6f;
				break;
			// Reuses the outer-dialog sprite data but sets explicit depths before the sprites are
			// built: 7 for corners, 8 for horizontal lines, 9 for vertical lines, with background
			// depth 10 and alpha 0.9.
			case FrameType.BuildingPopup :
				drawLineTop = drawLineBottom = drawLineLeft = drawLineRight = true;
				drawEdgeTopLeft = drawEdgeTopRight = drawEdgeBottomLeft = drawEdgeBottomRight = true;
				
				lineDivideScaleX = lineDivideScaleY = 4.0f;
				
				edgeTL = UISettingValues.BDOutterDialogEdgeTL;
				edgeTR = UISettingValues.BDOutterDialogEdgeTR;
				edgeBL = UISettingValues.BDOutterDialogEdgeBL;
				edgeBR = UISettingValues.BDOutterDialogEdgeBR;

				lineT = UISettingValues.BDOutterDialogLineT;
				lineB = UISettingValues.BDOutterDialogLineB;
				lineL = UISettingValues.BDOutterDialogLineL;
				lineR = UISettingValues.BDOutterDialogLineR;

				bgImage = UISettingValues.nullValue;

				bgDepth = 10;

				edgeTL.depth = 7;
				edgeTR.depth = 7;
				edgeBL.depth = 7;
				edgeBR.depth = 7;
				lineT.depth = 8;
				lineB.depth = 8;
				lineL.depth = 9;
				lineR.depth = 9;
				
				_bgMaxAlpha = 0.9f;
				break;
			// Unlisted frame types return here, leaving the dialog unpositioned and empty; only
			// _bgMaxAlpha has been taken from bgColor.
			default :
				return;
		}

		// The final alpha replaces the one passed in, so a MercenarySlotDialog always ends up at
		// 0.6 whatever its colour said.
		bgColor.a = _bgMaxAlpha;

		// Centres the frame and ignores rect.x and rect.y: with a fixed screen width of 960 and a
		// rect width of 640, x becomes (960 - 640) * 0.5 = 160.
		_position.x = (CameraUtil.instance.fixedScreenWidth  - rect.width)  * 0.5f;
		_position.y = (CameraUtil.instance.fixedScreenHeight - rect.height) * 0.5f;

		// Subclasses may overwrite this position after the base constructor finishes.
		_selfTransform.localPosition = _position;

		// A sprite background is stretched only along x, by the same divisor as the top line, so a
		// 400-wide rect gives x scale 100. It is kept for ReleaseSelf and handed to AddImage, not
		// AddBG.
		if(drawImageBG == true)
		{
			CRSprite cr = new CRSprite(true,
				new Vector3(0.0f, 0.0f, 0.0f),
				bgImage,
				"BG", _selfTransform);

			Vector3 scale = cr.selfTransform.localScale;
			scale.x = rect.width / lineDivideScaleX;
			cr.selfTransform.localScale = scale;

			_bgImageRender = cr.render;

			AddImage(cr.render);
		}
		else
		{
			// The blank box spans (0,0) to (width,height) from a bottom-left anchor, which makes
			// the frame's bottom-left corner the local origin for every piece drawn after it.
			CRBlankBox bg = new CRBlankBox(true, new Rect(0.0f, 0.0f, rect.width, rect.height),
				bgColor, bgDepth, EasyMotion2D.SpriteRendererAnchor.BottomLeft, "BG", _selfTransform);

			AddBG(bg.render);
		}

		// Top corners sit at rect.height plus their top offsets, and right corners at rect.width
		// plus their right offsets.
		if(drawEdgeTopLeft == true)
		{
			CRSprite cr = new CRSprite(
				new Vector3(edgeLeftOffset, rect.height + edgeTopOffset, 0.0f),
				edgeTL,
				"EdgeTL", _selfTransform);

			AddImage(cr.render);
		}

		if(drawEdgeTopRight == true)
		{
			CRSprite cr = new CRSprite(
				new Vector3(rect.width + rightOffsetX, rect.height + rightOffsetY, 0.0f),
				edgeTR,
				"EdgeTR", _selfTransform);

			AddImage(cr.render);
		}

		if(drawEdgeBottomLeft == true)
		{
			CRSprite cr = new CRSprite(
				new Vector3(btOffsetX, btOffsetY, 0.0f),
				edgeBL,
				"EdgeBL", _selfTransform);

			AddImage(cr.render);
		}

		if(drawEdgeBottomRight == true)
		{
			CRSprite cr = new CRSprite(
				new Vector3(rect.width + btRightOffsetX, btRightOffsetY, 0.0f),
				edgeBR,
				"EdgeBR", _selfTransform);

			AddImage(cr.render);
		}

		// Horizontal lines start at x 0 and stretch along x by rect.width / lineDivideScaleX; the
		// top line sits at y rect.height and the bottom line at y 0.
		if(drawLineTop == true)
		{
			CRSprite cr = new CRSprite(
				new Vector3(0.0f, rect.height, 0.0f),
				lineT,
				"LineHT", _selfTransform);

			Vector3 scale = cr.selfTransform.localScale;
			scale.x = rect.width / lineDivideScaleX;
			cr.selfTransform.localScale = scale;

			AddImage(cr.render);
		}

		if(drawLineBottom == true)
		{
			CRSprite cr = new CRSprite(
				new Vector3(0.0f, 0.0f, 0.0f),
				lineB,
				"LineHB", _selfTransform);

			Vector3 scale = cr.selfTransform.localScale;
			scale.x = rect.width / lineDivideScaleX;
			cr.selfTransform.localScale = scale;

			AddImage(cr.render);
		}

		// Both vertical lines are anchored at y rect.height and stretched along y by rect.height /
		// lineDivideScaleY, so height 200 with divisor 4 gives scale 50; the left line is at x 0
		// and the right at x rect.width.
		if(drawLineLeft == true)
		{
			CRSprite cr = new CRSprite(
				new Vector3(0.0f, rect.height, 0.0f),
				lineL,
				"LineVL", _selfTransform);

			Vector3 scale = cr.selfTransform.localScale;
			scale.y = rect.height / lineDivideScaleY;
			cr.selfTransform.localScale = scale;

			AddImage(cr.render);
		}

		if(drawLineRight == true)
		{
			CRSprite cr = new CRSprite(
				new Vector3(rect.width, rect.height, 0.0f),
				lineR,
				"LineVR", _selfTransform);

			Vector3 scale = cr.selfTransform.localScale;
			scale.y = rect.height / lineDivideScaleY;
			cr.selfTransform.localScale = scale;

			AddImage(cr.render);
		}
	}
}
