using UnityEngine;

// 뼈 술사의 텔리포트 스킬.
public sealed class SkeletonWizardTeleportController : BaseTeleportController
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
        base.ReleaseSelf();
    }
}
