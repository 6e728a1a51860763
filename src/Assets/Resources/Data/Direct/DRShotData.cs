/*
 * Per-shot data for a direction sequence. A DRShot has a name, delay and control type, and may
 * carry camera, speech, character, effect and title-bar blocks. The character block nests a
 * CharacterActSetting, which holds one data object for each act kind. Every class exposes
 * ReleaseSelf, even when it is empty, so each parent can release its children the same way: call
 * the child's ReleaseSelf, then null its own reference.
 */
using UnityEngine;

[System.Serializable]
public class DRShot {
  public string _shotName;

  public float _delay;

  public DRShortControlType _controlType;

  public DRCameraControlData _cameraControlData;

  public SpeechData[] _speechControlData;

  public DRCharacterControlData _characterControlData;

  public DREffectControlData _effectControlData;

  public DRTitleBarData _titleBarData;

  public DRShot() {}

  /// <summary>
  /// Each block is checked for null before release, so a shot that sets only some blocks, for
  /// example only a title bar, is released without a null dereference.
  /// </summary>
  public void ReleaseSelf() {
    _shotName = null;

    if (_cameraControlData != null) {
      _cameraControlData.ReleaseSelf();
      _cameraControlData = null;
    }

    // Speech entries are released one at a time, null slots are skipped, and each slot is nulled
    // before the array itself is dropped.
    if (_speechControlData != null) {
      for (int i = _speechControlData.Length, loop = 0; loop < i; loop++) {
        if (_speechControlData[loop] != null) {
          _speechControlData[loop].ReleaseSelf();
          _speechControlData[loop] = null;
        }
      }
      _speechControlData = null;
    }

    if (_characterControlData != null) {
      _characterControlData.ReleaseSelf();
      _characterControlData = null;
    }

    if (_effectControlData != null) {
      _effectControlData.ReleaseSelf();
      _effectControlData = null;
    }

    if (_titleBarData != null) {
      _titleBarData.ReleaseSelf();
      _titleBarData = null;
    }
  }
}

[System.Serializable]
public class DRCameraControlData {
  public float _position;

  public ScrollingType _scrollingType;

  public float _scrollingSpeed;

  public DRCameraControlData() {}

  /// <summary>
  /// This is empty, but it lets DRShot.ReleaseSelf call it the same way as the other blocks.
  /// </summary>
  public void ReleaseSelf() {}

}

[System.Serializable]
public class DRCharacterControlData {
  public bool _additionCharacter;

  public int _characterIndex;

  public CharacterActSetting _actSettings;

  public DRCharacterControlData() {}

  /// <summary>
  /// Releases the nested act setting, which in turn releases whichever per-act data objects it
  /// holds.
  /// </summary>
  public void ReleaseSelf() {
    if (_actSettings != null) {
      _actSettings.ReleaseSelf();
      _actSettings = null;
    }
  }
}

[System.Serializable]
public class DREffectControlData {
  public DREffectType _type;

  public float _duration;

  public float _destValue;

  public DREffectControlData() {}

  public void ReleaseSelf() {}
}

[System.Serializable]
public class DRTitleBarData {
  public DRTitleBarType _type;

  public string _mainString;

  public string _subString;

  public float _duration;

  public bool _containBG;

  public DRTitleBarData() {}

  /// <summary>
  /// Only the two strings are cleared; the type, duration and background flag are left as they are.
  /// </summary>
  public void ReleaseSelf() {
    _mainString = null;
    _subString = null;
  }
}

[System.Serializable]
public class CharacterActSetting {
  public DRCharacterActType _type;

  public DRCharacterActMoveData _moveData;

  public DRCharacterActRunData _runData;

  public DRCharacterActTeleportData _teleportData;

  public DRCharacterActAttackData _attackData;

  public DRCharacterActStateChangeData _stateChangeData;

  public int _healthPoint;

  public DRCharacterActSkillData _skillData;

  public DRFaceDirection _faceDirection;

  public Emoticon _emoticon;

  public CharacterActSetting() {}

  /// <summary>
  /// Releases the act data objects that are set, in declaration order, and nulls each one.
  /// _healthPoint, _faceDirection and _emoticon are not touched.
  /// </summary>
  public void ReleaseSelf() {
    if (_moveData != null) {
      _moveData.ReleaseSelf();
      _moveData = null;
    }

    if (_runData != null) {
      _runData.ReleaseSelf();
      _runData = null;
    }

    if (_teleportData != null) {
      _teleportData.ReleaseSelf();
      _teleportData = null;
    }

    if (_attackData != null) {
      _attackData.ReleaseSelf();
      _attackData = null;
    }

    if (_stateChangeData != null) {
      _stateChangeData.ReleaseSelf();
      _stateChangeData = null;
    }

    if (_skillData != null) {
      _skillData.ReleaseSelf();
      _skillData = null;
    }
  }
}

[System.Serializable]
public class DRCharacterActMoveData {
  public Vector2 _position;

  public DRCharacterActMoveData() {}

  public void ReleaseSelf() {}
}

[System.Serializable]
public class DRCharacterActSkillData {
  public ActiveSkillId _activeSkillId;

  public bool _additionCharacter;

  public int _target;

  public DRCharacterActSkillData() {}

  public void ReleaseSelf() {}
}

[System.Serializable]
public class DRCharacterActRunData {
  public Vector2 _position;

  public DRCharacterActRunData() {}

  public void ReleaseSelf() {}
}

[System.Serializable]
public class DRCharacterActTeleportData {
  public Vector2 _position;

  public DRCharacterActTeleportData() {}

  public void ReleaseSelf() {}
}

[System.Serializable]
public class DRCharacterActAttackData {
  public bool _additionCharacter;

  public int _target;

  public DRCharacterActAttackData() {}

  public void ReleaseSelf() {}
}

/// <summary>
/// DRCharcterData._state also uses this type, so its ReleaseSelf is called both for a character
/// placement and for an act setting.
/// </summary>
[System.Serializable]
public class DRCharacterActStateChangeData {
  public DRStateChangeType _state;

  public DRCharacterActStateChangeData() {}

  public void ReleaseSelf() {}
}
