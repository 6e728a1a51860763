/*
 * Serializable ending record holding a storyteller type. ReleaseSelf has nothing to free.
 */
using System;

[Serializable]
public class DREndingData {
  public StoryTellerType _type;

  public DREndingData() {}

  public void ReleaseSelf() {}
}
