/*
 * Gates Unity console output behind static switches: Log, Warning and Error each print only when
 * their own flag is set, and L prints only when m_CalredexLogView is set.
 */
using UnityEngine;

public sealed class CRLog
{
	public static bool normalLogPrint		= false;
	public static bool warningLogPrint	= false;
	public static bool errorLogPrint		= false;

	/// <summary>
	/// Setting writes all three flags at once; reading returns true only when all three are set, so
	/// any mix reads as false.
	/// </summary>
	public static bool allLogPrint	
	{
		set
		{
			normalLogPrint	= value;
			warningLogPrint	= value;
			errorLogPrint	= value;
		}

		get
		{
			if( normalLogPrint && warningLogPrint && errorLogPrint )
			{
				return true;
			}

			return false;
		}
	}

	public static bool m_CalredexLogView = false;

	public static void L(string msg)
	{
		if( m_CalredexLogView )
			Debug.Log(msg);
	}
	
	public static void Log(string msg)
	{
		if( normalLogPrint ) Debug.Log( msg );
	}

	public static void Warning(string msg)
	{
		if( warningLogPrint ) Debug.LogWarning( msg );
	}

	public static void Error(string msg)
	{
		if( errorLogPrint ) Debug.LogError( msg );
	}
}
