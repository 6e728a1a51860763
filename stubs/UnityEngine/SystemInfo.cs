// Stand-in for Unity's UnityEngine.SystemInfo and DeviceType: a device stand-in answering plain fixed values.
namespace UnityEngine
{
	public enum DeviceType
	{
		Unknown = 0,
		Handheld = 1,
		Console = 2,
		Desktop = 3
	}

	/// <summary>
	/// Every property returns a fixed value in this stub, whatever machine runs it, unlike Unity,
	/// which reports the real device; deviceType, for example, is always Handheld here.
	/// </summary>
	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string deviceName { get { return "Stand-in device"; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static string deviceUniqueIdentifier { get { return "00000000-0000-0000-0000-000000000000"; } }
		public static int graphicsDeviceID { get { return 0; } }
		public static string graphicsDeviceName { get { return "Stand-in graphics"; } }
		public static string graphicsDeviceVendor { get { return "Stand-in"; } }
		public static int graphicsDeviceVendorID { get { return 0; } }
		public static string graphicsDeviceVersion { get { return "Stand-in 1.0"; } }
		public static int graphicsMemorySize { get { return 256; } }
		public static int graphicsPixelFillrate { get { return -1; } }
		public static int graphicsShaderLevel { get { return 20; } }
		public static string operatingSystem { get { return "Stand-in OS"; } }
		public static int processorCount { get { return 1; } }
		public static string processorType { get { return "Stand-in CPU"; } }
		public static int supportedRenderTargetCount { get { return 1; } }
		public static bool supportsAccelerometer { get { return false; } }
		public static bool supportsGyroscope { get { return false; } }
		public static bool supportsImageEffects { get { return false; } }
		public static bool supportsLocationService { get { return false; } }
		public static bool supportsRenderTextures { get { return false; } }
		public static bool supportsShadows { get { return false; } }
		public static bool supportsVertexPrograms { get { return false; } }
		public static bool supportsVibration { get { return false; } }
		public static int systemMemorySize { get { return 1024; } }
	}
}
