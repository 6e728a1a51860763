/*
 * Serializable scene: a name and an ordered list of cuts. ReleaseSelf clears the name and releases
 * every cut, and no entry may be null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class DRScene {
  public string _sceneName;

  public List<DRCut> _cuts;

  public DRScene() {}

  public void ReleaseSelf() {
    _sceneName = null;
    if (_cuts != null) {
      for (int i = _cuts.Count, loop = 0; loop < i; loop++) {
        _cuts[loop].ReleaseSelf();
        _cuts[loop] = null;
      }
      _cuts = null;
    }
  }
}
