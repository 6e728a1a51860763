/*
 * Builds a random run of m_RndMax phases, each drawn with replacement from the given pool.
 * OneMonsterSet then hands them out one per call, moving to the next phase once the current one
 * has been returned m_MaximunNumber times.
 */
using UnityEngine;

public class RandomDungeon {

	Phase[] m_RndPhases;
	Phase[] m_SetPhases ;
	int[] m_MosterNumber;
	int m_RndMax = 0;
	int m_OutputMonsterList = 0;

	public int  Length
	{
		get {return m_SetPhases.Length;}
	}

	public RandomDungeon(Phase[] Phases,int RndMax)
	{
		m_RndPhases = Phases;
		m_RndMax = RndMax;
		Init();
	}

	public void Init()
	{
		m_OutputMonsterList = 0;
		if (m_RndMax != 0)
		{
			m_SetPhases = new Phase[m_RndMax];
			m_MosterNumber = new int[m_RndMax];
			for(int i=0 ; i<m_RndMax ;i++)
			{
				m_SetPhases[i] = m_RndPhases[Random.Range(0,m_RndPhases.Length)];
				m_MosterNumber[i] = 0 ;
			}
		}
		else
		{
			m_SetPhases = new Phase[0];
			m_MosterNumber = new int[0];
		}
	}

	/// <summary>
	/// Example with phase maxima 2 and 1: calls return the first phase twice, then the second once,
	/// then null. A current phase with maximum 0 returns null at once.
	/// </summary>
	public Phase OneMonsterSet()
	{
		if(this.m_SetPhases.Length <= m_OutputMonsterList)
		{
			return null;
		}
		if (this.m_SetPhases[m_OutputMonsterList].m_MaximunNumber == 0)
		{
			return null;
		}
		Phase returnPhase = null;

		

		if (this.m_SetPhases[m_OutputMonsterList].m_MaximunNumber <= m_MosterNumber[m_OutputMonsterList])//한도가초과하면 다음 몬스터 리스트를 가르킨다
		{
			m_OutputMonsterList++;
		}
		if (m_RndMax > m_OutputMonsterList)// 계산된 몬스터의 리스트가  최대치보다 작으면 현제 몬스터 리스트에 있는  몬스터로 출력한다
		{
			m_MosterNumber[m_OutputMonsterList]++;
			returnPhase = this.m_SetPhases[m_OutputMonsterList];
		}
		else//몬스터가 더이상없을시 null 출력
		{
			returnPhase = null;
		}

		return returnPhase;
	}
}
