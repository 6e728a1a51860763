/*
 * CRObject wraps a freshly created empty GameObject. It places that object under a given parent
 * or, by default, under a UI container found by name or created on the main camera, and
 * ReleaseSelf destroys it. CompoundObject<T> adds a list of T whose renderer entries are cleared
 * on release before the base object is destroyed. It also declares virtual visibility and fade
 * hooks with empty bodies.
 */
using System.Collections.Generic;
using UnityEngine;

using EasyMotion2D;

public class CRObject
{
    #region Member Variables
    protected Transform _selfTransform;
    #endregion


    #region Constructors
    public CRObject()
    {
        _selfTransform = new GameObject().transform;
        Init(null);
    }

    public CRObject(Transform parent)
    {
        _selfTransform = new GameObject().transform;
        Init(parent);
    }
    #endregion

    #region Functions
    public void ReleaseSelf()
    {
        if (null != _selfTransform)
        {
            UnityEngine.Object.Destroy(_selfTransform.gameObject);
            _selfTransform = null;
        }
    }
    #endregion

    #region Properties
    public Transform selfTransform { get { return _selfTransform; } }
    #endregion

    #region Implementation
    protected void Init(Transform parent)
    {
        // With no parent, reuses the scene object named UIContainer, creating it as a child of
        // Camera.main's transform when absent, so all default objects share one container.
        if (null == parent)
        {
            GameObject parentTemp = GameObject.Find("UIContainer");
            if (null == parentTemp)
            {
                parentTemp = new GameObject("UIContainer");
                parentTemp.transform.parent = Camera.main.transform;
            }

            parent = parentTemp.transform;
        }

        _selfTransform.parent = parent;
    }
    #endregion Implementation
}

public class CompoundObject<T> : CRObject
{
    protected List<T> _objects;

    /// <summary>
    /// Runs the parameterless CRObject constructor first, so the object is placed under
    /// UIContainer.
    /// </summary>
    public CompoundObject()
    {
        _objects = new List<T>();
    }

    public CompoundObject(Transform parent):base(parent)
    {
        _objects = new List<T>();
    }

    /// <summary>
    /// Declared with new, not override, so a call through a CRObject reference runs only the base
    /// destroy and skips the renderer clearing here.
    /// </summary>
    new public void ReleaseSelf()
    {
        if (null != _objects)
        {
            // Only SpriteRenderer and BitmapFontTextRenderer lists get Clear called on each
            // non-null entry; lists of other T types are just dropped.
            if (typeof(T).Equals(typeof(SpriteRenderer)))
            {
                for (int i = 0, length = _objects.Count; i < length; ++i)
                {
                    if(null != _objects[i])
                    {
                        (_objects[i] as SpriteRenderer).Clear();
                    }
                }
            }
            else if (typeof(T).Equals(typeof(BitmapFontTextRenderer)))
            {
                for (int i = 0, length = _objects.Count; i < length; ++i)
                {
                    if (null != _objects[i])
                    {
                        (_objects[i] as BitmapFontTextRenderer).Clear();
                    }
                }
            }

            _objects.Clear();
            _objects = null;
        }       
        
        base.ReleaseSelf();
    }


    /// <summary>
    /// Empty virtual hooks for derived types to override.
    /// </summary>
    public virtual void TurnVisible(bool on)
    {

    }
    
    public virtual void FadeIn(float duration, float destValue, float delay)
    {

    }

    public virtual void FadeOut(float duration, float destValue, float delay, bool destroy)
    {

    }
}
