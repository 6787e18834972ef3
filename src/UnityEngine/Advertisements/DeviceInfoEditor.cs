/*
 * Supplies the fixed platform name "editor" for DeviceInfoPlatform.
 */
using UnityEngine;

namespace UnityEngine.Advertisements
{
    class DeviceInfoEditor : DeviceInfoPlatform
    {
		#region implemented abstract members of DeviceInfoPlatform
		public override string name ()
		{
			return "editor";
		}
		#endregion
	}
}
