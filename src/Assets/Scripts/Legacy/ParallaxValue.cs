/*
 * Stores a parallax layer's speed, as a percentage, and its direction. SetFieldWidth turns these
 * into an x range and puts the layer at x 0, keeping y and setting z to 0.
 */
using UnityEngine;

public class ParallaxValue : MonoBehaviour {

	public float speed;
	public bool reverse;
	
	[HideInInspector]
	public float minX;
	[HideInInspector]
	public float maxX;
	

	
	private Transform _selfTransform;
	
	
	void OnDestroy() {
		ReleaseSelf();
	}
	public void ReleaseSelf() {
		_selfTransform = null;
	}
	

	void Awake() {
		_selfTransform = transform;
	}

	/// <summary>
	/// Example: field 2000, screen 800, speed 50 gives a span of 600. A normal layer gets 0 to 600
	/// and a reversed one −600 to 0.
	/// </summary>
	public void SetFieldWidth(float fieldWidth) {
		
		float ParallaxMaxx = ( fieldWidth - CameraUtil.instance.screenWidth ) * ( speed * 0.01f );
		
		float ParallaxMaxy = _selfTransform.position.y;
		
		if ( reverse ) {
			minX = ParallaxMaxx * -1;
			maxX = 0;
			
			_selfTransform.position = new Vector3 ( maxX, ParallaxMaxy, 0 );
		} else {
			maxX = ParallaxMaxx;
			minX = 0;
			
			_selfTransform.position = new Vector3 ( minX, ParallaxMaxy, 0 );
		}
	}
}
