using UnityEngine;

[System.Serializable]
public class Wave
{
    public bool _isRandom;

    public bool m_isRandomBoss;  // 스무져 게임용 보스 조건을 검사하기위한 변수

    public float _waveDelay;


    public int m_OutMonsterNum;  // 스무져 게임용 한 웨이브에 출력하는 몬스터의 수를 기록 
    public Phase[] _phases;

    public void ReleaseSelf()
    {
        if (this._phases != null)
        {
            for (int i = this._phases.Length, j = 0; j < i; j++)
            {
                if (this._phases[j] != null)
                {
                    this._phases[j].ReleaseSelf();
                    this._phases[j] = null;
                }
            }

            this._phases = null;
        }
    }
}

[System.Serializable]
public class Phase
{
    public float _phaseDelay;

    public int m_MaximunNumber;  // 스무져 게임용 한 페이즈 당 몬스터 최대치 저장 변수

    public int m_Level;


	// 스테이지 4 에서 배치 규칙을 바꾸는 바람에(병사를 정해진 위치에 무조건 배치하도록 요구..)구조가 바뀜
    public DRBelongForceType _forceType;
    public CharacterType _characterType;
    public TopMiddleBottom _position;
    public Vector3 _positionValue;
    public bool _fixedPosition;

    public void ReleaseSelf()
    {
    }
}
