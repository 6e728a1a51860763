/*
 * Drives one character by keyboard to try out its animations against a sibling enemy. Start reads
 * the field bounds from the StageData on "MapData" and the x offset of "1_BattleField", registers
 * every clip with the AnimationModule and plays standby. Each frame Update picks one handler by
 * key priority: attack keys, then test-animation keys, then arrows, and a walk with no arrow held
 * drops back to standby. Moving clamps the position to the field, then recomputes scale and sprite
 * depth from the height. When a clip sends End, the character returns to standby, except after
 * dying.
 */
using UnityEngine;
using EasyMotion2D;

public class AniTest : MonoBehaviour, IAnimationModuleListener {
	[SerializeField] CherryAnimationData[] _aniDataArray;
	[SerializeField] float _speed;
	[SerializeField] bool _userControl;
	
	/// <summary>
	/// Each member's value is also its index in _aniDataArray, so the inspector array must list
	/// clips in this order; nothing in this class refers to aniAttackWhole or aniTestWhole.
	/// </summary>
	enum AniType {
		aniStandby,
		aniWalk,
		aniAttackA,
		aniAttackB,
		aniDamageA,
		aniDamageB,
		aniStun,
		aniDying,
		
		aniSkillAtk0,
		aniSkillAtk1,
		aniSkillAtk2,
		aniSkillAtk3,
		aniSkillAtk4,
		aniSkillAtk5,
		aniSkillAtk6,
		aniSkillAtk7,
		
		aniAttackWhole = 30,
		aniTestWhole = 40,
	}
	
	int _fieldWidth, _fieldHeightMin, _fieldHeightMax;
	int _fieldHeightRange;
	float _fieldOffset;
	int _depthRange;
	
	AniType _currentAni;
	
	Transform _enemy;
	AttackModule _attackModule;
	AnimationModule _animationModule;
	EasyMotion2D.SpriteRenderer _renderer;
	
	// Use this for initialization
	void Start () {
		GameObject mapGo = GameObject.Find("MapData");
		
		_fieldWidth = mapGo.GetComponent<StageData>()._fieldWidth;
		_fieldHeightMin = mapGo.GetComponent<StageData>()._fieldHeightMin;
		_fieldHeightMax = mapGo.GetComponent<StageData>()._fieldHeightMax;
		// Inclusive row count; e.g. min 100 and max 450 give 351.
		_fieldHeightRange = _fieldHeightMax - _fieldHeightMin + 1;
		
		GameObject battleFieldGo = GameObject.Find("1_BattleField");
		_fieldOffset = battleFieldGo.transform.position.x;
		
		// Spread of depth values that UpdateDepth maps the field height onto, on top of a base of
		// 267.
		_depthRange = 201;
		
		_enemy = transform.parent.Find("Orc_Warrior").transform;
		_animationModule = transform.GetComponent<AnimationModule>();
		_attackModule = transform.GetComponentInChildren<AttackModule>();
		// The sibling "Orc_Warrior" is handed to the attack module, which is then paused;
		// Collision and Fire events are later forwarded to it from ReceiveAnimationEvent.
		_attackModule.Invoke(_enemy, null);
		_attackModule.Pause();
		
		_renderer = GetComponent<EasyMotion2D.SpriteRenderer>();
		
		foreach (CherryAnimationData data in _aniDataArray) {
			// init animation data.
			data.Init();
			_animationModule.AddClip( data );
		}
		
		AnimateTo(AniType.aniStandby);
		
		UpdateDepth();
	}
	
	// Update is called once per frame
	void Update () {
		// With _userControl off, Update does nothing, and only the clip started in Start plus the
		// standby chained from End events ever play.
		if (_userControl) {
			if (Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.X)) {
				TreatAttack();
			}
			
			else if (Input.GetKey(KeyCode.C) || Input.GetKey(KeyCode.V) || Input.GetKey(KeyCode.B) || Input.GetKey(KeyCode.N)
			         || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.F)
			         || Input.GetKey(KeyCode.G) || Input.GetKey(KeyCode.H) || Input.GetKey(KeyCode.J) || Input.GetKey(KeyCode.K)) {
				TreatTestAnimation();
			}
			
			else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.DownArrow)) {
				TreatMoving();
			}
			else if (_currentAni == AniType.aniWalk) {
				AnimateTo(AniType.aniStandby);
			}
		}
	}
	
	void TreatAttack () {
		AniType aniType = AniType.aniAttackA;
		
		// X wins over Z when both are held.
		if (Input.GetKey(KeyCode.X)) {
			aniType = AniType.aniAttackB;
		}
		
		AnimateTo(aniType);
	}
	
	private void TreatTestAnimation () {
		
		// Update calls this only while one of the listed keys is down, so one branch always
		// replaces the standby default; keys are tried in order and the first held one wins.
		AniType aniType = AniType.aniStandby;
		
		// Cherry animation test set.
		if (Input.GetKey(KeyCode.C)) {
			aniType = AniType.aniDamageA;
		}
		
		else if (Input.GetKey(KeyCode.V)) {
			aniType = AniType.aniDamageB;
		}
		
		else if (Input.GetKey(KeyCode.B)) {
			aniType = AniType.aniStun;
		}
		
		else if (Input.GetKey(KeyCode.N)) {
			aniType = AniType.aniDying;
		}
		
		else if (Input.GetKey(KeyCode.A)) {
			aniType = AniType.aniSkillAtk0;
		}

		else if (Input.GetKey(KeyCode.S)) {
			aniType = AniType.aniSkillAtk1;
		}

		else if (Input.GetKey(KeyCode.D)) {
			aniType = AniType.aniSkillAtk2;
		}
		
		else if (Input.GetKey(KeyCode.F)) {
			aniType = AniType.aniSkillAtk3;
		}

		else if (Input.GetKey(KeyCode.G)) {
			aniType = AniType.aniSkillAtk4;
		}

		else if (Input.GetKey(KeyCode.H)) {
			aniType = AniType.aniSkillAtk5;
		}

		else if (Input.GetKey(KeyCode.J)) {
			aniType = AniType.aniSkillAtk6;
		}

		else if (Input.GetKey(KeyCode.K)) {
			aniType = AniType.aniSkillAtk7;
		}
		
		AnimateTo(aniType);
	}
	
	void TreatMoving () {
		int x = 0;
		int y = 0;
		
		// Only one axis is taken here, left before right before down before up; diagonal motion
		// comes from UpdatePositionX, which also calls UpdatePositionY.
		if (Input.GetKey(KeyCode.LeftArrow)) {
			x = -1;
		}
		else if (Input.GetKey(KeyCode.RightArrow)) {
			x = 1;
		}
		else if (Input.GetKey(KeyCode.DownArrow)) {
			y = -1;
		}
		else if (Input.GetKey(KeyCode.UpArrow)) {
			y = 1;
		}
		
		// AnimateTo runs on every frame an arrow is held, with no check for a walk that is already
		// playing.
		AnimateTo(AniType.aniWalk);
		
		if (x != 0) {
			UpdatePositionX(x > 0 ? true : false);
		}
		else if (y != 0) {
			UpdatePositionY(y > 0 ? true : false);
		}
	}
	
	#region Animation
	
	private void AnimateTo (AniType aniType) {
		// Any index past the end of the array falls back to standby, index 0.
		if (_aniDataArray.Length <= (int)aniType) {
			aniType = AniType.aniStandby;
		}
		
		_animationModule.Play(_aniDataArray[(int)aniType], this);
		_currentAni = aniType;
	}
	
	#endregion
	
	#region Position
	
	private void UpdatePositionX (bool direction) {
		
		float xPos = transform.position.x;
		
		float sizeX = transform.localScale.x;
		float sizeY = transform.localScale.y;
		
		// direction control.
		if ((!direction && sizeX > 0) || (direction && sizeX<0)) {
			transform.localScale = new Vector2(sizeX*-1, sizeY);
		}
		
		if (direction) {
			xPos += _speed * Time.deltaTime;
		}
		else {
			xPos -= _speed * Time.deltaTime;
		}
		
		// Clamps x to _fieldOffset.._fieldOffset + _fieldWidth; e.g. offset 50 and width 1000 keep
		// x within 50..1050.
		if (xPos > _fieldWidth + _fieldOffset) {
			xPos = _fieldWidth + _fieldOffset;
		}
		else if (xPos < _fieldOffset) {
			xPos = _fieldOffset;
		}
		
		Vector2 pos = new Vector2(xPos, transform.position.y);
		transform.position = pos;
		
		// If up or down is also held, the Y step runs and ends with UpdateScale, so scale is set
		// once either way.
		if (Input.GetKey(KeyCode.UpArrow)) {
			UpdatePositionY(true);
		}
		else if (Input.GetKey(KeyCode.DownArrow)) {
			UpdatePositionY(false);
		}
		else {
			UpdateScale();
		}
	}
	
	private void UpdatePositionY (bool direction) {
		
		float yPos = transform.position.y;
		
		if (direction) {
			yPos += _speed * Time.deltaTime;
		}
		else {
			yPos -= _speed * Time.deltaTime;
		}
		
		// Depth is refreshed only when the step needed no clamping.
		if (yPos > _fieldHeightMax) {
			yPos = _fieldHeightMax;
		}
		else if (yPos < _fieldHeightMin) {
			yPos = _fieldHeightMin;
		}
		else {
			UpdateDepth();
		}
		
		Vector2 pos = new Vector2(transform.position.x, yPos);
		transform.position = pos;
		
		UpdateScale();
	}
	
	private void UpdateScale () {
		float fieldZ = transform.position.y - _fieldHeightMin;
		
		// Scale falls linearly with height, 0.9 at _fieldHeightMin and 0.00057142857 less per
		// unit; e.g. 350 units up gives 0.9 - 0.2 = 0.7.
		float toScale = 0.9f - fieldZ * 0.00057142857f;
		
		float toScaleX = toScale;
		// Keeps the facing sign that UpdatePositionX set.
		if (transform.localScale.x < 0) {
			toScaleX *= -1;
		}
		
		transform.localScale = new Vector3(toScaleX, toScale, toScale);
	}
	
	private void UpdateDepth () {
		float fieldZ = transform.position.y - _fieldHeightMin;
		// Maps height onto 267..467, higher y giving higher depth; e.g. min 100, range 351, y 275:
		// 175 * 201 / 351 = 100.2, truncated to 100, so depth 367.
		int toDepth = (int)((fieldZ * _depthRange) / _fieldHeightRange) + 267;
		
		if (267 > toDepth) {
			toDepth = 267;
		}
		if (467 < toDepth) {
			toDepth = 467;
		}
		
		_renderer.depth = toDepth;
	}
	
	#endregion
	
	#region IAnimationModuleListener implementation
	
	public void ReceiveAnimationEvent (CherryAnimationEvent evt, CherryAnimationData aniData) {
		switch (evt.eventType) {
		case CherryEventType.End:
			switch (_currentAni) {
			// Dying holds its final pose; every other clip goes back to standby when it ends.
			case AniType.aniDying:
				
				break;
			default :
				AnimateTo(AniType.aniStandby);
				
				break;
			}
			
			break;
			
		// Collision and Fire events go to the attack module together with the clip that raised
		// them.
		case CherryEventType.Collision:
		case CherryEventType.Fire:
			_attackModule.ReceiveAnimationEvent(evt, aniData);
			break;
		}
	}
	
	#endregion
}
