/*
 * Holds references to the stage clear records of a StageDataCollection: one prologue entry plus
 * arrays grouped under three prefixes. It can also tear all of them down. The constructor copies
 * each array reference, not its contents, so both objects share the same arrays and records.
 * ReleaseSelf walks every field, calls ReleaseSelf on each non-null record, clears the slots and
 * nulls the fields.
 */
using UnityEngine;

public class StageDataCollectionCopy
{
	public StageClearData _prologue;
	
	public StageClearData[] _ygNormal;
	public StageClearData[] _ygInfinite;
	public StageClearData[] _ygSub5;
	public StageClearData[] _ygSub12;
	
	public StageClearData[] _gdNormal;
	public StageClearData[] _gdInfinite;
	public StageClearData[] _gdSub10;
	
	public StageClearData[] _nfNormal;
	public StageClearData[] _nfInfinite;
	public StageClearData[] _nfSub2;
	public StageClearData[] _nfSub7;
	
	/// <summary>
	/// Because the arrays are shared, a later ReleaseSelf here also empties the slots of the source
	/// collection's arrays, while the source's own fields stay set.
	/// </summary>
	public StageDataCollectionCopy( StageDataCollection data )
	{
		_prologue = data._prologue;
		
		_ygNormal = data._ygNormal;
		_ygInfinite = data._ygInfinite;
		_ygSub5 = data._ygSub5;
		_ygSub12 = data._ygSub12;
		
		_gdNormal = data._gdNormal;
		_gdInfinite = data._gdInfinite;
		_gdSub10 = data._gdSub10;
		
		_nfNormal = data._nfNormal;
		_nfInfinite = data._nfInfinite;
		_nfSub2 = data._nfSub2;
		_nfSub7 = data._nfSub7;
	}
	/// <summary>
	/// Null fields and null entries are skipped, so a second call finds every field null and does
	/// nothing; the source's prologue record is released too, but its _prologue field is not
	/// cleared.
	/// </summary>
	public void ReleaseSelf()
	{
		if( _prologue != null )
		{
			_prologue.ReleaseSelf();
			_prologue = null;
		}
		if( _ygNormal != null )
		{
			// Each entry is released before its slot is nulled; an empty array just gets its field
			// cleared.
			int len = _ygNormal.Length;
			for( int i = 0; i < len; ++ i )
			{
				// Null slots are skipped, so arrays with holes or already partly released arrays
				// pass through without error.
				if( _ygNormal[ i ] != null )
				{
					_ygNormal[ i ].ReleaseSelf();
					_ygNormal[ i ] = null;
				}
			}
			_ygNormal = null;
		}
		if( _ygInfinite != null )
		{
			int len = _ygInfinite.Length;
			for( int i = 0; i < len; ++ i )
			{
				if( _ygInfinite[ i ] != null )
				{
					_ygInfinite[ i ].ReleaseSelf();
					_ygInfinite[ i ] = null;
				}
			}
			_ygInfinite = null;
		}
		if( _ygSub5 != null )
		{
			int len = _ygSub5.Length;
			for( int i = 0; i < len; ++ i )
			{
				if( _ygSub5[ i ] != null )
				{
					_ygSub5[ i ].ReleaseSelf();
					_ygSub5[ i ] = null;
				}
			}
			_ygSub5 = null;
		}
		if( _ygSub12 != null )
		{
			int len = _ygSub12.Length;
			for( int i = 0; i < len; ++ i )
			{
				if( _ygSub12[ i ] != null )
				{
					_ygSub12[ i ].ReleaseSelf();
					_ygSub12[ i ] = null;
				}
			}
			_ygSub12 = null;
		}
		
		if( _gdNormal != null )
		{
			int len = _gdNormal.Length;
			for( int i = 0; i < len; ++ i )
			{
				if( _gdNormal[ i ] != null )
				{
					_gdNormal[ i ].ReleaseSelf();
					_gdNormal[ i ] = null;
				}
			}
			_gdNormal = null;
		}
		if( _gdInfinite != null )
		{
			int len = _gdInfinite.Length;
			for( int i = 0; i < len; ++ i )
			{
				if( _gdInfinite[ i ] != null )
				{
					_gdInfinite[ i ].ReleaseSelf();
					_gdInfinite[ i ] = null;
				}
			}
			_gdInfinite = null;
		}
		if( _gdSub10 != null )
		{
			int len = _gdSub10.Length;
			for( int i = 0; i < len; ++ i )
			{
				if( _gdSub10[ i ] != null )
				{
					_gdSub10[ i ].ReleaseSelf();
					_gdSub10[ i ] = null;
				}
			}
			_gdSub10 = null;
		}
		
		if( _nfNormal != null )
		{
			int len = _nfNormal.Length;
			for( int i = 0; i < len; ++ i )
			{
				if( _nfNormal[ i ] != null )
				{
					_nfNormal[ i ].ReleaseSelf();
					_nfNormal[ i ] = null;
				}
			}
			_nfNormal = null;
		}
		if( _nfInfinite != null )
		{
			int len = _nfInfinite.Length;
			for( int i = 0; i < len; ++ i )
			{
				if( _nfInfinite[ i ] != null )
				{
					_nfInfinite[ i ].ReleaseSelf();
					_nfInfinite[ i ] = null;
				}
			}
			_nfInfinite = null;
		}
		if( _nfSub2 != null )
		{
			int len = _nfSub2.Length;
			for( int i = 0; i < len; ++ i )
			{
				if( _nfSub2[ i ] != null )
				{
					_nfSub2[ i ].ReleaseSelf();
					_nfSub2[ i ] = null;
				}
			}
			_nfSub2 = null;
		}
		// The last array follows the same release-then-null order as every array above it.
		if( _nfSub7 != null )
		{
			int len = _nfSub7.Length;
			for( int i = 0; i < len; ++ i )
			{
				if( _nfSub7[ i ] != null )
				{
					_nfSub7[ i ].ReleaseSelf();
					_nfSub7[ i ] = null;
				}
			}
			_nfSub7 = null;
		} 
	}
}
