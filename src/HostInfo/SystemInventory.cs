using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace HostInfo
{
	// The two values the machine id is built from: the first network adapter's MAC and the machine name
	// (WMI, which the ids came from on Windows, is not there on every host).
	internal class SystemInventory
	{
		public string GetFirstInstanceProperty()
		{
			NetworkInterface adapter = NetworkInterface.GetAllNetworkInterfaces()
				.Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length > 0)
				.OrderBy(n => n.Name)
				.FirstOrDefault();
			return adapter == null ? "000000000000" : adapter.GetPhysicalAddress().ToString();
		}

		public string GetFirstQueryValue()
		{
			return Environment.MachineName;
		}
	}
}
