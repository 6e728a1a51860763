using UnityEngine;

// [ 뼈 마법사 ] 의 힐 스킬.
public sealed class SkeletonMageHealingController : DefaultHealingController
{
    // #. 함수.
    // 소멸시
    private void OnDestroy()
    {
        ReleaseSelf();
    }

    // 스킬의 소멸.
    public override void ReleaseSelf()
    {
        // 부모 함수 호출.
        base.ReleaseSelf();
    }

    // 스킬연출 데이터 초기화.
    protected override void InitSkillData()
    {
        base.InitSkillData();
        _isUnbeatable = false;
    }
}
