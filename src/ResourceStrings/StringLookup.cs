using System.Collections.Generic;

namespace ResourceStrings
{
	// The obfuscator's string table: each text under its offset in the original table.
	// The table itself was lost; its entries are rebuilt from their call sites.
	internal static class StringLookup
	{
		private static readonly Dictionary<int, string> table = new Dictionary<int, string>
		{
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
