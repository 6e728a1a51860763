/*
 * Builds a one-on-one test scene at start: each inspector-chosen character type is turned into a
 * Resources path, that prefab is loaded and instantiated, and its CharacterBehaviorController is
 * positioned, given a type, level and tag, and then initialised. The player stands at x 200 and
 * the enemy at x 800, both at y 300.
 */
using UnityEngine;

public class CharacterTest : MonoBehaviour {
	[SerializeField] CharacterType _playerType;
	[SerializeField] CharacterType _enemyType;
	
	// Use this for initialization
	void Start () {
		string playerPath;
		
		int typeSum = (int)_playerType;
		
		// Values below 200 are cast to MercenaryType and the rest to EnemyType, and the string
		// EnumUtil.GetStringValue returns for that member is used as the load path.
		if (typeSum < 200) {
			playerPath = EnumUtil.GetStringValue((MercenaryType)typeSum);
		}
		else {
			playerPath = EnumUtil.GetStringValue((EnemyType)typeSum);
		}
		
		string enemyPath;
		typeSum = (int)_enemyType;
		
		if (typeSum < 200) {
			enemyPath = EnumUtil.GetStringValue((MercenaryType)typeSum);
		}
		else {
			enemyPath = EnumUtil.GetStringValue((EnemyType)typeSum);
		}
		
		// 1 - instantiate sample character.
		Transform instance = ((GameObject)Instantiate(Resources.Load(playerPath, typeof(GameObject)))).transform;
		CharacterBehaviorController controller = instance.GetComponent<CharacterBehaviorController>();
		controller.selfTransform.position = new Vector3(200, 300, 0);
		controller.characterType = _playerType;
		controller.statusData.level = 40;
		controller.tag = "Mercenary";
		controller.Init();
		
		Transform instance2 = ((GameObject)Instantiate(Resources.Load(enemyPath, typeof(GameObject)))).transform;
		CharacterBehaviorController enemyController = instance2.GetComponent<CharacterBehaviorController>();
		enemyController.selfTransform.position = new Vector3(800, 300, 0);
		// The enemy takes the player's scale with x negated, mirroring it horizontally; e.g. a
		// player scale of (1, 1, 1) gives the enemy (-1, 1, 1).
		Vector3 scale = controller.selfTransform.localScale;
		scale.x *= -1;
		enemyController.selfTransform.localScale = scale;
		enemyController.characterType = _enemyType;
		enemyController.statusData.level = 100;
		enemyController.tag = "Enemy";
		enemyController.Init();
	}
	
	// Update is called once per frame
	void Update () {
	}

}
