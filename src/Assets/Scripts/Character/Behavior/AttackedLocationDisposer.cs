/*
 * Seats the attackers of one character in six fixed slots around it, keeps each side's attackers
 * spread across the slots, and mirrors the seating onto an attacker's own disposer when the two
 * fight each other in melee. SetLocation and ChangeLocationByDirection pick a slot through
 * CheckLeftLocation or CheckRightLocation, write the attacker, availability and offset into it and
 * hand it to the attacker's attackModule. RelocateLeft and RelocateRight then rebalance each
 * group. Relocate and SetOppositeLocationData call into the other character's disposer, so two
 * disposers update each other in turn. Slot lookups and relocations lock the slot array; a Monitor
 * lock is re-entrant on one thread, so the nested calls between these methods don't block
 * themselves.
 */
using UnityEngine;

public class AttackedLocationDisposer
{
	//***************************************************************
	// Attack Location Variable
	//***************************************************************
	const int MAX_ATTACKABLE_COUNT = 4;
	/// <summary>
	/// One slot per AttackLocation value; the constructor casts indices 0 to 5 to the enum, so each
	/// array index equals its slot's location value, which SetOppositeLocationData relies on when
	/// it indexes by (int)opposite.
	/// </summary>
	const int MAX_LOCATION_COUNT = 6;
	
	Transform _selfTransform;
	CharacterBehaviorController _selfController;
	/// <summary>
	/// Slots 0, 1 and 2 form the group the Left-named methods use, with slot 2 as the one Relocate
	/// balances against; slots 3, 4 and 5 form the right group, with slot 5 in that role.
	/// </summary>
	AttackedLocationData[] _locationDataArray;



	//***************************************************************
	/// <summary>
	/// The constructor.
	/// </summary>
	//***************************************************************
	public AttackedLocationDisposer(CharacterBehaviorController controller)
	{
		_selfController = controller;
		_selfTransform = controller.transform;
		
		_locationDataArray = new AttackedLocationData[MAX_LOCATION_COUNT];
		for(int i=0; i<MAX_LOCATION_COUNT; i++)
			_locationDataArray[i] = new AttackedLocationData((AttackLocation)i);
	}
	
	
	//***************************************************************
	/// <summary>
	/// Releases the self.
	/// </summary>
	//***************************************************************
	public void ReleaseSelf() 
	{
		// Each slot drops its attacker before the array is discarded; the null check lets a second
		// call skip the already discarded array.
		if(_locationDataArray != null)
		{
			for(int i=0; i<MAX_LOCATION_COUNT; i++)
			{
				_locationDataArray[i].ReleaseSelf();
				_locationDataArray[i] = null;
			}
			_locationDataArray = null;
		}
		
		_selfTransform = null;
		_selfController = null;
	}
	

	//***************************************************************
	/// <summary>
	/// Resets the location.
	/// </summary>
	/// <param name='attacker'>
	/// Attacker.
	/// </param>
	//***************************************************************
	public void ResetLocation(CharacterBehaviorController attacker)
	{
		// A null attacker does nothing. Every slot held by the attacker is freed, not only the
		// first one found.
		if(null== attacker)
			return;
		
		lock(_locationDataArray)
		{
			foreach(AttackedLocationData locationData in _locationDataArray)
			{
				if(attacker.Equals(locationData._attacker))
				{
					locationData.Reset();
				}
			}
		}
	}
	
	
	//***************************************************************
	/// <summary>
	/// Resets all location.
	/// </summary>
	//***************************************************************
	public void ResetAllLocation()
	{
		lock(_locationDataArray)
		{
			foreach(AttackedLocationData locationData in _locationDataArray)
			{
				// Each seated attacker is told through ReleaseTarget to let go of this character
				// before its slot is freed.
				if(null != locationData.attacker)
					locationData.attacker.ReleaseTarget(_selfController);
				
				locationData.Reset();
			}
		}
	}
	
	
	//***************************************************************
	/// <summary>
	/// When detecting the enemy, use.
	/// </summary>
	/// <returns>
	/// The attackable area size x.
	/// </returns>
	/// <param name='attacker'>
	/// Attacker.
	/// </param>
	//***************************************************************
	public float GetAttackableAreaSizeX(CharacterBehaviorController attacker)
	{
		// Equals the x distance of a middle-row slot in SetPositionOffset: with own half width 30
		// and attacker half width 20 it gives 30 + 20 + 10 + 50 = 110, the same magnitude as the
		// Left or Right offset.
		float baseValue = _selfController.halfSizeX;
		float addValue = attacker.halfSizeX;
		return baseValue + addValue + AttackedLocationData.ADDITIONAL_MIDDLE_OFFSET_X + AttackedLocationData.ADDITIONAL_ALL_OFFSET_X;
	}
	
	public float GetAttackableAreaSizeY(CharacterBehaviorController attacker)
	{
		// Only the attacker's half height counts, matching the y offset of the up and down slots
		// while ADDITIONAL_OFFSET_Y is 0.
		float addValue = attacker.halfSizeY;
		return addValue;
	}
	
	/// <summary>
	/// Checks exist available left location.
	/// </summary>
	/// <returns>
	/// true : can move left, false : can't not move left
	/// </returns>
	public bool isExistAvailableLeftLocation()
	{
		bool result = true;
		// Slot 2 is ignored; the result is false only when slots 0 and 1 are both taken. Relocate
		// calls this on an attacker's own disposer before moving that attacker.
		if(_locationDataArray[1].isAvailable == false && _locationDataArray[0].isAvailable == false)
			result = false;
		
		return result;
	}
	
	
	/// <summary>
	/// Checks exist available right location.
	/// </summary>
	/// <returns>
	/// true : can move right, false : can't not move right
	/// </returns>
	public bool isExistAvailableRightLocation()
	{
		bool result = true;
		// Same rule for the right group: false only when slots 3 and 4 are both taken.
		if(_locationDataArray[4].isAvailable == false && _locationDataArray[3].isAvailable == false)
			result = false;
		
		return result;
	}
	
	
	/// <summary>
	/// Gets the assigned location data.
	/// </summary>
	/// <returns>
	/// The assigned location data.
	/// </returns>
	/// <param name='attacker'>
	/// Attacker.
	/// </param>
	public AttackedLocationData GetAssignedLocationData(CharacterBehaviorController attacker)
	{
		// Returns the first slot whose attacker equals the given one, or null when the attacker is
		// null or seated nowhere.
		if(null == attacker)
			return null;
		
		lock(_locationDataArray)
		{
			AttackedLocationData result = null;
			foreach(AttackedLocationData locationData in _locationDataArray)
			{
				if(attacker.Equals(locationData.attacker))
				{
					result = locationData;
					break;
				}
			}
			return result;
		}
	}
	
	
	//***************************************************************
	/// <summary>
	/// Checks the left location.
	/// </summary>
	/// <returns>
	/// The left location.
	/// </returns>
	/// <param name='attacker'>
	/// Attacker.
	/// </param>
	//***************************************************************
	AttackedLocationData CheckLeftLocation(CharacterBehaviorController attacker)
	{
		// An attacker already seated in this group gets its own slot back, checked in the order 2,
		// 1, 0.
		if(null == attacker)
			return null;
		
		AttackedLocationData locationData = null;
		lock(_locationDataArray)
		{
			//Equals Check
			locationData = _locationDataArray[2];
			if(attacker.Equals(locationData._attacker))
				return locationData;
			locationData = _locationDataArray[1];
			if(attacker.Equals(locationData._attacker))
				return locationData;
			locationData = _locationDataArray[0];
			if(attacker.Equals(locationData._attacker))
				return locationData;
			
			locationData = null;
			
			// If slot 2 is taken, slot 1 is offered only while 0 and 1 are both free; otherwise
			// null. If slot 2 is free, it is offered when 0 and 1 are both free, else whichever of
			// 1 or 0 is free, 1 first. Example: 2 free, 1 taken, 0 free gives slot 0; 2 taken and
			// 1 taken gives null.
			if(_locationDataArray[2].isAvailable == false)
			{
				if(_locationDataArray[1].isAvailable == true && _locationDataArray[0].isAvailable == true)
					locationData = _locationDataArray[1];
			}
			else
			{
				if(_locationDataArray[1].isAvailable == true && _locationDataArray[0].isAvailable == true)
					locationData = _locationDataArray[2];
				else if(_locationDataArray[1].isAvailable == true)
					locationData = _locationDataArray[1];
				else if(_locationDataArray[0].isAvailable == true)
					locationData = _locationDataArray[0];
			}
		}
		
		return locationData;
	}
	
	//***************************************************************
	/// <summary>
	/// Checks the right location.
	/// </summary>
	/// <returns>
	/// The right location.
	/// </returns>
	/// <param name='attacker'>
	/// Attacker.
	/// </param>
	//***************************************************************
	AttackedLocationData CheckRightLocation(CharacterBehaviorController attacker)
	{
		// Mirror of CheckLeftLocation for the right group: slots 5, 4 and 3 take the roles of 2, 1
		// and 0.
		if(null == attacker)
			return null;
		
		AttackedLocationData locationData = null;
		lock(_locationDataArray)
		{
			//Equals Check
			locationData = _locationDataArray[5];
			if(attacker.Equals(locationData._attacker))
				return locationData;
			locationData = _locationDataArray[4];
			if(attacker.Equals(locationData._attacker))
				return locationData;
			locationData = _locationDataArray[3];
			if(attacker.Equals(locationData._attacker))
				return locationData;
			
			locationData = null;
			
			if(_locationDataArray[5].isAvailable == false)
			{
				if(_locationDataArray[4].isAvailable == true && _locationDataArray[3].isAvailable == true)
					locationData = _locationDataArray[4];
			}
			else
			{
				if(_locationDataArray[4].isAvailable == true && _locationDataArray[3].isAvailable == true)
					locationData = _locationDataArray[5];
				else if(_locationDataArray[4].isAvailable == true)
					locationData = _locationDataArray[4];
				else if(_locationDataArray[3].isAvailable == true)
					locationData = _locationDataArray[3];
			}
		}
		
		return locationData;
	}
	
	
	//***************************************************************
	/// <summary>
	/// Relocates the left.
	/// </summary>
	//***************************************************************
	public void RelocateLeft()
	{
		Relocate(true);
	}
	
	
	//***************************************************************
	/// <summary>
	/// Relocates the right.
	/// </summary>
	//***************************************************************
	public void RelocateRight()
	{
		Relocate(false);
	}
	
	
	//***************************************************************
	/// <summary>
	/// Relocate the specified direction.
	/// </summary>
	/// <param name='isLeft'>
	/// Is left.
	/// </param>
	//***************************************************************
	void Relocate(bool isLeft)
	{
		// Moves at most one attacker inside a group, toward either a lone attacker in slot 2 (or
		// 5) or a pair in the two side slots. Any move is skipped unless the moved attacker's own
		// disposer still has a free slot on its opposite side (its right side for this left
		// group), per isExistAvailableRightLocation or isExistAvailableLeftLocation.
		AttackedLocationData self = null;
		AttackedLocationData neighborFirst = null;
		AttackedLocationData neighborSecond = null;
		
		lock(_locationDataArray)
		{
			if(isLeft)
			{
				self = _locationDataArray[2];
				neighborFirst = _locationDataArray[0];
				neighborSecond = _locationDataArray[1];
			}
			else
			{
				self = _locationDataArray[5];
				neighborFirst = _locationDataArray[3];
				neighborSecond = _locationDataArray[4];
			}
			
			// Middle slot taken: if exactly one neighbor is free, the middle occupant moves into
			// it. Example: slot 2 held by A, slot 0 free, slot 1 held by B moves A to slot 0 and
			// frees slot 2. Both neighbors free or both taken returns with no change.
			if(self.isAvailable == false)
			{
				CharacterBehaviorController attacker = self._attacker;
				AttackedLocationData targetLocation = null;
				bool isExistAvailableNeighbor = false;
				
				//antagonist has available neighbor
				if(isLeft){
					isExistAvailableNeighbor = attacker.attackedLocationDisposer.isExistAvailableRightLocation();
				}else{
					isExistAvailableNeighbor = attacker.attackedLocationDisposer.isExistAvailableLeftLocation();
				}
				
				if(isExistAvailableNeighbor == true)
				{
					if(neighborFirst.isAvailable == true && neighborSecond.isAvailable == false)
						targetLocation = neighborFirst;
					else if(neighborFirst.isAvailable == false && neighborSecond.isAvailable == true)
						targetLocation = neighborSecond;
					else
						return;
					
					// CopyData carries attacker and availability but not the offset, so the offset
					// is recomputed for the new slot before the attacker is pointed at it; Reset
					// then frees the old middle slot.
					targetLocation.CopyData(self);
					targetLocation.SetPositionOffset(_selfController, attacker);
					attacker.attackModule.locationData = targetLocation;
					
					self.Reset();
					
					// The attacker's mirrored seating on its own disposer is updated only if it is
					// also this character's current target.
					RelocateInteractiveLocation(attacker, targetLocation);
				}
			}
			else
			{
				CharacterBehaviorController attacker = null;
				AttackedLocationData targetLocation = null;
				// Middle slot free: when exactly one neighbor is taken, its occupant moves into
				// the middle slot; both free or both taken returns.
				if(neighborFirst.isAvailable == false && neighborSecond.isAvailable == true)
				{
					targetLocation = neighborFirst;
					attacker = neighborFirst.attacker;
				}
				else if(neighborFirst.isAvailable == true && neighborSecond.isAvailable == false)
				{
					targetLocation = neighborSecond;
					attacker = neighborSecond.attacker;
				}
				else
				{
					return;
				}
				
				bool isExistAvailableNeighbor = false;
				//antagonist has available neighbor
				if(isLeft){
					isExistAvailableNeighbor = attacker.attackedLocationDisposer.isExistAvailableRightLocation();
				}else{
					isExistAvailableNeighbor = attacker.attackedLocationDisposer.isExistAvailableLeftLocation();
				}


				if(isExistAvailableNeighbor == true)
				{
					self.CopyData(targetLocation);
					self.SetPositionOffset(_selfController, attacker);
					attacker.attackModule.locationData = self;
					
					targetLocation.Reset();
					
					RelocateInteractiveLocation(attacker, self);
				}
			}
		}
		
	}
	
	
	//***************************************************************
	/// <summary>
	/// Relocates the interactive location.
	/// </summary>
	/// <param name='attacker'>
	/// Attacker.
	/// </param>
	/// <param name='locationData'>
	/// Location data.
	/// </param>
	//***************************************************************
	void RelocateInteractiveLocation(CharacterBehaviorController attacker, AttackedLocationData locationData)
	{
		// When this character targets the moved attacker back, the attacker's disposer seats this
		// character in the slot mirroring locationData, so both seatings stay opposite each other.
		if(attacker.Equals(_selfController.attackModule.targetController))
			attacker.attackedLocationDisposer.SetOppositeLocationData(_selfController, locationData);
	}
	
	
	//***************************************************************
	/// <summary>
	/// Gets the opposite location.
	/// </summary>
	/// <returns>
	/// The opposite location.
	/// </returns>
	/// <param name='location'>
	/// Location.
	/// </param>
	//***************************************************************
	public AttackLocation GetOppositeLocation(AttackLocation location)
	{
		// Mirrors left and right and swaps up and down, e.g. LeftDown gives RightUp; any other
		// value gives None.
		AttackLocation result = AttackLocation.None;
		switch(location)
		{
		case AttackLocation.Left:
			result = AttackLocation.Right;
			break;
		case AttackLocation.LeftDown:
			result = AttackLocation.RightUp;
			break;
		case AttackLocation.LeftUp:
			result = AttackLocation.RightDown;
			break;
		case AttackLocation.Right:
			result = AttackLocation.Left;
			break;
		case AttackLocation.RightDown:
			result = AttackLocation.LeftUp;
			break;
		case AttackLocation.RightUp:
			result = AttackLocation.LeftDown;
			break;
		}
		
		return result;
	}
	
	
	//***************************************************************
	/// <summary>
	/// Sets the opposite location data.
	/// </summary>
	/// <param name='attacker'>
	/// Attacker.
	/// </param>
	/// <param name='locationData'>
	/// Location data.
	/// </param>
	//***************************************************************
	public void SetOppositeLocationData(CharacterBehaviorController attacker, AttackedLocationData locationData)
	{
		// Only melee attackers are mirrored; a ranged attacker, a null attacker or null data leave
		// the slots untouched. The attacker's previous slots here are freed first.
		if(null== attacker || AttackRangeType.Melee != attacker.characterData.attackRangeType || null == locationData)
			return;
		
		ResetLocation(attacker);
		
		lock(_locationDataArray)
		{
			AttackLocation opposite = GetOppositeLocation(locationData.location);
			AttackedLocationData targetingLocation = _locationDataArray[(int)opposite];
			CharacterBehaviorController currentController = targetingLocation.attacker;
			// For Left and Right, when slots 0 and 1 (or 3 and 4) are both taken, the slot-0 or
			// slot-3 occupant is treated as the displaced attacker instead of the mirrored slot's
			// own occupant.
			switch(opposite)
			{
			case AttackLocation.Left:
				if(_locationDataArray[0].isAvailable == false && _locationDataArray[1].isAvailable == false)
					currentController = _locationDataArray[0].attacker;
				break;
			case AttackLocation.Right:
				if(_locationDataArray[3].isAvailable == false && _locationDataArray[4].isAvailable == false)
					currentController = _locationDataArray[3].attacker;
				break;
			}
			
			targetingLocation._attacker = attacker;
			targetingLocation._isAvailable = false;
			// Negating the offset places the attacker opposite: an offset of (110, -20) on the
			// other side becomes (-110, 20) here.
			targetingLocation._positionOffset = -locationData.positionOffset;
			
			attacker.attackModule.locationData = targetingLocation;
			// A displaced attacker is re-seated through SetLocation; if no slot is left for it,
			// its locationData is null and it drops this character as target. Without a displaced
			// attacker, only the group holding the mirrored slot is rebalanced.
			if(null != currentController)
			{
				SetLocation(currentController);
				if(null == currentController.attackModule.locationData)
					currentController.ReleaseTarget(_selfController);
			}
			else
			{
				switch(targetingLocation.location)
				{
				case AttackLocation.LeftUp:
				case AttackLocation.LeftDown:
				case AttackLocation.Left:
					this.RelocateLeft();
					break;
				case AttackLocation.RightUp:
				case AttackLocation.RightDown:
				case AttackLocation.Right:
					this.RelocateRight();
					break;
				}
			}
		}
	}
	
	
	//***************************************************************
	/// <summary>
	/// Sets the location.
	/// </summary>
	/// <param name='attacker'>
	/// Attacker.
	/// </param>
	//***************************************************************
	public void SetLocation(CharacterBehaviorController attacker)
	{
		// Resetting first frees the attacker's old slot, so the Check methods can't hand it
		// straight back and the choice is made afresh.
		Vector3 targetPosition = attacker.selfTransform.position;
		
		AttackedLocationData availableLocation = null;
		
		ResetLocation(attacker);
		
		// An attacker at or left of this character's x tries the left group first and falls back
		// to the right; e.g. both at x 5 tries left first.
		if(targetPosition.x <= _selfTransform.position.x)
		{
			availableLocation = CheckLeftLocation(attacker);
			if(availableLocation == null)
				availableLocation = CheckRightLocation(attacker);
		}
		else
		{
			availableLocation = CheckRightLocation(attacker);
			if(availableLocation == null)
				availableLocation = CheckLeftLocation(attacker);
		}
		
		// Cleared first, so an attacker left without a free slot ends with null locationData,
		// which SetOppositeLocationData checks.
		attacker.attackModule.locationData = null;
		if(availableLocation != null)
		{
			availableLocation._attacker = attacker;
			availableLocation._isAvailable = false;
			availableLocation.SetPositionOffset(_selfController, attacker);
			
			attacker.attackModule.locationData = availableLocation;
		}
		
		// Both groups are rebalanced after each placement, which may move this or another attacker
		// to a different slot.
		RelocateLeft();
		RelocateRight();
	}
	
	
	//***************************************************************
	/// <summary>
	/// Changes the location by direction.
	/// </summary>
	/// <param name='attacker'>
	/// Attacker.
	/// </param>
	/// <param name='checkDirection'>
	/// Check direction.
	/// </param>
	//***************************************************************
	public void ChangeLocationByDirection(CharacterBehaviorController attacker, bool checkDirection)
	{
		// checkDirection false tries the left group first. The old slot is kept until a new one is
		// found, and the Check methods return the attacker's current slot when it sits in the
		// group tried, so it moves only when it sits in the other group and the tried group has
		// room.
		if(null== attacker)
			return;
		
		AttackedLocationData availableLocation = null;
		if(checkDirection == false)
		{
			availableLocation = CheckLeftLocation(attacker);
			if(availableLocation == null)
				availableLocation = CheckRightLocation(attacker);
		}
		else
		{
			availableLocation = CheckRightLocation(attacker);
			if(availableLocation == null)
				availableLocation = CheckLeftLocation(attacker);
		}
		
		if(availableLocation != null)
		{
			// The old slot is freed only now; if the chosen slot is that same slot, it is freed
			// and re-taken with a fresh offset.
			ResetLocation(attacker);
			
			availableLocation._attacker = attacker;
			availableLocation._isAvailable = false;
			availableLocation.SetPositionOffset(_selfController, attacker);
			
			attacker.attackModule.locationData = availableLocation;
			
			RelocateLeft();
			RelocateRight();
			
			CharacterBehaviorController target = _selfController.attackModule.targetController;
			
			// If this character's target is a melee attacker that targets it back, that target's
			// own groups are rebalanced as well.
			if(target != null && AttackRangeType.Melee == target.characterData.attackRangeType && _selfController.Equals(target.attackModule.targetController))
			{
				target.attackedLocationDisposer.RelocateLeft();
				target.attackedLocationDisposer.RelocateRight();
			}
		}
	}
}
