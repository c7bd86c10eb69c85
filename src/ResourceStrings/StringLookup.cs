using System.Collections.Generic;

namespace ResourceStrings
{
	// The obfuscator's string table: each text under its offset in the original table.
	// The table itself was lost; its entries are rebuilt from their call sites.
	internal static class StringLookup
	{
		private static readonly Dictionary<int, string> table = new Dictionary<int, string>
		{
			{ 266, "=" },
			{ 1678, "A" },
			{ 2884, "\"" },
			{ 3090, ".wav" },
			{ 3332, " " },
			{ 44228, " -c:a " },
			{ 44244, " -s " },
			{ 44348, "q" },
			{ 48360, "Do" },
			{ 48368, "Back" },
			{ 48380, "Bmp" },
			{ 48390, "Bottom0" },
			{ 48408, "Box" },
			{ 48418, "Cancel" },
			{ 48434, "Close" },
			{ 48448, "Copy" },
			{ 48460, "Cut" },
			{ 48470, "Delete" },
			{ 48486, "Eraser" },
			{ 48502, "Excel" },
			{ 48516, "Exit" },
			{ 48528, "Exployer" },
			{ 48548, "Fill" },
			{ 48560, "Filter" },
			{ 48576, "Find" },
			{ 48588, "ForeColor" },
			{ 48610, "Form" },
			{ 48622, "Front" },
			{ 48636, "TALRAN" },
			{ 48652, "Graph" },
			{ 48666, "Gate" },
			{ 48678, "Hand" },
			{ 48690, "Height0" },
			{ 48708, "Left0" },
			{ 48722, "MaxHeight" },
			{ 48744, "MaxWidth" },
			{ 48764, "MinHeight" },
			{ 48786, "MinWidth" },
			{ 48806, "Modify" },
			{ 48822, "New" },
			{ 48832, "Ok" },
			{ 48840, "Open" },
			{ 48852, "Paint" },
			{ 48866, "PASTE" },
			{ 48880, "Pen" },
			{ 48890, "AltP" },
			{ 48902, "Preview" },
			{ 48920, "Print" },
			{ 48934, "Redo" },
			{ 48946, "Right0" },
			{ 48962, "Save" },
			{ 48974, "Table" },
			{ 48988, "Top0" },
			{ 49000, "Undo" },
			{ 49012, "UnLock" },
			{ 49028, "Width0" },
			{ 49044, "zoomin" },
			{ 49060, "zoomout" },
			{ 49276, "{0:yyyyMMddHHmmss}.mp4" },
			{ 49368, "\":audio=\"" },
			{ 49390, "{0} -r {1}" },
			{ 49458, "\" -f gdigrab -i desktop" },
			{ 60080, "[dshow" },
			{ 60096, "(video)" },
			{ 60114, "(audio)" },
			{ 60132, "] \"" },
			{ 60142, "\" (" },
			{ 60152, "pixel_format=" },
			{ 60182, "max s" },
			{ 60196, "fps" },
			{ 60206, "aac" },
			{ 60216, "mp3" },
			{ 60226, "ac3" },
		};

		public static string Get(int offset)
		{
			return table[offset];
		}

		public static string GetString(int offset)
		{
			return table[offset];
		}

		public static string m7NilGmMVs(int offset)
		{
			return table[offset];
		}
	}
}
