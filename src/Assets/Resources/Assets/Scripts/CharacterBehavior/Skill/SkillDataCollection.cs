/*
 * Component that holds an inspector-assigned SkillDataPool reference and drops it when destroyed.
 */
using UnityEngine;

public sealed class SkillDataCollection : MonoBehaviour
{
    [SerializeField]
    private SkillDataPool _skillData;

    public SkillDataPool skillDataPool
    {
        get { return _skillData; }
    }

    #region MonoBehaviour Function

    void Awake()
    {
    }

    private void OnDestroy()
    {
        _skillData = null;
    }

    #endregion
}
