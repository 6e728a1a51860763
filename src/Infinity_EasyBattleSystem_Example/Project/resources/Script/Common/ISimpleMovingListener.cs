/*
 * Paired start and end notifications, each given the SimpleMoving instance involved.
 */
using UnityEngine;

public interface ISimpleMovingListener
{
	void StartMoving( SimpleMoving movingScript );
	void EndMoving( SimpleMoving movingScript );
}
