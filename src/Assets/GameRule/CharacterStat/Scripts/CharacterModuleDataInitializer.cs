/*
 * MonoBehaviour holding inspector-set module data; Awake runs its Init, and OnDestroy drops the
 * reference.
 */
using UnityEngine;

public class CharacterModuleDataInitializer : MonoBehaviour
{
	[SerializeField]
	private CharacterModuleData				_moduleData;

	public CharacterModuleData moduleData			{ get{ return _moduleData; } }

	void Awake()
	{
		_moduleData.Init();
	}

	void		OnDestroy()
	{
		_moduleData = null;
	}
}
