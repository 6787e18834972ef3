// Stand-in for the Unity Ads plug-in: the platform base that src/UnityEngine/Advertisements/DeviceInfoEditor.cs fills.
namespace UnityEngine.Advertisements
{
	abstract class DeviceInfoPlatform
	{
		public abstract string name();
	}
}
