/*
 * MonoBehaviour on the character data prefab that exposes its serialized pool.
 */
using UnityEngine;

public sealed class CharacterDataCollection : MonoBehaviour {

	[SerializeField]
	private CharacterDataPool _characterData;

	public CharacterDataPool characterData {
		get {return _characterData;}
	}

	private void Awake() {

	}
}
