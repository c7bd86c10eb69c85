namespace Language
{
    // The texts and names Collect/Media.cs reads (its Strings.resx was lost).
    internal static class Strings
    {
        public static string LiveBroadcastTime { get { return "ss "; } }
        public static string Prompt { get { return "提示"; } }
        public static string ROIXStart { get { return "x"; } }
        public static string ROIYStart { get { return "y"; } }
        public static string ResourceCenter { get { return "cx"; } }
        public static string ResourceCenterX { get { return "cx"; } }
        public static string ResourceCenterY { get { return "cy"; } }
        public static string SetTimeToDefaultConfirm { get { return "确定按视频时长平均设置各行的开始和结束时间吗?"; } }
        public static string TegmentAdvance { get { return "开始时间"; } }
        public static string TegmentAfter { get { return "结束时间"; } }
        public static string UsualTimeSpan { get { return @"hh\:mm\:ss\.ff"; } }
        public static string VideoFileName { get { return "frames:v 1"; } }
    }
}
