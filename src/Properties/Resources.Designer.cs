using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Talranor.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[DebuggerNonUserCode]
	public class Resources
	{
		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(null, Resources.resourceMan))
				{
					ResourceManager resourceManager = new ResourceManager("Talranor.Properties.Resources", typeof(Resources).Assembly);
					Resources.resourceMan = resourceManager;
				}
				return Resources.resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get
			{
				return Resources.resourceCulture;
			}
			set
			{
				Resources.resourceCulture = value;
			}
		}

		public static Bitmap DoIcon
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-286603341 ^ -286622885), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Back
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(1718612772 ^ 1718570964), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Bmp
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(95330035 ^ 95298063), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Bottom0
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(~-202139236 ^ 202169189), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Box
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-1991502632 << 4 ^ -1799229288), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Cancel
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(unchecked(-547915729 + -886972478) ^ -1434850605), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Close
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(95330035 ^ 95298497), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Copy
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-371641701 ^ -371617829), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Cut
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(unchecked(1340068760 - -2143500759) ^ -811356125), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Delete
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(2057026309 >> 1 ^ 1028481236), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Eraser
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(1005827558 ^ 1005783168), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Excel
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(436705053 << 1 ^ 873435980), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Exit
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(unchecked(-1170216127 + 888040294) ^ -282137821), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Exployer
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-843589129 >> 4 ^ -52707313), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Fill
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-26233970 ^ -26276310), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Filter
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(1005827558 ^ 1005783126), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Find
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-26233970 ^ -26276274), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap ForeColor
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-2126386106 ^ -2126425718), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Form
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(unchecked(-(255210411)) ^ -255233609), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Front
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(1557602951 ^ 1557634921), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap TALRANOR
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(1859282575 ^ 1859312499), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Graph
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(1982243965 << 5 ^ -992726612), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Gateway64
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(948348110 ^ 948312788), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Hand
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(1428984116 << 4 ^ 1388948838), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Height0
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(1996421492 ^ 1996375878), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Left0
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(948348110 ^ 948312714), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap MaxHeight
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(1996421492 ^ 1996375846), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap MaxWidth
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(unchecked(-159671270 - 1025345620) ^ -1184977490), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap MinHeight
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-398642867 ^ -640457948 ^ 837741589), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap MinWidth
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(1563438798 ^ 1563463772), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Modify
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(unchecked(-547915729 + -886972478) ^ -1434850985), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap New
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(unchecked(-(-1130661606)) ^ 1130641488), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Ok
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(~-1105377592 ^ 1105332215), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Open
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-850085727 ^ -850131351), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Paint
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(~1485116132 ^ -1485155377), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap PASTE
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-873864238 ^ 1030908785 ^ -157600191), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Pen
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-1991502632 << 4 ^ -1799228560), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap AltPen
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(902862492 ^ 1721412449 ^ 1397392135), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Preview
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-1350060118 ^ -1350104916), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Print
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-1292912344 >> 3 ^ -161658819), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Redo
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-389299027 ^ -389317749), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Right0
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-251943439 ^ -251979069), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Save
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-850085727 ^ -850130973), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Table
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(unchecked(-(-327853146)) ^ 327818004), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Top0
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(939033476 ^ -2136864263 ^ -1218824927), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Undo
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(1381588040 ^ 1381622560), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap UnLock
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(1381588040 ^ 1381622588), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap Width0
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(-843589129 >> 4 ^ -52706789), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap zoomin
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(unchecked(1340068760 - -2143500759) ^ -811355397), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		public static Bitmap zoomout
		{
			get
			{
				object @object = Resources.ResourceManager.GetObject(ResourceStrings.StringLookup.GetString(unchecked(-(1323542429)) ^ -1323505721), Resources.resourceCulture);
				return (Bitmap)@object;
			}
		}

		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;
	}
}
