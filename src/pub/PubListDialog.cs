/*
 * A framed dialog that lists the mercenaries the game manager reports as hirable. Each entry shows
 * a portrait and a description text, looked up by the id name plus "_D". The constructor builds a
 * title bar showing the current money and a centered empty-state text. It creates the hire list
 * only when at least one mercenary is hirable, so the forwarding methods must handle a null list.
 * HireListUpdate rebuilds the entries later and toggles between the list and the empty-state text.
 */
using UnityEngine;
using EasyMotion2D;

public class PubListDialog : FrameDialog {
	private DialogTitle _dialogTitle;
	private MercHireList _hireList;
	
	private GameManager _gameManager;
	
	private BitmapFontTextRenderer _nothingFATextRenderer;
	
	private Rect _rect;
	/// <summary>
	/// Kept so that a list created later by HireListUpdate gets the same controller that
	/// SetBuildingController gave an existing list.
	/// </summary>
	private BuildingController _buildingController;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="PubListDialog"/> class.
	/// </summary>
	/// <param name='titleType'>
	/// Title type.
	/// </param>
	/// <param name='rect'>
	/// Rect.
	/// </param>
	/// <param name='numberOfTab'>
	/// 탭 갯수.
	/// </param>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	public PubListDialog(DialogTitleType titleType, Rect rect, int numberOfTab, Transform parent)
		: base(FrameType.MercenaryInvenDialog, rect, Values.TOWN_INNER_BD_BG_COLOR, parent)
	{
		_selfTransform.name = "PubListDialog";

		_selfTransform.localPosition = new Vector3(rect.x, rect.y, 1f);
		_rect = rect;
		
		float width = 18f;
		// The title is inset 18 on the left and right and sits 18 below the top. For example, a
		// 400x300 rect gives x 18, y 282 and width 364.
		Rect titleRect = new Rect(width, rect.height-width, rect.width-width*2, 0f);
		_dialogTitle = new DialogTitle(titleType, titleRect, _selfTransform);
		_dialogTitle.UpdateMoney();
		
		_gameManager = GameManager.instance;
		
		string naFreeAgentText = TextManager.GetText("Pub_NothingFreeAgent");
		CRText nothingFreeAgentText = new CRText(true, new Vector3(rect.width * 0.5f, rect.height * 0.5f, 0f), naFreeAgentText, "NanumMyungjo", 24f, Color.white, 41, SpriteRendererAnchor.MiddleCenter, "Name", _selfTransform);
		// The empty-state text starts visible and is hidden below only when there is something to
		// list.
		AddText(_nothingFATextRenderer = nothingFreeAgentText.render);
		
		MercenaryId[] rMercs = _gameManager.GetHirableMercenaries();
		int mercCnt = rMercs.Length;
		if(mercCnt > 0) {
			_nothingFATextRenderer.visible = false;
			
			MercenaryHireListData[] mercDatas = new MercenaryHireListData[mercCnt];
			ListElementType eType = ListElementType.MercenaryHireList;
			for(int i=0; i<mercCnt; i++) {
				MercenaryId rMerc = rMercs[i];
				int id = (int)rMerc;
				Sprite potrait = _gameManager.GetMercenaryPortrait(true, rMerc);
				string nrText = TextManager.GetText(rMerc.ToString() + "_D");
				mercDatas[i] = new MercenaryHireListData(eType, id, potrait, nrText);
			}
			_hireList = new MercHireList(mercDatas, new Rect(0, 72, rect.width, rect.height), 1, _selfTransform);
		}
	}
	
	/// <summary>
	/// Releases the self.
	/// </summary>
	public void ReleaseSelf()
	{
		// Each owned part is released and nulled before the base frame, so calling this twice
		// skips the parts already released.
		if(_dialogTitle != null) {
			_dialogTitle.ReleaseSelf();
			_dialogTitle = null;
		}
		
		if(_hireList != null) {
			_hireList.ReleaseSelf();
			_hireList = null;
		}
		
		if(_nothingFATextRenderer != null) {
			_nothingFATextRenderer.Clear();
			_nothingFATextRenderer = null;
		}
		
		_gameManager = null;
		
		
		base.ReleaseSelf();
	}
	
	public bool IsHaveHirableMerc()
	{
		// With no list, nothing was hirable when the dialog was built or last updated.
		if(_hireList != null) {
			return _hireList.IsHaveHirableMerc();
		} 

		return false;
	}
	
	
	/// <summary>
	/// Activates the listener.
	/// </summary>
	public void ActivateListener(bool on)
	{
		if(_hireList != null) {
			_hireList.ActivateListener(on);
		}		
	}
	
	/// <summary>
	/// Sets the activate.
	/// </summary>
	/// <param name='touchActive'>
	/// true면 터치 리스너 작동
	/// </param>
	/// <param name='objectActive'>
	/// true면 액티브 된다. false면 비활성화
	/// </param>	
	public void SetActivate(bool touchActive, bool objectActive)
	{
		if(_hireList != null) {
			_hireList.SetActivateListSlotBG(objectActive);
			_hireList.SetActivate(touchActive, objectActive);
		}
	}
	
	
	public void UpdateMoney()
	{
		// _dialogTitle is null after ReleaseSelf, so this must not be called after release.
		_dialogTitle.UpdateMoney();
	}
	
	public void SetBuildingController(BuildingController buildingController)
	{
		_buildingController = buildingController;
		if(_hireList != null) {
			// Without a list, the value is only stored. HireListUpdate assigns it when it creates
			// the list.
			_hireList.buildingController = buildingController;
		}		
	}	
	
	public ListElementData GetCurrentDescData()
	{
		if(_hireList != null) {
			return _hireList.GetCurrentDescData();
		}
		
		return null;
	}
	
	public void HireListUpdate()
	{
		// Needs _gameManager, which ReleaseSelf clears, so this only works before release.
		MercenaryId[] rMercs = _gameManager.GetHirableMercenaries();
		int mercCnt = rMercs.Length;
		if(mercCnt > 0) {
			MercenaryHireListData[] mercDatas = new MercenaryHireListData[mercCnt];
			ListElementType eType = ListElementType.MercenaryHireList;
			for(int i=0; i<mercCnt; i++) {
				MercenaryId rMerc = rMercs[i];
				int id = (int)rMerc;
				Sprite potrait = _gameManager.GetMercenaryPortrait(true, rMerc);
				string nrText = TextManager.GetText(rMerc.ToString() + "_D");
				mercDatas[i] = new MercenaryHireListData(eType, id, potrait, nrText);
			}
			_nothingFATextRenderer.visible = false;
			// The dialog may have opened empty. In that case the list is created here, and
			// UpdateList then fills it with the same data.
			if(_hireList == null) {
				_hireList = new MercHireList(mercDatas, new Rect(0, 72, _rect.width, _rect.height), 1, _selfTransform);
				_hireList.buildingController = _buildingController;
			}
			_hireList.UpdateList(mercDatas);
		} 
		else {
			// An existing list is emptied and deactivated rather than released, so a later update
			// can refill and reuse it.
			if(_hireList != null) {
				_hireList.UpdateList(null);
				_hireList.SetActivateListSlotBG(false);
				_hireList.SetActivate(false, false);
			}
			_nothingFATextRenderer.visible = true;
		}
	}	
}
