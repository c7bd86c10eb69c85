/*
 * Pairs a device type with a text label. The parameterless constructor starts it at
 * DeviceType.Unknown with an empty label. Both constructors set the fields through the public
 * setters, so the fields are never assigned directly.
 */
using System.Diagnostics;
using App.Devices;

namespace Core.Model
{
	internal class ModeLabel
	{
		public DeviceType GetMode()
		{
			return this.mode;
		}

		public void SetMode(DeviceType mode)
		{
			this.mode = mode;
		}

		public string GetLabel()
		{
			return this.label;
		}

		public void SetLabel(string label)
		{
			this.label = label;
		}

		public ModeLabel() : this(DeviceType.Unknown, string.Empty)
		{
		}

		public ModeLabel(DeviceType mode, string label)
		{
			this.SetMode(mode);
			this.SetLabel(label);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DeviceType mode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string label;
	}
}
