// Stand-in for the Unity 4 engine (UnityEngine): QualitySettings, RenderSettings, SystemInfo, Profiler as plain values (this machine's where it has them).
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
	public enum ShadowProjection { CloseFit, StableFit }
	public enum ColorSpace { Uninitialized = -1, Gamma, Linear }
	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum NPOTSupport { None, Restricted, Full }

	public static class QualitySettings
	{
		static int s_level = 5;

		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int vSyncCount = 1, pixelLightCount = 4, antiAliasing, shadowCascades = 4, masterTextureLimit, maxQueuedFrames = 2, particleRaycastBudget = 4096, maximumLODLevel;
		public static float shadowDistance = 150f, lodBias = 2f;
		public static bool softVegetation = true;
		public static AnisotropicFiltering anisotropicFiltering = AnisotropicFiltering.ForceEnable;
		public static ShadowProjection shadowProjection = ShadowProjection.StableFit;
		public static ColorSpace desiredColorSpace = ColorSpace.Gamma;

		public static int GetQualityLevel()
		{
			return s_level;
		}

		/// <summary>
		/// Only the level index changes here: shadowDistance, pixelLightCount and the other fields
		/// keep their values, whereas Unity applies the chosen level's settings to them.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
		{
			s_level = Mathf.Clamp(index, 0, names.Length - 1);
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f), fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static bool fog;
		public static float flareStrength = 1f, fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300f, haloStrength = 0.5f;
		public static FogMode fogMode = FogMode.ExponentialSquared;
	}

	// No graphics device here: its values are those of a null device.
	public static class SystemInfo
	{
		public static string deviceName = Environment.MachineName, deviceModel = "PC", operatingSystem = RuntimeInformation.OSDescription;
		public static string processorType = RuntimeInformation.ProcessArchitecture.ToString();
		public static string deviceUniqueIdentifier = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
		public static DeviceType deviceType = DeviceType.Desktop;
		public static string graphicsDeviceName = "Null Device", graphicsDeviceVendor = "", graphicsDeviceVersion = "NULL 1.0";
		public static int graphicsDeviceID, graphicsDeviceVendorID, graphicsMemorySize, graphicsPixelFillrate = -1, graphicsShaderLevel, maxTextureSize = 4096, supportedRenderTargetCount = 1;
		public static int processorCount = Environment.ProcessorCount, systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
		public static NPOTSupport npotSupport = NPOTSupport.None;
		public static bool supports3DTextures, supportsAccelerometer, supportsComputeShaders, supportsGyroscope, supportsImageEffects, supportsInstancing;
		public static bool supportsLocationService, supportsRenderTextures, supportsShadows, supportsStencil, supportsVertexPrograms, supportsVibration;
	}

	public static class Profiler
	{
		public static bool enableBinaryLog, enabled, supported;
		public static uint usedHeapSize { get { return GetMonoUsedSize(); } }

		static uint U(long v)
		{
			return (uint)Math.Clamp(v, 0, uint.MaxValue);
		}

		public static uint GetMonoHeapSize() { return U(GC.GetGCMemoryInfo().HeapSizeBytes); }
		public static uint GetMonoUsedSize() { return U(GC.GetTotalMemory(false)); }
		public static uint GetTotalAllocatedMemory() { return U(Environment.WorkingSet); }
		public static uint GetTotalReservedMemory() { return U(Environment.WorkingSet + GC.GetGCMemoryInfo().TotalCommittedBytes - GC.GetTotalMemory(false)); }
		public static uint GetTotalUnusedReservedMemory() { return U(GC.GetGCMemoryInfo().TotalCommittedBytes - GC.GetTotalMemory(false)); }
	}
}
