/*
 * Drives one character by keyboard to try out its animations, remembering the SpriteAnimationState
 * of the clip it started and comparing it with the state looked up by each clip's name. Start
 * reads the field bounds, registers every clip and plays standby; Update routes keys to the
 * attack, test or move handlers, and otherwise calls UpdateAnimation. Attack clips, indexes 2–3,
 * and the clips at indexes 4–7 run until the SpriteAnimation stops playing, while any other clip
 * besides standby is replaced by standby on the next UpdateAnimation call. New clips start only
 * from walk or standby. Moving clamps to the field and recomputes scale and depth from the height.
 */
using UnityEngine;
using EasyMotion2D;

public class AniTestOld : MonoBehaviour, IAnimationModuleListener {
	[SerializeField] CherryAnimationData[] _aniDataArray;

	/// <summary>
	/// Values index _aniDataArray, except aniAttackWhole and aniTestWhole, which IsRunning expands
	/// to the index groups 2–3 and 4–7.
	/// </summary>
	enum AniType {
		aniStandby,
		aniWalk,
		aniAttackA,
		aniAttackB,
		aniDamageA,
		aniDamageB,
		aniKnockback,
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
	
	
	public float speed;
	public bool userControl = false;
	
	int fieldWidth, fieldHeightMin, fieldHeightMax;
	int fieldHeightRange;
	int depthRange;

	SpriteAnimation spriteAnimation;
	/// <summary>
	/// State of the last clip started here; IsRunning compares it with == against
	/// spriteAnimation[clipName] to tell which clip is current.
	/// </summary>
	SpriteAnimationState state;
	
	Transform enemy;
	AttackModule attackModule;
	AnimationModule animationModule;
	
	// Use this for initialization
	void Start () {
		GameObject mapGo = GameObject.Find("MapData");
		
		fieldWidth = mapGo.GetComponent<StageData>()._fieldWidth;
		fieldHeightMin = mapGo.GetComponent<StageData>()._fieldHeightMin;
		fieldHeightMax = mapGo.GetComponent<StageData>()._fieldHeightMax;
		fieldHeightRange = fieldHeightMax - fieldHeightMin + 1;
		
		depthRange = 201;

		enemy = transform.parent.Find("Orc_Warrior").transform;
		animationModule = transform.GetComponent<AnimationModule>();
		attackModule = transform.GetComponentInChildren<AttackModule>();
		attackModule.Invoke(enemy, null);
		attackModule.Pause();

		spriteAnimation = GetComponent<SpriteAnimation>();

		foreach (CherryAnimationData data in _aniDataArray) {
			// init animation data.
			data.Init();
			animationModule.AddClip( data );
		}
		
		AnimateTo((int)AniType.aniStandby);

		UpdateDepth();
	}
	
	// Update is called once per frame
	void Update () {
		if (userControl) {
			// Releasing B or N switches to standby at once, without waiting for the clip to end.
			if (Input.GetKeyUp(KeyCode.B) || Input.GetKeyUp(KeyCode.N)) {
				AnimateTo((int)AniType.aniStandby);
			}
			
			// Resets the current clip to normal playback speed on every frame.
			if (state != null) {
				state.speed = 1f;
			}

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
			else {
				UpdateAnimation();
			}

		}
		else {
			UpdateAnimation();
		}
	}
	
	#region Animation
	
	void TreatAttack () {
		if (Input.GetKey(KeyCode.Z)) {
			if (IsRunning((int)AniType.aniWalk) || IsRunning((int)AniType.aniStandby)) {
				// Attack A does not go through AnimateTo: it is played with this object as
				// listener and without StopAll, and state is set by hand, while attack B goes
				// through AnimateTo, which passes no listener.
				transform.GetComponent<AnimationModule>().Play(_aniDataArray[2], this);
				state = spriteAnimation[_aniDataArray[2].animationClip.name];
			}
			else {
				UpdateAnimation();
			}
			
		}
		else if (Input.GetKey(KeyCode.X)) {
			if (IsRunning((int)AniType.aniWalk) || IsRunning((int)AniType.aniStandby)) {
				AnimateTo((int)AniType.aniAttackB);
			}
			else {
				UpdateAnimation();
			}
		}
	}
	
	void TreatMoving () {
		// Outside walk or standby, UpdateAnimation first gets the chance to switch back to
		// standby.
		if (!IsRunning((int)AniType.aniWalk) && !IsRunning((int)AniType.aniStandby)) {
			UpdateAnimation();
		}
		
		int x = 0;
		int y = 0;
		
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
		
		if (x != 0) {
			// No movement while an attack clip or a clip at indexes 4–7 runs; walk is started only
			// if it is not already the current clip.
			if (!IsRunning((int)AniType.aniAttackWhole) && !IsRunning((int)AniType.aniTestWhole)) {
				if (!IsRunning((int)AniType.aniWalk)) {
					AnimateTo((int)AniType.aniWalk);
				}
				
				UpdatePositionX(x > 0 ? true : false);
			}
		}
		else if (y != 0) {
			if (!IsRunning((int)AniType.aniAttackWhole) && !IsRunning((int)AniType.aniTestWhole)) {
				if (!IsRunning((int)AniType.aniWalk)) {
					AnimateTo((int)AniType.aniWalk);
				}
				
				UpdatePositionY(y > 0 ? true : false);
			}
		}
	}
	
	private void TreatTestAnimation () {
		// Test clips start only from walk or standby.
		if (IsRunning((int)AniType.aniWalk) || IsRunning((int)AniType.aniStandby)) {
			int ani = 0;
			
			// Cherry animation test set.
			if (Input.GetKey(KeyCode.C)) {
				ani = (int)AniType.aniDamageA;
			}
			
			else if (Input.GetKey(KeyCode.V)) {
				ani = (int)AniType.aniDamageB;
			}
			
			else if (Input.GetKey(KeyCode.B)) {
				ani = (int)AniType.aniKnockback;
			}
			
			else if (Input.GetKey(KeyCode.N)) {
				ani = (int)AniType.aniDying;
			}
			
			else if (Input.GetKey(KeyCode.A)) {
				ani = (int)AniType.aniSkillAtk0;
			}
			
			else if (Input.GetKey(KeyCode.S)) {
				ani = (int)AniType.aniSkillAtk1;
			}
			
			else if (Input.GetKey(KeyCode.D)) {
				ani = (int)AniType.aniSkillAtk2;
			}
			
			else if (Input.GetKey(KeyCode.F)) {
				ani = (int)AniType.aniSkillAtk3;
			}
			
			else if (Input.GetKey(KeyCode.G)) {
				ani = (int)AniType.aniSkillAtk4;
			}
			
			else if (Input.GetKey(KeyCode.H)) {
				ani = (int)AniType.aniSkillAtk5;
			}
			
			else if (Input.GetKey(KeyCode.J)) {
				ani = (int)AniType.aniSkillAtk6;
			}
			
			else if (Input.GetKey(KeyCode.K)) {
				ani = (int)AniType.aniSkillAtk7;
			}
			
			if (ani > 0) {
				AnimateTo(ani);
			}
		}
	}
	
	/// <summary>
	/// The two group markers check membership of clip groups; any other value is used directly as
	/// an array index, so it must be below _aniDataArray.Length.
	/// </summary>
	bool IsRunning (int type) {
		if (type == (int)AniType.aniAttackWhole) {
			return (state == spriteAnimation[_aniDataArray[2].animationClip.name] 
			        || state == spriteAnimation[_aniDataArray[3].animationClip.name]);
		}
		else if (type == (int)AniType.aniTestWhole) {
			return (state == spriteAnimation[_aniDataArray[4].animationClip.name] 
			        || state == spriteAnimation[_aniDataArray[5].animationClip.name]
			        || state == spriteAnimation[_aniDataArray[6].animationClip.name]
			        || state == spriteAnimation[_aniDataArray[7].animationClip.name]);
		}
		
		return (state == spriteAnimation[_aniDataArray[type].animationClip.name]);
	}
	
	private void AnimateTo (int type) {
		// Indexes past the end are ignored, leaving the current clip and state unchanged.
		if (_aniDataArray.Length <= type) {
			return;
		}

		// Every sprite clip is stopped first, then the new clip is played with no listener and
		// state is taken from its clip name.
		spriteAnimation.StopAll();
		animationModule.Play(_aniDataArray[type], null);
		
		state = spriteAnimation[_aniDataArray[type].animationClip.name];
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
			xPos += speed * Time.deltaTime;
		}
		else {
			xPos -= speed * Time.deltaTime;
		}
		
		// The battlefield offset is looked up again on every X step.
		GameObject battleFieldGo = GameObject.Find("1_BattleField");
		float fieldOffset = battleFieldGo.transform.position.x;
		
		// Clamps x to fieldOffset..fieldOffset + fieldWidth; e.g. offset 50 and width 1000 keep x
		// within 50..1050.
		if (xPos > fieldWidth + fieldOffset) {
			xPos = fieldWidth + fieldOffset;
		}
		else if (xPos < fieldOffset) {
			xPos = fieldOffset;
		}
		
		Vector2 pos = new Vector2(xPos, transform.position.y);
		transform.position = pos;
		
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
			yPos += speed * Time.deltaTime;
		}
		else {
			yPos -= speed * Time.deltaTime;
		}
		
		// Depth is refreshed only when the step needed no clamping.
		if (yPos > fieldHeightMax) {
			yPos = fieldHeightMax;
		}
		else if (yPos < fieldHeightMin) {
			yPos = fieldHeightMin;
		}
		else {
			UpdateDepth();
		}
		
		Vector2 pos = new Vector2(transform.position.x, yPos);
		transform.position = pos;
		
		UpdateScale();
	}
	
	private void UpdateScale () {
		float fieldZ = transform.position.y - fieldHeightMin;
		
		// 0.9 at fieldHeightMin, shrinking by 0.00057142857 per unit of height; e.g. 350 units up
		// gives 0.7.
		float toScale = 0.9f - fieldZ * 0.00057142857f;
		
		float toScaleX = toScale;
		if (transform.localScale.x < 0) {
			toScaleX *= -1;
		}
		
		transform.localScale = new Vector3(toScaleX, toScale, toScale);
	}
	
	private void UpdateDepth () {
		float fieldZ = transform.position.y - fieldHeightMin;
		// Maps height onto 267..467; e.g. min 100, range 351, y 275: 175 * 201 / 351 = 100.2,
		// truncated to 100, so depth 367.
		int toDepth = (int)((fieldZ * depthRange) / fieldHeightRange) + 267;
		
		if (267 > toDepth) {
			toDepth = 267;
		}
		if (467 < toDepth) {
			toDepth = 467;
		}
		
		spriteAnimation.GetComponent<EasyMotion2D.SpriteRenderer>().depth = toDepth;
	}

	private void UpdateAnimation () {
		// Attack and 4–7 clips return to standby only once SpriteAnimation.isPlaying turns false;
		// any other clip besides standby, such as walk or a skill, returns at once.
		if (IsRunning((int)AniType.aniAttackWhole)) {
			if (!spriteAnimation.isPlaying) {
				AnimateTo((int)AniType.aniStandby);
			}
		}
		
		else if (IsRunning((int)AniType.aniTestWhole)) {
			if (!spriteAnimation.isPlaying) {
				AnimateTo((int)AniType.aniStandby);
			}
		}
		
		else if (!IsRunning((int)AniType.aniStandby)) {
			AnimateTo((int)AniType.aniStandby);
		}
	}
	
	#endregion
	
	#region IAnimationModuleListener implementation
	
	public void ReceiveAnimationEvent (CherryAnimationEvent evt, CherryAnimationData aniData) {
		switch (evt.eventType) {
		case CherryEventType.Cancel:
		case CherryEventType.End:
			// stop current animation to return standby.
			animationModule.Stop();
			break;
			
		// Collision and Fire events go to the attack module together with the clip that raised
		// them.
		case CherryEventType.Collision:
		case CherryEventType.Fire:
			attackModule.ReceiveAnimationEvent(evt, aniData);
			break;
		}
	}
	
	#endregion
}
