/*
 * Summons the skill's monster phases around the caster, while ShowStartEffect plays the run effect
 * at the caster. CallMonsters writes a fixed spot into each phase in place, kept inside the camera
 * view and field height by CorrectPosition. It then hands the whole list to the stage manager's
 * SpawnEnemy.
 */
using UnityEngine;


public sealed class SkeletonWizardSummonController : BaseSummonController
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

    // 이펙트 초기화됨.
    protected override void InitEffect()
    {
        // 이펙트 갯수.
        _effects = new EffectExecuter[1];
        // 설정된 이펙트.
        _effects[0] = new EffectExecuter(EffectId.SkeletonWizardSummonRunEffect, 0f, 0f);
    }

    protected override void CallMonsters()
    {
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        Vector3 effectPosition = _invokerTransform.position;
        int positionIndex = 0;
        foreach (Phase phase in _monsterCallData)
        {
            Vector3 tilePosition = effectPosition;
            // Phases go in pairs, each pair 100 units further ahead, with even indexes 30 up and
            // odd ones 30 down. With the caster at x 500 facing left, indexes 0 and 1 land at x
            // 400 and index 2 at x 300.
            tilePosition.x += direction * (100 * (positionIndex / 2 + 1));
            if (positionIndex % 2 == 0)
            {
                tilePosition.y += 30f;
            }
            else
            {
                tilePosition.y -= 30f;
            }
            phase._position = TopMiddleBottom.RandomAppear;
            phase._positionValue = CorrectPosition(tilePosition);

            phase._fixedPosition = true;

            positionIndex++;
        }

        _invokerController.stageManager.SpawnEnemy(_monsterCallData);
    }

    // 시전 이펙트 보여주기.
    protected override void ShowStartEffect()
    {
        int direction = CommonMethod.CheckDirection(_invokerTransform.localScale.x);
        Vector3 runPosition = _invokerTransform.position;
        _effects[0].Show(runPosition, direction, _invokerRenderer.depth - 1);
    }

    // 적 소환 위치 보정.
    public Vector3 CorrectPosition(Vector3 positionValue)
    {
        Vector3 position = positionValue;

        // X좌표 보정.
        float leftPositionMin = -80f;
        // With leftPositionMin at -80, x is limited to camera x plus 80 up to camera x plus screen
        // width minus 80, and y is clamped to the field's height limits.
        float leftPositionMax = CameraUtil.instance.CurrentPositionX() - leftPositionMin;
        float rightPositionMax = CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth + leftPositionMin;

        if (position.x < leftPositionMax)
        {
            position.x = leftPositionMax;
        }
        else if (position.x > rightPositionMax)
        {
            position.x = rightPositionMax;
        }
        // Y좌표 보정.
        if (position.y > Values.FIELD_HEIGHT_MAX)
        {
            position.y = Values.FIELD_HEIGHT_MAX;
        }
        else if (position.y < Values.FIELD_HEIGHT_MIN)
        {
            position.y = Values.FIELD_HEIGHT_MIN;
        }
        return position;
    }
}
