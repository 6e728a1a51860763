/*
 * Scene states from Idle (0) through start/end pairs to Complete (11) and Busy (12).
 */
using UnityEngine;


public enum GameSceneStateType
{
	Idle = 0,
	Something_0,
	Something_1,
	Something_2,
	Something_3,

	Ribbon_Start,
	Ribbon_End,

	Result_Start,
	Result_End


	,Report_Start
	,Report_End

	,Complete
	,Busy
}
