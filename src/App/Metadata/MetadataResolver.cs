using System;

namespace App.Metadata
{
	// The decompiler's typeof(): the type each metadata token of the original assembly stands for.
	internal static class MetadataResolver
	{
		public static RuntimeTypeHandle GetTypeHandle(int metadataToken)
		{
			switch (metadataToken)
			{
				case 16777219:
					return typeof(int).TypeHandle;
				case 16777220:
					return typeof(bool).TypeHandle;
				case 16777225:
					return typeof(string).TypeHandle;
				case 16777319:
					return typeof(decimal).TypeHandle;
				case 16777333:
					return typeof(double).TypeHandle;
				case 33554444:
					return typeof(Talranor.UI.Captions).TypeHandle;
			}
			throw new ArgumentOutOfRangeException(nameof(metadataToken));
		}
	}
}
