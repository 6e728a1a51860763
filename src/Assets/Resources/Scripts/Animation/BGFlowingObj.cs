/*
 * Moves the object sideways at a steady speed and wraps it to the far edge once it passes the
 * stage field. Start finds the stage data, either in a "SceneData" object or through the main
 * camera's GameSceneDirector. SetObjectValues then sets the wrap bounds from the sprite's anchor
 * and width, and starts one coroutine for the chosen direction. That coroutine moves the object
 * after every fixed-update step.
 */
using UnityEngine;
using System.Collections;

public class BGFlowingObj : MonoBehaviour 
{
    public enum FlowingType
    {
        ToRight,
        ToLeft
    }



    public float _speed;
    public FlowingType _flowType;
    private float _minX;
    private float _maxX;



    private Transform _selfTransform;



    /// <summary>
    /// Destroying the object drops its cached transform reference.
    /// </summary>
    void OnDestroy()
    {
        ReleaseSelf();
    }
    public void ReleaseSelf()
    {
        _selfTransform = null;
        
    }



	void Awake () 
    {
        // The transform is cached here so it is ready before Start calls SetObjectValues and the
        // coroutines read it.
        _selfTransform = transform;
	}
	void Start () 
    {
        // A StageData found on "SceneData" is wrapped in a new StageDataCopy. Without that object,
        // the director's copy is used as it is. If neither source gives data, the bounds stay
        // unset and nothing moves.
        GameObject baseObject = GameObject.Find("SceneData");
        if (baseObject != null)
        {
            StageData stageData = baseObject.GetComponent<StageData>();
            if (stageData != null)
            {
                StageDataCopy data = new StageDataCopy(stageData);
                SetObjectValues(data);
            }
        }
        else
        {
            GameSceneDirector gameSceneDirector = Camera.main.GetComponent<GameSceneDirector>();
            if (gameSceneDirector != null)
            {
                StageDataCopy data = gameSceneDirector.stageData;
                if (data != null)
                    SetObjectValues(data);
            }
        }
	}

    void SetObjectValues(StageDataCopy stageData)
    {
        float maxWidth = stageData._fieldWidth;

        // The object flows only if the speed is positive and a sprite renderer is present;
        // otherwise it stays where it is.
        if(_speed > 0)
        {
		    EasyMotion2D.SpriteRenderer spriteRenderer = _selfTransform.GetComponent<EasyMotion2D.SpriteRenderer>();

		    if(spriteRenderer != null)
            {
                float width = spriteRenderer.boundingAABB.position.width;
                
                // The bounds shift with the anchor so the sprite is fully off the field before it
                // wraps. For example, with width 100 and field width 960: left anchors give -100
                // to 960, centre anchors give -50 to 1010, and right anchors give 0 to 1060.
                switch (spriteRenderer.anchor)
                {
                    case EasyMotion2D.SpriteRendererAnchor.None:
                    case EasyMotion2D.SpriteRendererAnchor.TopLeft:
                    case EasyMotion2D.SpriteRendererAnchor.MiddleLeft:
                    case EasyMotion2D.SpriteRendererAnchor.BottomLeft:
                        _minX = -width;
                        _maxX = maxWidth;
                        break;

                    case EasyMotion2D.SpriteRendererAnchor.TopCenter:
                    case EasyMotion2D.SpriteRendererAnchor.MiddleCenter:
                    case EasyMotion2D.SpriteRendererAnchor.BottomCenter:
                        float halfWidth = width * 0.5f;
                        _minX = -halfWidth;
                        _maxX = maxWidth + halfWidth;
                        break;

                    case EasyMotion2D.SpriteRendererAnchor.TopRight:
                    case EasyMotion2D.SpriteRendererAnchor.MiddleRight:
                    case EasyMotion2D.SpriteRendererAnchor.BottomRight:
                        _minX = 0f;
                        _maxX = maxWidth + width;
                        break;
                }

                switch(_flowType)
                {
                    case FlowingType.ToRight:
                        StartCoroutine(FlowingRight());
                        break;

                    case FlowingType.ToLeft:
                        StartCoroutine(FlowingLeft());
                        break;
                }
            }
        }
    }

    IEnumerator FlowingRight()
    {
        while(true)
        {
            yield return new WaitForFixedUpdate();

            Vector3 position = _selfTransform.position;
            float x = position.x;

            // After passing _maxX the object jumps back to _minX, so it reappears on the left
            // edge.
            x += _speed * Time.deltaTime;
            if (x > _maxX)
                x = _minX;

            position.x = x;
            _selfTransform.position = position;
        }
    }

    IEnumerator FlowingLeft()
    {
        while (true)
        {
            yield return new WaitForFixedUpdate();

            Vector3 position = _selfTransform.position;
            float x = position.x;

            // The mirror of FlowingRight: dropping below _minX sends the object to _maxX.
            x -= _speed * Time.deltaTime;
            if (x < _minX)
                x = _maxX;

            position.x = x;
            _selfTransform.position = position;
        }
    }
}
