/*
 * Holds build-wide switches. Version, target platform, analytics and free-version flags are
 * compile-time constants. The others are static readonly values fixed when the type is first used,
 * including the device identifier read from SystemInfo.
 */
using UnityEngine;

public sealed class BuildSetting {

    public const string BUNDLE_VERSION			= "1.3.3";

    public const TargetPlatform TARGET_PLATFORM = TargetPlatform.Android_Google;

	public static readonly bool HIDE_PUBLISHER = true;
	public static readonly bool HIDE_GAME_GRADE = false;
	public static readonly bool CHECK_ARM = false;

	public static readonly string	UNIQUE_DEVICE_ID			=  SystemInfo.deviceUniqueIdentifier;

    public const bool               USE_FLURRY 					= false;

    public const bool               FREE_VERSION                = true;
	public static readonly bool		USE_AD_TAPJOY				= true;
    public static readonly bool		USE_AD_ADMOB				= true;


	/// <summary>
	/// Runs after the field initializers, so CHECK_ARM ends with the value assigned here.
	/// </summary>
	static BuildSetting() {
		CHECK_ARM = false;
	}

}
