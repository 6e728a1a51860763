/*
 * Keeps one shared set of character definitions: fourteen entries grouped as mercenaries and
 * thirty-two as mobs, each a serialized field on a prefab. The first read of instance loads that
 * prefab from Resources and takes the pool from its CharacterDataCollection component. It then
 * destroys the spawned object and runs InitData, which initializes every entry and lists them for
 * lookup. Lookups scan that list by character type or mercenary id. ResetCharacterData
 * re-initializes only the mercenaries, and ReleaseSelf tears everything down so the next read of
 * instance loads the prefab again.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public sealed class CharacterDataPool {
	/// <summary>
	/// Static holder behind instance; it is null until the first read and again after ReleaseSelf.
	/// </summary>
	private static CharacterDataPool _instance;
	
	/// <summary>
	/// Private and not marked SerializeField, so Unity does not save it. Only AddList fills it, and
	/// lookups search it in that insertion order.
	/// </summary>
	private List<BaseCharacterData> _dataList = new List<BaseCharacterData>();

	//======================================================================================================
	//	<용병 캐릭터 구역>
	//======================================================================================================
	//	<Field>
	//	
	[SerializeField]
	private AaronData _aaron;
	[SerializeField]
	private HarryData _harry;
	[SerializeField]
	private AngelaData _angela;
	[SerializeField]
	private ArianaData _ariana;
	[SerializeField]
	private KonradData _konrad;
	[SerializeField]
	private WalterData _walter;
	[SerializeField]
	private OlgaData _olga;
	[SerializeField]
	private HildaData _hilda;
	[SerializeField]
	private LandoraData _landora;
	[SerializeField]
	private LisianthusData _lisianthus;
	[SerializeField]
	private AzraData _azra;
	[SerializeField]
	private KelvinData _kelvin;
	[SerializeField]
	private EmilyData _emily;
	[SerializeField]
	private AxmedData _axmed;

	//======================================================================================================
	//	<몹 캐릭터 구역>
	//======================================================================================================
	//	
	//	<Field>
	//	
	[SerializeField]
	private KnightNormalData _knightNormal;
	[SerializeField]
	private ArcherNormalData _archerNormal;
	[SerializeField]
	private MageNormalData _mageNormal;
	[SerializeField]
	private WizardNormalData _wizardNormal;
	[SerializeField]
	private BerserkNormalData _berserkNormal;
	[SerializeField]
	private AssassinNormalData _assassinNormal;
	[SerializeField]
	private OrcSwordmanData _orcSwordman;
	[SerializeField]
	private OrcAxeData _orcAxe;
	[SerializeField]
	private OrcArcherData _orcArcher;
	[SerializeField]
	private OrcMageData _orcMage;
	[SerializeField]
	private OrcWizardData _orcWizard;
	[SerializeField]
	private OrcWarriorData _orcWarrior;
	[SerializeField]
	private TrollArcherData _trollArcher;
	[SerializeField]
	private TrollSwordmanData _trollSwordman;
	[SerializeField]
	private TrollWarriorData _trollWarrior;
	[SerializeField]
	private SkeletonArcherData _skeletonArcher;
	[SerializeField]
	private SkeletonKnightData _skeletonKnight;
	[SerializeField]
	private SkeletonMageData _skeletonMage;
	[SerializeField]
	private SkeletonSwordmanData _skeletonSwordman;
	[SerializeField]
	private SkeletonWizardData _skeletonWizard;
	[SerializeField]
	private TreeGolemData _treeGolem;
	[SerializeField]
	private BoxGoblinData _boxGoblin;
	[SerializeField]
	private OrcHeroData _orcHero;
	[SerializeField]
	private BombGoblinData _bombGoblin;
	[SerializeField]
	private OrcHeroWizardData _orcHeroWizard;
	[SerializeField]
	private ArianaBossData _arianaBoss;
	[SerializeField]
	private TrollHeroData _trollHero;
	[SerializeField]
	private StoneGolemData _stoneGolem;
	[SerializeField]
	private AssassinBossData _assassinBoss;
	[SerializeField]
	private SkeletonHeroData _skeletonHero;
	[SerializeField]
	private OculusData _oculusData;
	[SerializeField]
	private InannaData _inanna;
	
	public static CharacterDataPool instance {
		get {
			// Builds the pool lazily on first access, so callers do not need to call
			// CreateSingleInstance themselves.
			if(_instance == null) {
				CreateSingleInstance();
			}
			return _instance;
		}
	}

	//
	//	<Constructor 메소드>
	//
	public CharacterDataPool () {
		
	}
	
	//
	//	<CreateSingleInstance 함수>
	//
	public static void CreateSingleInstance () {
		if(_instance == null) {
			string path = "GameData/Characters/CharacterData";
			// Resources.Load reads the prefab from a Resources folder, and the pool is taken from
			// the spawned copy's CharacterDataCollection component.
			GameObject obj = (GameObject)MonoBehaviour.Instantiate(Resources.Load(path), Vector3.zero, Quaternion.identity);
			_instance = obj.GetComponent<CharacterDataCollection>().characterData;
			// Destroying the spawned object keeps the pool, because it is a plain serializable
			// object still referenced by _instance, not a component.
			MonoBehaviour.Destroy(obj);
			// Must run before any lookup, because it both initializes each entry and fills
			// _dataList.
			_instance.InitData();
		}
	}


	//
	//	<ReleaseSelf 함수>
	//
	public void ReleaseSelf() {
		// Each listed entry releases its own data before the list is cleared and dropped; a second
		// call skips this block because the list is then null.
		if(_dataList != null) {
			foreach(BaseCharacterData element in _dataList) {
				element.ReleaseSelf();
			}
			
			_dataList.Clear();
			_dataList = null;
		}
		
		// Clearing the static reference makes the next read of instance load a fresh pool from the
		// prefab.
		_instance = null;
		
		// 용병 캐릭터
		_aaron = null;
		_harry = null;
		_angela = null;
		_ariana = null;
		_konrad = null;
		_walter = null;
		_olga = null;
		_hilda = null;
		_landora = null;
		_lisianthus = null;
		_azra = null;
		_kelvin = null;
		_emily = null;
		_axmed = null;

		// 몹 캐릭터
		_knightNormal = null;
		_archerNormal = null;
		_mageNormal = null;
		_wizardNormal = null;
		_berserkNormal = null;
		_assassinNormal = null;
		_orcSwordman = null;
		_orcAxe = null;
		_orcArcher = null;
		_orcMage = null;
		_orcWizard = null;
		_orcWarrior = null;
		_trollArcher = null;
		_trollSwordman = null;
		_trollWarrior = null;
		_skeletonArcher = null;
		_skeletonKnight = null;
		_skeletonMage = null;
		_skeletonSwordman = null;
		_skeletonWizard = null;
		_treeGolem = null;
		_boxGoblin = null;
		_orcHero = null;
		_bombGoblin = null;
		_orcHeroWizard = null;
		_arianaBoss = null;
		_trollHero = null;
		_stoneGolem = null;
		_assassinBoss = null;
		_skeletonHero = null;
		_oculusData = null;
		_inanna = null;
	}
	
	//
	//  <GetCharacterData 함수>
	//
	//  원본 데이터를 반환
	public BaseCharacterData GetCharacterData(CharacterType type) {
		// CharacterType.None returns null at once, without scanning the list.
		if(type == CharacterType.None) {
			return null;
		}

		// Stays null unless the scan finds an entry whose characterType matches, and the first
		// match ends the scan.
		BaseCharacterData result = null;
		foreach(BaseCharacterData data in _dataList) {
			if(type == data.characterType) {
				result = data;
				break;
			}
		}
		
		return result;
	}

	// 용병의 경우에 사용할 수 있는 함수
	public BaseCharacterData GetCharacterData(MercenaryId id) {
		// Starts as the _aaron entry, so a mercenary id that matches no entry returns _aaron
		// instead of null.
		BaseCharacterData result = _aaron;
		foreach(BaseCharacterData data in _dataList) {
			if(id == data.mercenaryId) {
				result = data;
				break;
			}
		}
		
		return result;
	}


	//
	//	<ResetCharacterData 함수>
	//
	public void ResetCharacterData() {
		// Clears the shared passive values and re-runs Init on the fourteen mercenary entries
		// only. The mob entries and _dataList are left as they are, so nothing is appended again.
		CommonPassiveValue.Clear();
		
		// 용병 캐릭터
		_aaron.Init();
		_harry.Init();
		_angela.Init();
		_ariana.Init();
		_konrad.Init();
		_walter.Init();
		_olga.Init();
		_hilda.Init();
		_landora.Init();
		_lisianthus.Init();
		_azra.Init();
		_kelvin.Init();
		_emily.Init();
		_axmed.Init();
	}
	
	//
	//	<InitData 함수>
	//
	// 초기화 메소드
	public void InitData() {
		// 용병 캐릭터
		_aaron.Init();
		_harry.Init();
		_angela.Init();
		_ariana.Init();
		_konrad.Init();
		_walter.Init();
		_olga.Init();
		_hilda.Init();
		_landora.Init();
		_lisianthus.Init();
		_azra.Init();
		_kelvin.Init();
		_emily.Init();
		_axmed.Init();
		
		// 몹 캐릭터
		_knightNormal.Init();
		_archerNormal.Init();
		_mageNormal.Init();
		_wizardNormal.Init();
		_berserkNormal.Init();
		_assassinNormal.Init();
		_orcSwordman.Init();
		_orcAxe.Init();
		_orcArcher.Init();
		_orcMage.Init();
		_orcWizard.Init();
		_orcWarrior.Init();
		_trollArcher.Init();
		_trollSwordman.Init();
		_trollWarrior.Init();
		_skeletonArcher.Init();
		_skeletonKnight.Init();
		_skeletonMage.Init();
		_skeletonSwordman.Init();
		_skeletonWizard.Init();
		_treeGolem.Init();
		_boxGoblin.Init();
		_orcHero.Init();
		_bombGoblin.Init();
		_orcHeroWizard.Init();
		_arianaBoss.Init();
		_trollHero.Init();
		_stoneGolem.Init();
		_assassinBoss.Init();
		_skeletonHero.Init();
		_oculusData.Init();
		_inanna.Init();
		// Runs after every Init. Calling InitData a second time would append every entry again,
		// though lookups still stop at the first match.
		AddList();
	}

	/// <summary>
	/// Appends all forty-six entries in field order, mercenaries first; both GetCharacterData
	/// overloads scan them in this order.
	/// </summary>
	private void AddList() {
		_dataList.Add(_aaron);
		_dataList.Add(_harry);
		_dataList.Add(_angela);
		_dataList.Add(_ariana);
		_dataList.Add(_konrad);
		_dataList.Add(_walter);
		_dataList.Add(_olga);
		_dataList.Add(_hilda);
		_dataList.Add(_landora);
		_dataList.Add(_lisianthus);
		_dataList.Add(_azra);
		_dataList.Add(_kelvin);
		_dataList.Add(_emily);
		_dataList.Add(_axmed);
		
		// 몹 캐릭터
		_dataList.Add(_knightNormal);
		_dataList.Add(_archerNormal);
		_dataList.Add(_mageNormal);
		_dataList.Add(_wizardNormal);
		_dataList.Add(_berserkNormal);
		_dataList.Add(_assassinNormal);
		_dataList.Add(_orcSwordman);
		_dataList.Add(_orcAxe);
		_dataList.Add(_orcArcher);
		_dataList.Add(_orcMage);
		_dataList.Add(_orcWizard);
		_dataList.Add(_orcWarrior);
		_dataList.Add(_trollArcher);
		_dataList.Add(_trollSwordman);
		_dataList.Add(_trollWarrior);
		_dataList.Add(_skeletonArcher);
		_dataList.Add(_skeletonKnight);
		_dataList.Add(_skeletonMage);
		_dataList.Add(_skeletonSwordman);
		_dataList.Add(_skeletonWizard);
		_dataList.Add(_treeGolem);
		_dataList.Add(_boxGoblin);
		_dataList.Add(_orcHero);
		_dataList.Add(_bombGoblin);
		_dataList.Add(_orcHeroWizard);
		_dataList.Add(_arianaBoss);
		_dataList.Add(_trollHero);
		_dataList.Add(_stoneGolem);
		_dataList.Add(_assassinBoss);
		_dataList.Add(_skeletonHero);
		_dataList.Add(_oculusData);
		_dataList.Add(_inanna);
	}
}
