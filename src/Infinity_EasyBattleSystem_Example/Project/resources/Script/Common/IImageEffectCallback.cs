using UnityEngine;

/// <summary>
/// There is one completion method per effect kind, each taking a CallbackParamData. Implementers
/// need all ten methods even if they use only one effect.
/// </summary>
public interface IImageEffectCallback
{
	// Note: 페이드 완료
	void CompleteFading( CallbackParamData param );

	// Note: 깜빡임 완료
	void CompleteBlinking( CallbackParamData param );
	
	// Note: 줌 완료
	void CompleteZooming( CallbackParamData param );
	
	// Note: 무빙 완료
	void CompleteMoving( CallbackParamData param );
	
	// Note: 회전 완료
	void CompleteRotating( CallbackParamData param );
	
	// Note: 사이즈 변경 완료
	void CompleteScaling( CallbackParamData param );
	
	// Note: 블랙아웃 완료
	void CompleteBlackOut( CallbackParamData param );
	
	// Note: 화이트아웃 완료
	void CompleteWhiteOut( CallbackParamData param );
	
	// Note: 텍스트 엘리베이터 완료
	void CompleteTextElevator( CallbackParamData param );

	// Note: 숫자 엘리베이터 완료
	void CompleteNumberElevator( CallbackParamData param );
}
