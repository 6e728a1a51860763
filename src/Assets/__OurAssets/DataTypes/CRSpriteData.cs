using UnityEngine;
using EasyMotion2D;

/// <summary>
/// As a struct it is copied on each assignment or pass, so setting a property on a copy, such as
/// one read from a list indexer, leaves the stored value unchanged.
/// </summary>
public struct CRSpriteData
{
	AssetFileType _assetFileType;
	int _assetGroupType;
	int _spriteType;
	int _depth;
	SpriteRendererAnchor _anchorType;
	SpriteRenderModeType _renderType;
	
	/// <summary>
	/// Assigns all six fields, as a struct constructor must, and stores the arguments without range
	/// checks.
	/// </summary>
	public CRSpriteData( AssetFileType assetFile, int assetGroup, int sprite, int depthValue, SpriteRendererAnchor anchor, SpriteRenderModeType rendermode)
	{
		_assetFileType = assetFile;
		_assetGroupType = assetGroup;
		_spriteType = sprite;
		_depth = depthValue;
		_anchorType = anchor;
		_renderType = rendermode;
	}
	
	public AssetFileType assetFileType
	{
		get { return _assetFileType; }
		set { _assetFileType = value; }
	}
	public int assetGroupType
	{
		get { return _assetGroupType; }
		set { _assetGroupType = value; }
	}
	public int spriteType
	{
		get { return _spriteType; }
		set { _spriteType = value; }
	}
	/// <summary>
	/// Any int is accepted, and the value is zero when the struct is default-constructed.
	/// </summary>
	public int depth
	{
		get { return _depth; }
		set { _depth = value; }
	}
	public SpriteRendererAnchor anchorType
	{
		get { return _anchorType; }
		set { _anchorType = value; }
	}
	public SpriteRenderModeType renderType
	{
		get { return _renderType; }
		set { _renderType = value; }
	}
}
