using UnityEngine;

public class AttackedLocationData
{
	//If you want Modify
	internal const int ADDITIONAL_ALL_OFFSET_X = 50;
	internal const int ADDITIONAL_UP_OFFSET_X = 0, ADDITIONAL_MIDDLE_OFFSET_X = 10, ADDITIONAL_DOWN_OFFSET_X = 20;
	internal const int ADDITIONAL_OFFSET_Y = 0;
	
	//***************************************************************
	// Attack Location Variable
	//***************************************************************
	internal CharacterBehaviorController	_attacker;
	internal bool							_isAvailable;
	internal AttackLocation					_location;
	internal Vector3						_positionOffset;
	
	
	/// <summary>
	/// The constructor.
	/// </summary>
	/// <param name='location'>
	/// Location.
	/// </param>
	internal AttackedLocationData(AttackLocation location)
	{
		_location = location;
		_isAvailable = true;
		_positionOffset = Vector3.zero;
	}
	
	
	//***************************************************************
	/// <summary>
	/// Gets the attacker.
	/// </summary>
	/// <value>
	/// The attacker.
	/// </value>
	//***************************************************************
	public CharacterBehaviorController attacker { get{ return _attacker; } }
	
	
	//***************************************************************
	/// <summary>
	/// Gets a value indicating whether this <see cref="AttackedLocationData"/> is available.
	/// </summary>
	/// <value>
	/// <c>true</c> if is available; otherwise, <c>false</c>.
	/// </value>
	//***************************************************************
	public bool isAvailable { get{ return _isAvailable; } }
	
	
	//***************************************************************
	/// <summary>
	/// Gets the location.
	/// </summary>
	/// <value>
	/// The location.
	/// </value>
	//***************************************************************
	public AttackLocation location { get{ return _location; } }
	
	
	//***************************************************************
	/// <summary>
	/// Gets the position offset.
	/// </summary>
	/// <value>
	/// The position offset.
	/// </value>
	//***************************************************************
	public Vector3 positionOffset { get{ return _positionOffset; } }
	
	
	//***************************************************************
	/// <summary>
	/// Releases the self.
	/// </summary>
	//***************************************************************
	internal void ReleaseSelf()
	{
		_attacker = null;
	}
	
	
	//***************************************************************
	/// <summary>
	/// Reset this instance.
	/// </summary>
	//***************************************************************
	internal void Reset()
	{
		_attacker = null;
		_isAvailable = true;
		_positionOffset = Vector3.zero;
	}
	
	
	//***************************************************************
	/// <summary>
	/// Copies the data.
	/// </summary>
	/// <param name='oldLocationData'>
	/// Old location data.
	/// </param>
	//***************************************************************
	internal void CopyData(AttackedLocationData oldLocationData)
	{
		_attacker = oldLocationData.attacker;
		_isAvailable = oldLocationData.isAvailable;
	}
	
	
	//***************************************************************
	/// <summary>
	/// Sets the position offset.
	/// </summary>
	/// <param name='selfController'>
	/// Self controller.
	/// </param>
	/// <param name='attackerController'>
	/// Attacker controller.
	/// </param>
	//***************************************************************
	internal void SetPositionOffset(CharacterBehaviorController selfController, CharacterBehaviorController attackerController)
	{
		float baseValue = selfController.halfSizeX + ADDITIONAL_ALL_OFFSET_X;
		float addValue = attackerController.halfSizeX;
		float widthOffset = attackerController.halfSizeY;
		switch(_location)
		{
		case AttackLocation.Left:
			_positionOffset.x = -(baseValue + addValue + ADDITIONAL_MIDDLE_OFFSET_X);
			break;
		case AttackLocation.LeftDown:
			_positionOffset.x = -(baseValue + addValue + ADDITIONAL_DOWN_OFFSET_X);
			_positionOffset.y = -(ADDITIONAL_OFFSET_Y + widthOffset);
			break;
		case AttackLocation.LeftUp:
			_positionOffset.x = -(baseValue + addValue + ADDITIONAL_UP_OFFSET_X);
			_positionOffset.y = ADDITIONAL_OFFSET_Y + widthOffset;
			break;
		case AttackLocation.Right:
			_positionOffset.x = baseValue + addValue + ADDITIONAL_MIDDLE_OFFSET_X;
			break;
		case AttackLocation.RightDown:
			_positionOffset.x = baseValue + addValue + ADDITIONAL_DOWN_OFFSET_X;
			_positionOffset.y = -(ADDITIONAL_OFFSET_Y + widthOffset);
			break;
		case AttackLocation.RightUp:
			_positionOffset.x = baseValue + addValue + ADDITIONAL_UP_OFFSET_X;
			_positionOffset.y = ADDITIONAL_OFFSET_Y + widthOffset;
			break;
		}
	}
}
