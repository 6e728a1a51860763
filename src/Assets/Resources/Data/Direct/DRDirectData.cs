/*
 * Serializable top of a direction sequence, holding sound data in _bgm, a character array and a
 * scene list. ReleaseSelf frees them in that order: the sound data, then each non-null character,
 * then each non-null scene. Each scene releases its cuts, and each cut releases its shots.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DRDirectData {
  public bool _direction;

  public bool _remainScreenBlack;

  public SoundData _bgm;

  public DRCharcterData[] _characters;

  public List<DRScene> _scenes;

  public DRDirectData() {}

  public void ReleaseSelf() {
    if (_bgm != null) {
      _bgm.ReleaseSelf();
      _bgm = null;
    }

    if (_characters != null) {
      for (int i = _characters.Length, loop = 0; loop < i; loop++) {
        if (_characters[loop] != null) {
          _characters[loop].ReleaseSelf();
          _characters[loop] = null;
        }
      }
      _characters = null;
    }

    if (_scenes != null) {
      for (int i = _scenes.Count, loop = 0; loop < i; loop++) {
        if (_scenes[loop] != null) {
          _scenes[loop].ReleaseSelf();
          _scenes[loop] = null;
        }
      }
      _scenes = null;
    }
  }
}
