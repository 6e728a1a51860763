using System;
using UnityEngine;

public interface ICoroutineProxy
{		
	/// <summary>
	/// The callback target is named by a string, so a renamed method is not checked at compile
	/// time.
	/// </summary>
	void CoroutineProxyCallback( string methodName );
	void CoroutineProxyCallback( string methodName, System.Object paramData );	// Note: 이거 쓰면 파라메터에 object를 넘겨준다.
}
