/*
 * Resolves a character's overlap with the other mercenaries by nudging its target position to a
 * free spot. CalcuatePosition takes the character's current or destination position, and for each
 * mercenary whose box overlaps it tries four spots just beside that mercenary, inside the camera's
 * horizontal view and the field's height limits. Each spot is scored by how many mercenaries it
 * would still overlap, as counted by GetOverlapCount through IsOverlap. The best spot becomes the
 * new trial position for up to ten passes, and a spot with zero overlaps is sent to OnMove. Init
 * must run before either Process method is called while activated, and ReleaseSelf clears the
 * references it sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class OverlapPositionChecker
{
    /// <summary>
    /// The character being placed; set by Init and cleared by ReleaseSelf, so processing between
    /// those calls would dereference null.
    /// </summary>
    private CharacterBehaviorController _selfController = null;
    /// <summary>
    /// Snapshot of the stage's mercenary list taken on the first Init; it may include the character
    /// itself, which the loops skip by Equals.
    /// </summary>
    private CharacterBehaviorController[] _mecenaryControllers = null;
    
    /// <summary>
    /// Re-read at the start of every CalcuatePosition; only Standby and Moving proceed past the
    /// first check.
    /// </summary>
    ConditionType _selfCondition;
    
    private float _selfSizeX = 0.0f;
    private float _selfSizeY = 0.0f;
    /// <summary>
    /// Half extents of the character's box, cached by Init and used by IsOverlap and by the
    /// candidate offsets.
    /// </summary>
    private float _halfSelfSizeX = 0.0f;
    private float _halfSelfSizeY = 0.0f;
    
    /// <summary>
    /// Gate for both Process methods; when false they do nothing.
    /// </summary>
    private bool _isActivated = false;
    
    public bool isActivated
    {
        get {
            return _isActivated;    
        }
        set {
            _isActivated = value;    
        }
    }
    
    /// <summary>
    /// Empties the cached array slot by slot before dropping it, so the next Init rebuilds the
    /// snapshot from the current mercenary list.
    /// </summary>
    public void ReleaseSelf()
    {
        if (_mecenaryControllers != null)
        {
            int mercenaryCount = _mecenaryControllers.Length;
            for (int i=0; i<mercenaryCount; i++)
            {
                _mecenaryControllers[i] = null;
            }
            
            _mecenaryControllers = null;
        }
        
        _selfController = null;
    }
    
    /// <summary>
    /// Direction of the step taken in the previous pass; its opposite is not tried in the next
    /// pass, so the search does not step straight back.
    /// </summary>
    private enum MoveDirection
    {
        None = 0,
        Left = 1,
        Right = 2,
        Bottom = 3,
        Top = 4,
    }
    
    public void Init(CharacterBehaviorController controller)
    {
        _selfController = controller;
        List<CharacterBehaviorController> mercenaries = _selfController.stageManager.mercenaries;
        // The array is built only when null, so later Init calls keep the first snapshot until
        // ReleaseSelf clears it.
        if (_mecenaryControllers == null)
        {
            int mercenaryCount = mercenaries.Count;
            _mecenaryControllers = new CharacterBehaviorController[mercenaryCount];
            for (int i=0; i<mercenaryCount; i++)
            {
                _mecenaryControllers[i] = mercenaries[i].GetComponent<CharacterBehaviorController>();
            }
        }
        
        // Sizes are read once here, so later size changes on the controller are not seen until
        // Init runs again.
        _selfSizeX = _selfController.sizeX;
        _selfSizeY = _selfController.sizeY;
        _halfSelfSizeX = _selfSizeX * 0.5f;
        _halfSelfSizeY = _selfSizeY * 0.5f;
    }

    /// <summary>
    /// Group mode compares against the destinations of mercenaries that are standing by or moving.
    /// </summary>
    public void ProcessGroupMovingOverlap()
    {
        if (_isActivated)
        {
            CalcuatePosition(true);
        }
    }

    /// <summary>
    /// Plain mode compares only against the current positions of mercenaries in Standby.
    /// </summary>
    public void ProcessOverlap()
    {
        if (_isActivated)
        {
            CalcuatePosition(false);
        }
    }

    void CalcuatePosition(bool groupMoving)
    {
       _selfCondition = _selfController.currentCondition;
        
        // Any other condition leaves the character where it is.
        if (_selfCondition != ConditionType.Standby && _selfCondition != ConditionType.Moving)
        {
            return;
        }
        
        Vector3 selfPosition = Vector3.zero;
        // A standing character is checked at its current position, a moving one at its
        // destination.
        if (_selfCondition == ConditionType.Standby)
        {
            selfPosition = _selfController.transform.position;
        }
        else if (_selfCondition == ConditionType.Moving)
        {
            selfPosition = _selfController.destination;
        }
        
        // Declared outside the loop, so once any pass finds an overlap it stays true; later passes
        // then end only through a zero-overlap spot or the ten-pass cap.
        bool isOverlapping = false;
        MoveDirection moveDirection = MoveDirection.None;
        int checkCount = 0;
        while (true)
        {
            checkCount++;
            // The best score and tie-break value reset each pass, but within a pass the spots
            // around every overlapping mercenary compete together.
            int minCount = int.MaxValue;
            float minPosition = float.MaxValue;
            MoveDirection tempMoveDirection = MoveDirection.None;
            // If no spot passes the bounds checks, this stays the current position and the next
            // pass repeats the same test.
            Vector3 tempSelfPosition = selfPosition;
            
            foreach (var controller in _mecenaryControllers)
            {
                if (_selfController.Equals(controller))
                {
                    continue;
                }
                
                Vector3 otherPosition = Vector3.zero;
                if (groupMoving)
                {
                    if (controller.currentCondition != ConditionType.Standby
                        && controller.currentCondition != ConditionType.Moving)
                    {
                        continue;
                    }
                    
                    otherPosition = controller.destination;
                }
                else
                {
                    if (controller.currentCondition != ConditionType.Standby)
                    {
                        continue;
                    }
                    
                    otherPosition = controller.transform.position;
                }
                
                float otherSizeX = controller.sizeX;
                float otherSizeY = controller.sizeY;
                
                // The overlap test always uses the pass's starting position, not the best spot
                // found so far.
                if (IsOverlap(selfPosition, otherPosition, otherSizeX, otherSizeY))
                {
                    isOverlapping = true;
                    
                    float halfOtherSizeX = otherSizeX * 0.5f;
                    float halfOtherSizeY = otherSizeY * 0.5f;
                    
                    // Spots sit one unit beyond touching distance; with the other at x=100 and
                    // width 60, and the character's width 40, left is 100-30-20-1=49 and right is
                    // 151, which gives a gap of 51 against the 50 needed to touch.
                    float left = otherPosition.x - halfOtherSizeX - _halfSelfSizeX - 1f;
                    float right = otherPosition.x + halfOtherSizeX + _halfSelfSizeX + 1f;
                    float bottom = otherPosition.y - halfOtherSizeY - _halfSelfSizeY - 1f;
                    float top = otherPosition.y + halfOtherSizeY + _halfSelfSizeY + 1f;
                    
                    int overlapCount = 0;
                    
                    Vector3 tempPosition = Vector3.zero;
                    // Left is skipped when the last step went Right; the other three blocks apply
                    // the same rule to their opposite directions.
                    if (moveDirection != MoveDirection.Right)
                    {
                        tempPosition = selfPosition;
                        tempPosition.x = left;
                        
                        // The spot's left edge must lie strictly right of the camera's current x
                        // position.
                        if (tempPosition.x - _halfSelfSizeX > CameraUtil.instance.CurrentPositionX())
                        {
                            overlapCount = GetOverlapCount(tempPosition, groupMoving);
                            
                            if (minCount > overlapCount)
                            {
                                minCount = overlapCount;
                                minPosition = left;
                                tempMoveDirection = MoveDirection.Left;
                                tempSelfPosition = tempPosition;
                            }
                            else if (minCount == overlapCount && minPosition > left)
                            {
                                minPosition = left;
                                tempMoveDirection = MoveDirection.Left;
                                tempSelfPosition = tempPosition;
                            }
                        }
                    }
                    
                    if (moveDirection != MoveDirection.Left)
                    {
                        tempPosition = selfPosition;
                        tempPosition.x = right;
                        
                        // The right edge must stay left of the camera's x plus the screen width.
                        if (tempPosition.x + _halfSelfSizeX < CameraUtil.instance.CurrentPositionX() + CameraUtil.instance.screenWidth)
                        {
                            overlapCount = GetOverlapCount(tempPosition, groupMoving);
                            
                            if (minCount > overlapCount)
                            {
                                minCount = overlapCount;
                                minPosition = right;
                                tempMoveDirection = MoveDirection.Right;
                                tempSelfPosition = tempPosition;
                            }
                            else if (minCount == overlapCount && minPosition > right)
                            {
                                minPosition = right;
                                tempMoveDirection = MoveDirection.Right;
                                tempSelfPosition = tempPosition;
                            }
                        }
                    }
                    
                    if (moveDirection != MoveDirection.Top)
                    {
                        tempPosition = selfPosition;
                        tempPosition.y = bottom;
                        
                        // Vertical limits are checked against the centre y only, not the box edge.
                        if (tempPosition.y > Values.FIELD_HEIGHT_MIN)
                        {
                            overlapCount = GetOverlapCount(tempPosition, groupMoving);
                            
                            if (minCount > overlapCount)
                            {
                                minCount = overlapCount;
                                minPosition = bottom;
                                tempMoveDirection = MoveDirection.Bottom;
                                tempSelfPosition = tempPosition;
                            }
                            else if (minCount == overlapCount && minPosition > bottom)
                            {
                                minPosition = bottom;
                                tempMoveDirection = MoveDirection.Bottom;
                                tempSelfPosition = tempPosition;
                            }
                        }
                    }
                    
                    if (moveDirection != MoveDirection.Bottom)
                    {
                        tempPosition = selfPosition;
                        tempPosition.y = top;
                        
                        if (tempPosition.y < Values.FIELD_HEIGHT_MAX)
                        {
                            overlapCount = GetOverlapCount(tempPosition, groupMoving);
                            
                            if (minCount > overlapCount)
                            {
                                minCount = overlapCount;
                                minPosition = top;
                                tempMoveDirection = MoveDirection.Top;
                                tempSelfPosition = tempPosition;
                            }
                            else if (minCount == overlapCount && minPosition > top)
                            {
                                minPosition = top;
                                tempMoveDirection = MoveDirection.Top;
                                tempSelfPosition = tempPosition;
                            }
                        }
                    }
                }
            }
            
            // No mercenary overlapped the starting position, so nothing moves.
            if (!isOverlapping)
            {
                break;
            }
            
            // A spot that overlaps nobody is applied at once; spots with overlaps remain only
            // trial positions.
            if (minCount == 0)
            {
                _selfController.OnMove(tempSelfPosition);
                break;
            }
            
            // The best spot, even if it still overlaps, becomes the next pass's starting point.
            selfPosition = tempSelfPosition;
            moveDirection = tempMoveDirection;
            
            // After ten passes without a free spot, the search stops without calling OnMove.
            if (10 <= checkCount)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Box test on centre distances: with half widths 20 and 30, distanceX 50 counts as overlap
    /// because touching is included, while 51 does not; both axes must be within range.
    /// </summary>
    bool IsOverlap(Vector3 destination, Vector3 otherPosition, float otherSizeX, float otherSizeY)
    {
        bool isOverlapped = false;
        
        float distanceX = Mathf.Abs(otherPosition.x - destination.x);
        float distanceY = Mathf.Abs(otherPosition.y - destination.y);
        
        if (distanceX > _halfSelfSizeX + otherSizeX * 0.5f
            || distanceY > _halfSelfSizeY + otherSizeY * 0.5f)
        {
        }
        else
        {
            isOverlapped = true;
        }
        
        return isOverlapped;
    }

    /// <summary>
    /// Counts how many other mercenaries the character's box would overlap at the given spot, using
    /// the same condition filter and position source as CalcuatePosition so the scores match its
    /// overlap test.
    /// </summary>
    int GetOverlapCount(Vector3 destination, bool groupMoving)
    {
        int overlapCount = 0;
        
        foreach (var controller in _mecenaryControllers)
        {
            if (_selfController.Equals(controller))
            {
                continue;
            }
            
            Vector3 otherPosition = Vector3.zero;
            if (groupMoving)
            {
                if (controller.currentCondition != ConditionType.Standby
                    && controller.currentCondition != ConditionType.Moving)
                {
                    continue;
                }
                
                otherPosition = controller.destination;
            }
            else
            {
                if (controller.currentCondition != ConditionType.Standby)
                {
                    continue;
                }
                
                otherPosition = controller.transform.position;
            }
            
            float otherSizeX = controller.sizeX;
            float otherSizeY = controller.sizeY;
            
            bool isOverlap = IsOverlap(destination, otherPosition, otherSizeX, otherSizeY);
            
            if (isOverlap)
            {
                overlapCount++;
            }
        }
        
        return overlapCount;
    }
}
