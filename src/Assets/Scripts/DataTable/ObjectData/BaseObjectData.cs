/*
 * Abstract base for object data. It holds the names, info, size with its half-size values, and the
 * capability flags. Only movable has a public setter. Derived types call DeepCopyData to copy
 * another instance's values into their own fields.
 */
using UnityEngine;

public abstract class BaseObjectData
{
	public virtual void ReleaseSelf() { }

	protected string _nameKor;
	protected string _nameEng;

	protected string _info;
	protected ObjectSizeType _size;
	protected int _sizeX;
	protected int _sizeY;
	protected int _halfSizeX;
	protected int _halfSizeY;

	protected bool _cloneAvailable;
	protected bool _movable;
	protected bool _attackable;
	protected bool _touchable;

	public string nameKor { get { return _nameKor; } }
	public string nameEng { get { return _nameEng; } }
	public ObjectSizeType size { get { return _size; } }
	public int sizeX { get { return _sizeX; } }
	public int sizeY { get { return _sizeY; } }
	public int halfSizeX { get { return _halfSizeX; } }
	public int halfSizeY { get { return _halfSizeY; } }
	public string info { get { return _info; } }
	public bool cloneAvailable { get { return _cloneAvailable; } }
	public bool movable { get { return _movable; } set { _movable = value; } }
	public bool attackable { get { return _attackable; } }
	public bool touchable { get { return _touchable; } }

	/// <summary>
	/// Strings are copied by reference, which is enough because they are immutable. _cloneAvailable
	/// is not among the fields copied here, so it keeps this instance's own value.
	/// </summary>
	protected void DeepCopyData( BaseObjectData original )
	{
		_nameKor = original.nameKor;
		_nameEng = original.nameEng;
		_info = original.info;
		_size = original.size;
		_sizeX = original.sizeX;
		_sizeY = original.sizeY;
		_halfSizeX = original.halfSizeX;
		_halfSizeY = original.halfSizeY;

		_movable = original.movable;
		_attackable = original.attackable;
		_touchable = original.touchable;
	}
}
