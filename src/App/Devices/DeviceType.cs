/*
 * Classifies devices as unknown, audio or video, each carrying a Description display label.
 */
using System.ComponentModel;

namespace App.Devices
{
	internal enum DeviceType
	{
		[Description("未知设备")]
		Unknown,
		[Description("音频设备")]
		Audio,
		[Description("视频设备")]
		Video
	}
}
