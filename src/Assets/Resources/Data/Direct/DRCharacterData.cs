/*
 * Serializable record of a character's force, type, level, position, facing, state and segment
 * link. ReleaseSelf releases and clears only the state object.
 */
using UnityEngine;

[System.Serializable]
public class DRCharcterData {
  public DRBelongForceType _force;

  public CharacterType _type;

  public int _level;

  public Vector2 _position;

  public DRFaceDirection _faceDirection;

  public DRCharacterActStateChangeData _state;

  public DRCharacterPostBehaviorType _linkToSegment;

  public DRCharcterData() {}

  public void ReleaseSelf() {
    if (_state != null) {
      _state.ReleaseSelf();
      _state = null;
    }
  }
}
