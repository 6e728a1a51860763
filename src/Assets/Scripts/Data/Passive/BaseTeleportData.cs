/*
 * Abstract serializable data type for teleport skills, adding no fields.
 */
using UnityEngine;

[System.Serializable]
public abstract class BaseTeleportData : BaseActiveSkillData
{
	
}
