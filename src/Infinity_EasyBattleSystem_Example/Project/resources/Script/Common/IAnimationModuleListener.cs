/*
 * Receiver for animation events, each passed together with its animation data.
 */
using UnityEngine;

public interface IAnimationModuleListener
{
	void ReceiveAnimationEvent( CherryAnimationEvent evt, CherryAnimationData aniData );
}
