/*
 * Stores ending speech entries on a Unity component. When the component is destroyed, it releases
 * each non-null entry and then drops the array.
 */
using UnityEngine;

public class EndingSpeechData : MonoBehaviour
{
  public SpeechData[] _speechData;

	private void OnDestroy() { ReleaseSelf(); }

  public void ReleaseSelf() {
    if (_speechData != null) {
      for (int i = _speechData.Length, loop = 0; loop < i; loop++) {
        if (_speechData[loop] != null) {
          _speechData[loop].ReleaseSelf();
          _speechData[loop] = null;
        }
      }
      _speechData = null;
    }
  }
}
