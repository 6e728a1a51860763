/*
 * Callback contract for a game-center module: each of five operations (init, score update,
 * achievement update, save upload, save download) reports success with no argument or failure with
 * a string.
 */
using UnityEngine;

public interface GameCenterListener
{
	void OnInitSuccessful();
	void OnInitFailed( string param );
	
	void OnUpdateScoreSuccessful();
	void OnUpdateScoreFailed( string param );
	
	void OnUpdateAchievementSuccessful();
	void OnUpdateAchievementFailed( string param );
	
	void OnUploadSaveDataSuccessful();
	void OnUploadSaveDataFailed( string param );
	
	void OnDownloadSaveDataSuccessful();
	void OnDownloadSaveDataFailed( string param );
}
