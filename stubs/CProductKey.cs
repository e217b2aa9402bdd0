// Stand-in for the device licence library (CProductKey), which is not available here.
// It always refuses: every code it returns is empty and no line of license.ini can equal it
// (CTxtFile loads only non-empty lines), so the program runs in its demo mode.
using System;

namespace CProductKey
{
	public class CProductKey
	{
		public string GetDeviceID()
		{
			return String.Empty;
		}

		public string GetLicenseCodePublic(string strDeviceID)
		{
			return String.Empty;
		}

		public string GetLicenseCode(string strDeviceID, int nSoftwareID, int nModuleID)
		{
			return String.Empty;
		}
	}
}
