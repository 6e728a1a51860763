/*
 * Paged list that shows `row` items per page with a page counter and left and right arrows below
 * the items. The constructor works out the page count, builds the counter text, its background and
 * the two arrow pairs, and gives each arrow a collider. Those colliders take the last two of the
 * row + 2 collider slots, so the base list can hit-test item slots and arrows together.
 * ReleaseSelf clears the counter text before the base release.
 */
using UnityEngine;

public class LinearList : PageList 
{
	protected int _row;
	protected EasyMotion2D.BitmapFontTextRenderer _pageTextRenderer;
	
	/// <summary>
	/// Asks the base for row + 2 entries: `row` item slots plus one collider for each arrow.
	/// </summary>
	public LinearList( CRListItemData[] dataArray, Rect rect, int row, bool grabbable, Transform parent ) : base( row + 2, rect, grabbable, parent ) 
	{
		_row = row;
		_dataArray = dataArray;
		// Total pages is dataArray.Length / row rounded up; for example, 7 items with row 3 gives
		// 7 / 3 = 2, and since 2 * 3 = 6 < 7 it becomes 3. With a null array _totalPage is left as
		// the base set it, and an empty array gives 0.
		if( dataArray != null )
		{
			_totalPage = dataArray.Length / _row;
			if( _totalPage * _row < dataArray.Length )
			{
				_totalPage++;
			}
		}
		
		_numberOfMaxShownItem = _row;
		
		float posX = rect.x + rect.width * 0.5f;
		float pageNArrowY = 36f;	// 밑
		float arrowXMargin = 54;
		float arrowYMargin = 32;
		float pageNArrowMargin = 104f;
		
		Vector3 pageTextPosition = new Vector3( posX, pageNArrowY );
		Vector3 arrowLeftPosition = new Vector3( posX - pageNArrowMargin, pageNArrowY );
		Vector3 arrowRightPosition = new Vector3( posX + pageNArrowMargin, pageNArrowY );
		// The counter shows the zero-based _currentPage as one-based over the total, such as
		// "1/3".
		string pageText = ( _currentPage + 1 ) + "/" + ( _totalPage );
		CRText pageTextElement = new CRText( true, pageTextPosition, pageText, "NanumMyungjo", 30f, Color.white, 41, EasyMotion2D.SpriteRendererAnchor.MiddleCenter, _selfTransform );
		AddImage( _pageTextRenderer = pageTextElement.render );
		_pageTextObj = pageTextElement.selfTransform.gameObject;
		
		CRSprite pageBGRenderer = new CRSprite( pageTextPosition, UISettingValues.BDPageBg, "PageBG", _selfTransform );
		AddImage( pageBGRenderer.render );
		_pageBGObj = pageBGRenderer.selfTransform.gameObject;
		
		// Each arrow has a normal sprite and a select sprite at the same spot. The select sprites
		// start hidden, so only the normal ones show until they are turned on.
		CRSprite nextArrowRenderer = new CRSprite( arrowLeftPosition, UISettingValues.BDArrowWideNormal, "ArrowToLeft", _selfTransform );
		AddImage( nextArrowRenderer.render );
		_arrowLeftObj = nextArrowRenderer.selfTransform.gameObject;

		CRSprite nextSelectArrowRenderer = new CRSprite( arrowLeftPosition, UISettingValues.BDArrowWideSelect, "ArrowToLeftSelect", _selfTransform );
		AddImage( _arrowLeftRenderer = nextSelectArrowRenderer.render );
		_arrowLeftSelObj = nextSelectArrowRenderer.selfTransform.gameObject;
		_arrowLeftRenderer.visible = false;
		
		CRSprite previousArrowRenderer = new CRSprite( arrowRightPosition, UISettingValues.BDArrowWideNormal, "ArrowToRight", _selfTransform );
		AddImage( previousArrowRenderer.render );
		_arrowRightObj = previousArrowRenderer.selfTransform.gameObject;
		
		CRSprite previousSelectArrowRenderer = new CRSprite( arrowRightPosition, UISettingValues.BDArrowWideSelect, "ArrowToRightSelect", _selfTransform );
		AddImage( _arrowRightRenderer = previousSelectArrowRenderer.render );
		_arrowRightSelObj = previousSelectArrowRenderer.selfTransform.gameObject;
		_arrowRightRenderer.visible = false;
		
		nextArrowRenderer.render.depth = 44;
		previousArrowRenderer.render.depth = 44;
		
		_arrowLeftRenderer.depth = 43;
		_arrowRightRenderer.depth = 43;
		_pageTextRenderer.depth = 41;
		pageBGRenderer.render.depth = 44;
		
		_arrowLeftTransform = nextArrowRenderer.selfTransform;
		_arrowRightTransform = previousArrowRenderer.selfTransform;
		// Both right-hand sprites get x scale -1, mirroring the shared wide-arrow sprite so it
		// points the other way.
		Vector3 arrowScale = previousArrowRenderer.selfTransform.localScale;
		arrowScale.x = -1;
		_arrowRightTransform.localScale = arrowScale;
		previousSelectArrowRenderer.selfTransform.localScale = arrowScale;

		// The arrow colliders measure 108 by 64 (twice each margin) with zero depth. They are
		// attached to the normal-sprite objects, and the select sprites get none.
		_arrowLeftTransform.gameObject.AddComponent( typeof( BoxCollider ) );
		BoxCollider leftArrowBC = _arrowLeftTransform.GetComponent<BoxCollider>();
		leftArrowBC.size = new Vector3( arrowXMargin * 2, arrowYMargin * 2, 0 );
		
		_arrowRightTransform.gameObject.AddComponent( typeof( BoxCollider ) );
		BoxCollider rightArrowBC = _arrowRightTransform.GetComponent<BoxCollider>();
		rightArrowBC.size = new Vector3( arrowXMargin * 2, arrowYMargin * 2, 0 );

		int bcLength = _boxColliders.Length;
		// The left arrow's collider goes in the last slot and the right arrow's in the slot before
		// it, after the `row` item colliders.
		_boxColliders[bcLength-1] = leftArrowBC;
		_boxColliders[bcLength-2] = rightArrowBC;
	}
	
	public void ReleaseSelf()
	{
		// The renderer is cleared once and then nulled, so a repeated call skips this step.
		if( _pageTextRenderer != null )
		{
			_pageTextRenderer.Clear();
			_pageTextRenderer = null;
		}
		base.ReleaseSelf();
	}
	
	protected class SefirahBuyListComponent : CRListElement
	{
		private EasyMotion2D.BitmapFontTextRenderer _nameTextRenderer;
		private EasyMotion2D.SpriteRenderer _sefirahIconRenderer;
		private EasyMotion2D.BitmapFontTextRenderer _sefirahAmountTextRenderer;
		private EasyMotion2D.BitmapFontTextRenderer _priceTextRenderer;
		public SefirahBuyListComponent( Transform selfTransform, 
										EasyMotion2D.SpriteRenderer mainImageRenderer, 
										EasyMotion2D.SpriteRenderer mainFrameRenderer, 
										EasyMotion2D.SpriteRenderer mainSelectRenderer, 
										EasyMotion2D.BitmapFontTextRenderer name, 
										EasyMotion2D.SpriteRenderer sefirahIcon, 
										EasyMotion2D.BitmapFontTextRenderer sefirahAmount, 
										EasyMotion2D.BitmapFontTextRenderer price ) : base( selfTransform, mainImageRenderer, mainFrameRenderer, mainSelectRenderer )
		{
			
		}
		
		/// <summary>
		/// Each renderer that is set is cleared and nulled, so a second call skips it, and the base
		/// release always runs last.
		/// </summary>
		public void ReleaseSelf()
		{
			if( _nameTextRenderer != null )
			{
				_nameTextRenderer.Clear();
				_nameTextRenderer = null;
			}
			if( _sefirahIconRenderer != null )
			{
				_sefirahIconRenderer.Clear();
				_sefirahIconRenderer = null;
			}
			if( _sefirahAmountTextRenderer != null )
			{
				_sefirahAmountTextRenderer.Clear();
				_sefirahAmountTextRenderer = null;
			}
			if( _priceTextRenderer != null )
			{
				_priceTextRenderer.Clear();
				_priceTextRenderer = null;
			}
	
			base.ReleaseSelf();
		}
	}
}
