/*
 * Gives CRList-based lists a single-page form: ScrollList, Refresh and UpdateList are empty hooks
 * for subclasses, and PressedButton carries the touch logic. A Began touch inside the valid rect
 * finds the touched element, reads its data by slot index and reports a single or double tap to
 * the building controller, setting the controller's dragMutex. While that mutex is set, new
 * touches are ignored. Move turns a grabbable touch into a dragged copy once the finger has moved
 * far enough, and End drops that copy on what lies under the finger and destroys it. State such as
 * _isValidTouch, _listItemData and the tap times carries over between calls, so Move and End only
 * act after a Began has been accepted.
 */
using UnityEngine;

/// <summary>
/// 
/// </summary>
public class SinglePageList : CRList
{
	//======================================================
	// 初期化・破棄処理.
	//======================================================
	/// <summary>
	/// 
	/// </summary>
	/// <param name="numOfCollider">
	/// Number of colliders.
	/// </param>
	/// <param name="rect">
	/// Rect.
	/// </param>
	/// <param name="grabbable">
	/// If set to <c>true</c> grabbable.
	/// </param>
	/// <param name="parent">
	/// Parent.
	/// </param>
	public SinglePageList(int numOfCollider, Rect rect, bool grabbable, Transform parent)
		: base(numOfCollider, rect, grabbable, parent)
	{
		
	}
	
	/// <summary>
	/// 
	/// </summary>
	public void ReleaseSelf()
	{
		// Adds nothing of its own and simply hands the release to CRList.
		base.ReleaseSelf();
	}
	
	// リセット.
	/// <summary>
	/// 
	/// </summary>
	public override void Reset()
	{
		// リセットは「未選択」.
		_currentSelectIndex = -1;
	}
	
	/// <summary>
	/// 
	/// </summary>
	protected virtual void ScrollList()
	{
		
	}
	
	/// <summary>
	/// 
	/// </summary>
	protected virtual void Refresh()
	{
		
	}
	
	//======================================================
	// 操作.
	//======================================================
	/// <summary>
	/// 
	/// </summary>
	/// <param name='dataArray'>
	/// Data array.
	/// </param>
	public virtual void UpdateList(CRListItemData[] dataArray)
	{
		
	}
		
	// タッチ状態によるアクション
	/// <summary>
	/// 
	/// </summary>
	/// <param name="position">
	/// Position.
	/// </param>
	/// <param name="state">
	/// State.
	/// </param>
	/// <param name="transform">
	/// Transform.
	/// </param>
	public override void PressedButton(Vector3 position, TouchState state, Transform transform)
	{
		// The grab is cleared and the range test runs only on Began; the camera's X offset is
		// subtracted so the test works in camera-relative coordinates.
		if (state == TouchState.Began) {
			ClearGrabElement();
			
			// TouchBegan の時、メインリストの範囲なのか調べる.
			if (_validRect.Contains(new Vector3(position.x - CameraUtil.instance.CurrentPositionX(), position.y)) == false)
			{
				// An out-of-range Began returns before _isValidTouch is set.
				return;
			}
		}
		switch (state) {
		case TouchState.Began:
			
			// ドラッグのミューテックスがかかっている時はタッチされたことを処理しない.
			// （カードの詳細が開かれているときなど）.
			if(_buildingController.dragMutex == true) {
				// While another view holds dragMutex, a Began is ignored entirely.
				return;
			}
			
			// タッチを有効にする.
			_isValidTouch = true;
			
			// The Began time is copied into _lastTouchTime at End, so a tap interval is measured
			// from one accepted touch start to the next, e.g. starts at 10.00 s and 10.15 s give
			// 0.15 s.
			_currentTouchTime = Time.time;
			_touchStartPosition = position;
			
			// リストをタッチしてないケース対応.
			_selectedElementTransform = null;
			
			// A null transform means nothing was hit, so the selection stays cleared.
			if (transform != null) {
				// ダブルタップ用.
				float tapInterval = _currentTouchTime - _lastTouchTime;
				
				// Only objects with a "MainSelect" child are treated as list elements.
				Transform mainSelectTransform = transform.Find("MainSelect");
				
				if (mainSelectTransform != null) {
					_selectedElementTransform = transform;
					
					// 選択したIndexを算出する.
					CaculateSelectedIndex(_selectedElementTransform);
					
					// タッチされている CRListElement を求める.
					_selectElementRendererSet = GetListElement();
					
					if (_selectElementRendererSet != null) {
						
						// The slot index is used directly as the data index, with no page offset
						// added.
						if (_currentSelectIndex >= 0 && _currentSelectIndex < _dataArray.Length) {
							_listItemData = _dataArray[_currentSelectIndex] as CRListItemData;
							
							// 有効なリスト内容だったら.
							if (_listItemData!= null && _listItemData.sprite != null && _listItemData.index >= 0) {
								
								// リキャスト中は選択できない.
								if (_listItemData.GetType().Equals(typeof(SkillSlotListListItem))) {
									// 明るくなってないときは無視.
									if(((SkillSlotListListItem)_listItemData).toneDown == true) {
										// データは消す.
										_listItemData = null;
										
										// リキャスト中のときは選択表示しない.
										return;
									}
								}
								
								// タッチ開始された領域を記録しておく.
								_grabStartTouchTransform = transform;
								
								// ダブルタップ.
								if(tapInterval < 0.2f &&
									_listItemData == _lastSelectedListItemData) {
									
									// ドラッグのミューテックスをかける.
									_buildingController.dragMutex = true;
									
									// ダブルタップした.
									_buildingController.DoubleTabListElement(ListCallerType.Slot,
																				_selectElementRendererSet, _listItemData.elementType, _listItemData.index, _currentSelectIndex);
									// データは消す.
									_listItemData = _lastSelectedListItemData = null;
								}
								// シングルタップ.
								else {
									// A double tap needs the same item tapped again within 0.2 s;
									// otherwise this item is remembered for that check and a
									// single selection is reported.
									_lastSelectedListItemData = _listItemData;
									
									// ドラッグのミューテックスをかける.
									_buildingController.dragMutex = true;
									
									// Both tap kinds set dragMutex before calling the controller,
									// so further touches wait until it is released.
									_buildingController.SelectListElement(_selectElementRendererSet, _listItemData.elementType,
																			_listItemData.index, _currentSelectIndex);
								}
							}
						}
					}
				}
			}
			break;
		// A dragged copy is created only for grabbable lists, with a valid item, once the finger
		// is more than 32 units from its Began position; after that it follows the finger.
		case TouchState.Move:
			
			// タッチされているオブジェクトがドラッグ可能なら、位置を移動させる.
			if (_isElementGrabbable && _grabElementTransform != null) {
				_grabElementTransform.position = position;
			}
			else {
				
				// タッチが始まっていない時は無視.
				if (_isValidTouch == false)
				{
					// A Move with no accepted Began does nothing.
					return;
				}
				
				// ドラッグ可能なオブジェクトで、タッチ位置が違ったらドラッグを開始する;
				if (_isElementGrabbable && transform != null && _listItemData != null 
							&& _listItemData.index >= 0 &&
								Vector3.Distance(_touchStartPosition, position) > 32.0f) {
					
					// 指が移動した時は元表示に重ねてドラッグオブジェクトを新規作成.
					// ドラッグオブジェクト（東雲兵卒タブの演出も含む. タブが黒くなっているのがドラッグオブジェクトだから）.
					_grabElementTransform =	MakeGrabElement(position);
					
					// The exact type is compared, so only a BarrackController itself, not a
					// subclass, gets the tab-state check.
					if (_buildingController.GetType().Equals(typeof(BarrackController))) {
						((BarrackController)_buildingController).CheckTabState(_listItemData.elementType);
					}
				}
			}
			
			break;
		case TouchState.End:
			
			// ダブルタップ.
			_lastTouchTime = _currentTouchTime;
			
			// ドラッグ可能なオブジェクトがドラッグされていたら.
			if (_isElementGrabbable && _grabElementTransform != null && _listItemData != null) {
				
				if (transform != null) {
					// ドラッグ中か、ドラッグのミューテックスをかける.
					_buildingController.dragMutex = true;
					
					// The drop is reported only when something lies under the finger, but the
					// dragged copy is destroyed in both cases.
					_buildingController.DropElement(ListCallerType.Slot, position, transform,
													_listItemData, _dragDropListIndex, _selectElementRendererSet);
				}
				
				// ドラッグしていたオブジェクトを破棄する.
				Object.Destroy(_grabElementTransform.gameObject);
				_grabElementTransform = null;
				// Clearing the item prevents a later Move from starting a new drag from this
				// touch.
				_listItemData = null;
				
				// ここでは使わないと思うが、同じタッチイベントで2度この処理が走らないようにするため.
				_isValidTouch = false;
			}
			else {
				// タッチが始まっていない時は無視.
				if (_isValidTouch == false)
				{
					// An End with no drag and no accepted Began is ignored.
					return;
				}
			}
			
			break;
		}
	}
	
	/// <summary>
	/// 指定された Transform に対応する番号を検索する.
	/// </summary>
	/// <param name='elementTransform'>
	/// Element transform.
	/// </param>
	private void CaculateSelectedIndex(Transform elementTransform)
	{
		// Searches the elements in order for the touched transform and sets both the selection and
		// the drop index to the matching slot.
		int itemNum = _listItems.Length;
		
		for (int i = 0; i < itemNum; ++i) {
			if (_listItems[i].selfTransform == elementTransform) {
				_dragDropListIndex = _currentSelectIndex = i;
				return;
			}
		}
		
		// When nothing matches, a list of several slots reports -1 (no selection), while a
		// one-slot list reports 0, so any valid touch selects its only slot.
		if (_numberOfMaxShownItem > 1) {
			// とりあえず「見つからないとき」を提示しておく.
			_dragDropListIndex = _currentSelectIndex = -1;
		}
		else {
			// とりあえず「選択されているとき」を提示しておく.
			_dragDropListIndex = _currentSelectIndex = 0;
		}
	}
	
	/// <summary>
	/// タッチされているレンダー群を取得.
	/// </summary>
	/// <returns>
	/// The element.
	/// </returns>
	private CRListElement GetListElement()
	{
		// Range-checked, so -1 or a slot beyond the element count returns null.
		if (_currentSelectIndex >= 0 && _currentSelectIndex < _listItems.Length) {
			return _listItems[_currentSelectIndex];
		}
		
		// 見つからない.
		return null;
	}
	
	/// <summary>
	/// 指定された Transform に対応するレンダー群を取得.
	/// </summary>
	/// <returns>
	/// The list element.
	/// </returns>
	/// <param name='elementTransform'>
	/// Element transform.
	/// </param>
	private CRListElement GetListElement(Transform elementTransform)
	{
		// Returns the first element whose transform matches, or null when none does.
		int itemNum = _listItems.Length;
		
		// リストの先頭から見ていく.
		for (int i = 0; i < itemNum; ++i) {
			
			if (_listItems[i].selfTransform == elementTransform) {
				return _listItems[i];
			}
		}
		
		// 見つからない.
		return null;
	}
}
