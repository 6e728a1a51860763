/*
 * Static helpers for a 2D field whose walkable band runs from Values.FIELD_HEIGHT_MIN to
 * FIELD_HEIGHT_MAX. They cover facing through the sign of localScale.x, draw depth and scale
 * derived from y, time text, and view tests and random positions measured against
 * CameraUtil.instance. They also give the experience required per level and pick a random
 * opponent. The view helpers take the left edge from CurrentPositionX and the right edge as that
 * plus screenWidth, so the camera cache must be filled before they run.
 */
using UnityEngine;
using System;

public sealed class CommonMethod
{
	/// <summary>
	/// Required experience for levels 1 to 5, indexed by level minus one.
	/// </summary>
	private readonly static int[] DEFAULT_EXP_TABLE = new int[]{15, 40, 90, 160, 250} ;
	
	public static void SetDirection(Transform obj, int direction)
	{
		// Zero leaves the scale untouched; only the sign of direction matters, so 5 and 1 both
		// face +x.
		if (direction == 0) return;
		int directionValue = 0;
		if (0 < direction)
		{
			directionValue = 1;
		}
		else if (0 > direction)
		{
			directionValue = -1;
		}
		
		Vector3 objScale = obj.localScale;
		// Abs keeps the sprite's size and the sign alone sets which way it faces.
		objScale.x = Mathf.Abs (objScale.x) * directionValue;
		obj.localScale = objScale;
	}

	public static int CheckDirection(float srcScaleX)
	{
		// A zero scale counts as facing +x.
		if (srcScaleX >= 0.0f) {
			return 1;
		}
		
		return -1;
	}
	
	public static int CheckDepth(float positionY)
	{
		float position = positionY - Values.FIELD_HEIGHT_MIN;
		int maxManagedDepth = 201; // 467 - 267 + 1
		int allocatedDepth = Values.FIELD_HEIGHT_MAX - Values.FIELD_HEIGHT_MIN + 1;
		// Maps y linearly onto depths 267 to 467: y at FIELD_HEIGHT_MIN gives 267, and y at
		// FIELD_HEIGHT_MAX gives just under 468, which truncates to 467. Values outside the band
		// are clamped.
		int returnDepth = (int)(position * maxManagedDepth / allocatedDepth) + 267;
		if(267 > returnDepth)
		{
			returnDepth = 267;
		}
		if(467 < returnDepth)
		{
			returnDepth = 467;
		}
		//
		return returnDepth;
	}

	public static Vector3 CheckScale(float positionY)
	{
		// EPSILON Value
		float position = positionY - Values.FIELD_HEIGHT_MIN;
		// Scale falls linearly as y rises: 0.9 at the bottom of the band, and 350 units higher 0.9
		// - 0.2 = 0.7. X and Z take the absolute value, so if Y ever goes negative they stay
		// positive.
		float scaleY = 0.9f - (position * 0.00057142857f);
		float scaleX = Math.Abs(scaleY);
		float scaleZ = Math.Abs(scaleY);

		return new Vector3(scaleX, scaleY, scaleZ);
	}
	
	public static string FormatFloatTime(float time, bool alwaysFull, bool alwaysMinutes)
	{
		// Multiplies by 1/3600 and 1/60; for 3725 s: 1 hour, 125 s left, 2 minutes, 5 s, giving
		// "01:02:05".
		int hours = (int)(time * 0.00027777778f);
		time -= hours * 3600f;
		//
		int minutes = (int)(time * 0.016666668f);
		time -= minutes * 60f;
		//
		int secondes = (int)time;
		// alwaysFull forces h:m:s. Otherwise minutes show when alwaysMinutes is set or minutes are
		// above zero, and 5 s alone gives "05".
		if(alwaysFull || 0 < hours)
		{
			return String.Format("{0}:{1}:{2}", hours.ToString("00"), minutes.ToString("00"), secondes.ToString("00"));
		}
		else if(alwaysMinutes || (0 == hours && 0 < minutes))
		{
			return String.Format("{0}:{1}", minutes.ToString("00"), secondes.ToString("00"));
		}
		//
		return String.Format("{0}", secondes.ToString("00"));
	}

	public static bool IsInViewAreaX(Vector3 position, float offsetX)
	{
		bool ret = true;
		// A position counts as inside only when it is past neither edge; offsetX widens the
		// allowed band on both sides.
		if(true == IsInLeftOut(position, offsetX) || true == IsInRightOut(position, offsetX))
		{
			ret = false;
		}
		return ret;
	}

	public static bool IsInLeftOut(Vector3 position, float offsetX)
	{
		bool ret = false;
		if(CameraUtil.instance.CurrentPositionX() - offsetX > position.x)
		{
			ret = true;
		}
		return ret;
	}

	public static bool IsInRightOut(Vector3 position, float offsetX)
	{
		bool ret = false;
		if(CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth + offsetX < position.x)
		{
			ret = true;
		}
		return ret;
	}

	public static bool IsInLimitedArea(Location location, Vector3 position, float halfSize)
	{
		bool ret = false;
		//
		int offset = 80;
		int upDownOffset = 10;
		switch(location)
		{
		case Location.Left:
			// True when the object's left extent plus margin crosses the view's left edge: with
			// view left 0, halfSize 20 and x 90, 0 > 90 - 100 gives true.
			if(CameraUtil.instance.CurrentPositionX() > position.x - (halfSize + offset))
			{
				ret = true;
			}
			break;
		case Location.Right:
			if(CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth < position.x + (halfSize + offset))
			{
				ret = true;
			}
			break;
		case Location.Down:
			if(Values.FIELD_HEIGHT_MIN > (position.y - halfSize - upDownOffset))
			{
				ret = true;
			}
			break;
		case Location.Up:
			if(Values.FIELD_HEIGHT_MAX < (position.y + halfSize + upDownOffset))
			{
				ret = true;
			}
			break;
		}
		//
		return ret;
	}
	
	/// <summary>
	/// Throws every time it is called, whatever the message.
	/// </summary>
	public static void Assert(string message)
	{
		throw new Exception(message);
	}
	
	public static void Assert(bool condition, string message)
	{
		if (! condition)
		{
			throw new Exception(message);
		}
	}

	public static int GetRequireExp(int level)
	{
		// Levels of zero or below return -1, and levels above 100 are treated as 100.
		if (0 >= level) return -1;

		int realLevel = level;
		if (100 < level) realLevel = 100;

		int exp = 0;
		switch(realLevel)
		{
		case 1:
			exp = DEFAULT_EXP_TABLE[realLevel-1];
			break;
		case 2:
			exp = DEFAULT_EXP_TABLE[realLevel-1];
			break;
		case 3:
			exp = DEFAULT_EXP_TABLE[realLevel-1];
			break;
		case 4:
			exp = DEFAULT_EXP_TABLE[realLevel-1];
			break;
		case 5:
			exp = DEFAULT_EXP_TABLE[realLevel-1];
			break;
		// Levels 6 to 55 start from 250 and add 80 + 10i for each level past 5: level 6 is 330 and
		// level 7 is 420. From level 56 the sum is replaced by 17000 × 1.25^(level − 55), so level
		// 56 gives 21250.
		default:
			int idx = DEFAULT_EXP_TABLE.Length - 1;
			exp = DEFAULT_EXP_TABLE[idx];
			int repeat = realLevel - 5;
			for(int i=0; i<repeat; i++)
			{
				exp += (80 + i*10);
			}
			if(55 < realLevel)
			{
				exp = (int)(17000 * Math.Pow(1.25, realLevel - 55));
			}
			break;
		}

		return exp;
	}

	public static Vector3 RandomPosition(float innerOffsetX, float innerOffsetY)
	{
		float startPositionX = CameraUtil.instance.CurrentPositionX() + innerOffsetX;
		float endPositionX = CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth - innerOffsetX;
		//
		float startPositionY = Values.FIELD_HEIGHT_MIN + innerOffsetY;
		float endPositionY = Values.FIELD_HEIGHT_MAX - innerOffsetY;
		//
		float resultPositionX = UnityEngine.Random.Range(startPositionX, endPositionX);
		float resultPositionY = UnityEngine.Random.Range(startPositionY, endPositionY);

		return new Vector3(resultPositionX, resultPositionY, 0f);
	}

	// Return array
	public static DividedAreaCoordinate[] GetDividedAreas(int dividingCountX, int dividingCountY, float innerOffsetX, float innerOffsetY)
	{
		int dividingCount = dividingCountX * dividingCountY;
		//
		float viewAreaWidth = CameraUtil.instance.screenWidth - (innerOffsetX * 2);
		float viewAreaHeight = (Values.FIELD_HEIGHT_MAX - Values.FIELD_HEIGHT_MIN) - (innerOffsetY * 2);
		//
		float dividedAreaWidth = viewAreaWidth / dividingCountX;
		float dividedAreaHeight = viewAreaHeight / dividingCountY;
		//
		float xmin = 0f;
		float xmax = 0f;
		float ymin = 0f;
		float ymax = 0f;
		//
		DividedAreaCoordinate[] returnList = new DividedAreaCoordinate[dividingCount];
		for(int i=0; i<dividingCount; i++)
		{
			// Cells are numbered column by column: with 2×3 divisions, i = 4 is column 1, row 1. X
			// is measured from the view's left edge, not in world units, and each max is min +
			// size − 1.
			int xIdx = i / dividingCountY;
			int yIdx = i % dividingCountY;
			//
			xmin = (dividedAreaWidth * xIdx) + innerOffsetX;
			xmax = xmin + dividedAreaWidth - 1;
			//
			ymin = (dividedAreaHeight * yIdx) + Values.FIELD_HEIGHT_MIN + innerOffsetY;
			ymax = ymin + dividedAreaHeight - 1;
			//
			returnList[i] = new DividedAreaCoordinate(xmin, xmax, ymin, ymax);
		}

		return returnList;
	}

	// Target
	public static CharacterBehaviorController GetRandomOpponentTarget(CharacterBehaviorController selfController)
	{
		// A null controller returns null; an empty or null opponent list also returns null.
		if(null == selfController) return null;
		//
		CharacterBehaviorController opponentCharacter = null;
		//
		CharacterBehaviorController[] controllerList = selfController.stageManager.GetOpponentCharacterList(selfController.belongForceType);
		if(controllerList != null && 0 < controllerList.Length)
		{
			// Tries up to one random pick per list entry, then scans the list for the first
			// available target, and returns null if none is available.
			int retry = 0;
			while(true)
			{
				int idx = UnityEngine.Random.Range(0, controllerList.Length);
				
				if(true == controllerList[idx].IsAvailableTarget())
				{
					opponentCharacter = controllerList[idx];
					break;
				}
				//
				retry++;
				if(controllerList.Length <= retry)
				{
					foreach(CharacterBehaviorController item in controllerList)
					{
						if(true == item.IsAvailableTarget())
						{
							opponentCharacter = item;
							break;
						}
					}
					break;
				}
			}
		}

		return opponentCharacter;
	}
}
