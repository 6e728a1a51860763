/*
 * Records an enemy waiting to be spawned again: its type, force, birth position, and flags for
 * random appearance and spawning.
 */
using UnityEngine;

public class EnemyRecycleWaitingData
{
    public EnemyType _enemyType;

    public DRBelongForceType _forceType;
    public Vector3 _bornPosition;

    public int _tryCount;

    public bool _randomAppear;
    public bool _isSpawn;

    public EnemyRecycleWaitingData(EnemyType enemyType, DRBelongForceType forceType, Vector3 bornPosition, bool randomAppear, bool isSpawn)
    {
        this._enemyType = enemyType;
        this._forceType = forceType;
        this._bornPosition = bornPosition;
        // The try count always starts at zero; nothing here increments it.
        this._tryCount = 0;
        this._randomAppear = randomAppear;
        this._isSpawn = isSpawn;
    }

    public void ReleaseSelf()
    {
    }
}
