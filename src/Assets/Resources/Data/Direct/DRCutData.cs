/*
 * Serializable cut: a named, delayed list of shots with a flow type. ReleaseSelf clears the name
 * and releases each shot in turn, and every entry must be non-null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DRCut {
  public string _cutName;

  public float _delay;

  public DRFlowType _flowType;

  public List<DRShot> _shots;

  public DRCut() {}

  public void ReleaseSelf() {
    _cutName = null;
    if (_shots != null) {
      for (int i = _shots.Count, loop = 0; loop < i; loop++) {
        _shots[loop].ReleaseSelf();
        _shots[loop] = null;
      }
      _shots = null;
    }
  }
}
