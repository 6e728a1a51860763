/*
 * Receiver for effect events, given the effect channel and a parent transform.
 */
using UnityEngine;

public interface IEffectListener
{
	void ReceiveEffectEvent( CherryAnimationEvent evt, EffectChannelController channel, Transform parent );
}
