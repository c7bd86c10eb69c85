/*
 * Turns the speech in a video into timed caption rows and writes them into a new copy of the
 * video. Opening a file loads it into the embedded player and probes it with an external ffmpeg
 * process for width, height and length. Recognition extracts the audio with ffmpeg, splits long
 * audio into 240-second pieces and sends each piece to the SpeechTranscriber. Each piece's start
 * and end times are shifted by the piece's offset before its rows reach captionTable, and the text
 * can then be translated row by row. Burning writes the rows to a numbered, timed text file and
 * runs ffmpeg with the font and colour picked on btnFont. The Load handler builds every table,
 * binding and enabled flag that these later steps rely on.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using AxWMPLib;
using Talranor.BLL;
using Talranor.Properties;
using VoiceTranscription;
using AppStartup;
using SqliteStorage;
using Gradients;
using SpeechTranslationConfig;
using SystemInventory = HostInfo.SystemInventory;
using StringLookup = ResourceStrings.StringLookup;
using MetadataResolver = App.Metadata.MetadataResolver;

namespace Talranor.UI
{
	/// <summary>
	/// The fields below are designer controls; the working state (tool paths, video metrics, the
	/// three DataTables and the helpers) is declared at the end of the class.
	/// </summary>
	public class Captions : Form
	{
		/// <summary>
		/// Maximum characters per caption line when burning. Designer range is 10 to 10000 with a
		/// default of 20, and WordQaun recomputes it from the video width.
		/// </summary>
		private NumericUpDown numLineLength;
		private Button btnFontColor;
		private ComboBox cboSourceLanguage;
		/// <summary>
		/// Its value is passed as text to StartConversationTranscription. Designer range is 20 to
		/// 5000 in steps of 100, with a default of 200.
		/// </summary>
		private NumericUpDown numSegmentSilence;
		private Label lblLanguage;
		/// <summary>
		/// Besides opening the font dialog, this button stores the chosen subtitle font and colour
		/// in its own Font and ForeColor, which the burn step reads back. Load also places the
		/// media player just below it.
		/// </summary>
		private Button btnFont;
		private Button btnRecognize;
		private Label lblLineLength;
		private Label lblSilence;
		private Label lblVideoInfo;
		private TextBox txtOutputFolder;
		private Button btnOpenVideo;
		private TextBox txtVideoFile;
		private Label lblVideoFile;
		private Button btnBurnSubtitles;
		private Label lblOutputFolder;
		private MenuStrip menuStrip;
		private ToolStripMenuItem mnuFile;
		private ToolStripMenuItem mnuExit;
		private ToolStripMenuItem mnuHelp;
		private ToolStripMenuItem mnuRegister;
		private ToolStripMenuItem mnuAbout;
		private AxWindowsMediaPlayer mediaPlayer;
		private Button btnToggleGrid;
		/// <summary>
		/// Busy indicator, shown while recognition or burning blocks the UI thread.
		/// </summary>
		private Label lblBusy;
		private ComboBox cboTargetLanguage;
		private Label lblTranslate;
		private ContextMenuStrip gridMenu;
		private ToolStripMenuItem mnuInsertRow;
		private ToolStripMenuItem mnuAddRow;
		private ToolStripMenuItem mnuDeleteRow;
		private ToolStripMenuItem mnuClearRows;
		private Label lblOutputFile;
		private Button btnPlayOutput;
		private TextBox txtOutputFile;
		private Button btnSelectFolder;
		private Button btnImportText;
		/// <summary>
		/// Bound to captionTable in Load: column 0 is the start time, column 1 the end time, column
		/// 2 the caption text.
		/// </summary>
		private DDataGrid gridCaptions;
		private IContainer components = null;

		/// <summary>
		/// InitializeComponent must run first so that every control exists before the finished form
		/// is passed to Media.MendNumbers.
		/// </summary>
		public Captions()
		{
			this.InitializeComponent();
			Media.MendNumbers(this);
		}

		/// <summary>
		/// Reads stored values from the local database, sets the enabled state in settings, then
		/// lays out the player and grid and fills the three tables. The database queries assume at
		/// least one row comes back; Rows[0] throws on an empty result.
		/// </summary>
		private void Captions_Load(object a, EventArgs b)
		{
			this.settings.SetSpeechKey(StringLookup.GetString(661944070 ^ 661942532));
			// The parameter file and the database must exist before the query below reads its
			// first row.
			new StartupChecker().LoadParameterFile();
			new SqliteDatabase().CreateDatabaseIfMissing();
			// Starts disabled. Only the branches below switch it back on.
			this.settings.SetIsEnabled(false);
			// End of the elapsed-time window, compared further down with the start time read from
			// the database.
			this.settings.SetEndTime(this.dataHelper.GetNetworkTime());
			DataTable dataTable = new SqliteDatabase().GetDataTable(StringLookup.GetString(436705053 << 1 ^ 873408560), null);
			// Every stored value is passed through DecryptText, with GetTranslationTimeoutSeconds
			// as its second argument.
			this.settings.SetStartTime(Convert.ToDateTime(this.dataHelper.DecryptText(dataTable.Rows[0][StringLookup.GetString(-657633544 ^ -657635126)].ToString(), this.settings.GetTranslationTimeoutSeconds())));
			this.settings.SetSourceLanguage(this.dataHelper.DecryptText(dataTable.Rows[0][StringLookup.GetString(~1485116132 ^ -1485116633)].ToString(), this.settings.GetTranslationTimeoutSeconds()));
			// The trimmed value must be exactly 29 characters long in both conditions below.
			string hardId = this.dataHelper.DecryptText(dataTable.Rows[0][StringLookup.GetString(1485480013 << 1 ^ -1324005674)].ToString(), this.settings.GetTranslationTimeoutSeconds()).Trim();
			this.settings.SetVoiceName(hardId);
			SystemInventory systemInventory = new SystemInventory();
			// Two values from SystemInventory, each trimmed and joined by a lookup string. The
			// result is compared further down with the decrypted source-language value.
			this.settings.SetTargetLanguage(systemInventory.GetFirstInstanceProperty().Trim() + StringLookup.GetString(unchecked(2070619872 + 1216930986) ^ -1007415852) + systemInventory.GetFirstQueryValue().Trim());
			string text = this.dataHelper.DecryptText(dataTable.Rows[0][StringLookup.GetString(62866640 ^ -141428734 ^ -198264138)].ToString(), this.settings.GetTranslationTimeoutSeconds()).Trim();
			string item = text;
			// Substring(0, 1) needs a non-empty speech key. If its first character equals neither
			// lookup string, that character replaces the value searched for in text.
			if (this.settings.GetSpeechKey().Substring(0, 1) != StringLookup.GetString(1439861937 ^ 1439861445) && this.settings.GetSpeechKey().Substring(0, 1) != StringLookup.GetString(-1491417251 >> 2 ^ -372852819))
			{
				item = this.settings.GetSpeechKey().Substring(0, 1);
			}
			// All three tests must pass: text contains item, hardId is 29 characters long, and the
			// two trimmed language values are equal. On success the Help menu shows only the item
			// whose text matches the lookup string.
			if (text.IndexOf(item) >= 0 && hardId.Length == 29 && this.settings.GetSourceLanguage().Trim() == this.settings.GetTargetLanguage().Trim())
			{
				this.settings.SetIsEnabled(true);
				foreach (ToolStripItem toolStripItem in this.mnuHelp.DropDownItems)
				{
					if (toolStripItem.Text == StringLookup.GetString(1511974463 >> 1 ^ 755987871))
					{
						toolStripItem.Visible = true;
					}
					else
					{
						toolStripItem.Visible = false;
					}
				}
			}
			else
			{
				// When that test fails, part of the title is replaced and the day count decides
				// instead.
				base.Text = base.Text.Replace(StringLookup.GetString(-613091529 ^ -613092935), StringLookup.GetString(-1037144480 ^ -1037145868));
				// Whole days between start and end. For example, a start on the 1st and an end on
				// the 31st give 30 days and stay enabled, while 31 or more days disable.
				if ((this.settings.GetEndTime() - this.settings.GetStartTime()).Days <= 30)
				{
					this.settings.SetIsEnabled(true);
				}
				else
				{
					this.settings.SetIsEnabled(false);
					// Same test as above, except that the language values differ. In that case
					// another lookup string is added to the title.
					if (text.IndexOf(item) >= 0 && hardId.Length == 29 && this.settings.GetSourceLanguage().Trim() != this.settings.GetTargetLanguage().Trim())
					{
						base.Text += StringLookup.GetString(unchecked(972119786 + -524314662) ^ 447803486);
					}
				}
			}
			// The final title is stored in settings, and the form's Tag keeps a copy.
			this.settings.SetSpeechTimeoutSeconds(base.Text);
			base.Tag = base.Text;
			// The player sits 5 pixels below btnFont and fills the rest of the client area, less 8
			// pixels of width.
			this.mediaPlayer.Top = this.btnFont.Top + this.btnFont.Height + 5;
			this.mediaPlayer.Size = new Size(base.ClientSize.Width - 8, base.ClientSize.Height - this.mediaPlayer.Top);
			// Three caption columns, all of the type resolved through MetadataResolver. Code
			// elsewhere indexes them by position (0 start, 1 end, 2 text), so their order must not
			// change.
			this.captionTable.Columns.AddRange(new DataColumn[]
			{
				new DataColumn(StringLookup.GetString(unchecked(-(255210411)) ^ -255210759), Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(16777225)))
			});
			this.captionTable.Columns.AddRange(new DataColumn[]
			{
				new DataColumn(StringLookup.GetString(-415644140 ^ -415645522), Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(16777225)))
			});
			this.captionTable.Columns.AddRange(new DataColumn[]
			{
				new DataColumn(StringLookup.GetString(unchecked(537208697 + 1051527463) ^ 1588737640), Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(16777225)))
			});
			this.gridCaptions.DataSource = this.captionTable;
			this.gridCaptions.Columns[0].HeaderText = StringLookup.GetString(-1991502632 << 4 ^ -1799271596);
			this.gridCaptions.Columns[1].HeaderText = StringLookup.GetString(~1485116132 ^ -1485116421);
			this.gridCaptions.Columns[2].HeaderText = StringLookup.GetString(unchecked(-(1717301458)) ^ -1717302846);
			// The two time columns are 80 pixels each, which is where the 160 below comes from.
			this.gridCaptions.Columns[0].Width = 80;
			this.gridCaptions.Columns[1].Width = 80;
			this.gridCaptions.Columns[2].Width = 680;
			this.gridCaptions.Location = this.mediaPlayer.Location;
			this.gridCaptions.Size = this.mediaPlayer.Size;
			this.gridCaptions.Height = base.ClientSize.Height - this.gridCaptions.Top;
			// The text column takes what remains after the row header, both time columns and 24
			// spare pixels. For example, a grid width of 794 with a 24-pixel row header gives 794
			// - 24 - 160 - 24 = 586.
			this.gridCaptions.Columns[2].Width = this.gridCaptions.Width - this.gridCaptions.RowHeadersWidth - 160 - 24;
			this.gridCaptions.ShowIndex();
			// Nine source languages with three columns each. Display and value members bind to two
			// of them, and TranslateCaptions reads column 2 of the selected row.
			this.sourceLanguageTable.Columns.Add(StringLookup.GetString(~-760027744 ^ 760028331), Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(16777225)));
			this.sourceLanguageTable.Columns.Add(StringLookup.GetString(unchecked(-(-1130661606)) ^ 1130660326), Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(16777225)));
			this.sourceLanguageTable.Columns.Add(StringLookup.GetString(-251943439 ^ -251944219), Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(16777225)));
			this.sourceLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(803583582 ^ 803582332),
				StringLookup.GetString(1439861937 ^ 1439861663),
				StringLookup.GetString(1005827558 ^ 1005826778)
			});
			this.sourceLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(-119060340 ^ -1935830797 ^ 1954209595),
				StringLookup.GetString(1112318318 << 3 ^ 308612128),
				StringLookup.GetString(-1897745286 ^ -1897745594)
			});
			this.sourceLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(~-591761676 ^ 591763051),
				StringLookup.GetString(842144418 ^ 842145226),
				StringLookup.GetString(unchecked(-(255210411)) ^ -255210717)
			});
			this.sourceLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(-1854818326 << 5 ^ 775354942),
				StringLookup.GetString(1511974463 >> 1 ^ 755987609),
				StringLookup.GetString(62866640 ^ -141428734 ^ -198263994)
			});
			this.sourceLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(-558377065 ^ -558378997),
				StringLookup.GetString(1144559951 ^ 1144561387),
				StringLookup.GetString(811053438 ^ 811054796)
			});
			this.sourceLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(-660824440 ^ -660825804),
				StringLookup.GetString(unchecked(-(1717301458)) ^ -1717303062),
				StringLookup.GetString(95330035 ^ 95328545)
			});
			this.sourceLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(-1897745286 ^ -1897745498),
				StringLookup.GetString(unchecked(-(1631185164)) ^ -1631186660),
				StringLookup.GetString(826729175 ^ 826729761)
			});
			this.sourceLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(-659009556 ^ -659011604),
				StringLookup.GetString(~-1725528795 ^ 1725526742),
				StringLookup.GetString(unchecked(-(-894236914)) ^ 894234856)
			});
			this.sourceLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(1560120181 ^ 1560118103),
				StringLookup.GetString(unchecked(1340068760 - -2143500759) ^ -811399867),
				StringLookup.GetString(~-202139236 ^ 202141257)
			});
			// Drops the four designer-added items so that only the bound table supplies entries.
			this.cboSourceLanguage.Items.Clear();
			this.cboSourceLanguage.DataSource = this.sourceLanguageTable;
			this.cboSourceLanguage.DisplayMember = StringLookup.GetString(-251943439 ^ -251944187);
			this.cboSourceLanguage.ValueMember = StringLookup.GetString(576929367 >> 4 ^ 36058341);
			this.cboSourceLanguage.SelectedIndex = 0;
			// Target languages with four columns. TranslateCaptions reads column 2 of the selected
			// row as the target code.
			this.targetLanguageTable.Columns.Add(StringLookup.GetString(unchecked(1901393228 + 159111818) ^ 2060503330), Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(16777225)));
			this.targetLanguageTable.Columns.Add(StringLookup.GetString(2057026309 >> 1 ^ 1028512386), Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(16777225)));
			this.targetLanguageTable.Columns.Add(StringLookup.GetString(-850085727 ^ -850087789), Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(16777225)));
			this.targetLanguageTable.Columns.Add(StringLookup.GetString(-613091529 ^ -613089417), Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(16777225)));
			// Row 0 has empty codes. Both the recognition path and TranslateCaptions treat
			// SelectedIndex 0 as "do not translate".
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(1982243965 << 5 ^ -992704528),
				"",
				"",
				""
			});
			this.targetLanguageTable.Rows.Add(unchecked(new object[]
			{
				StringLookup.GetString(537208697 + 1051527463 ^ 1588737922),
				StringLookup.GetString(-2014577752 ^ -2014579726),
				StringLookup.GetString(62866640 ^ -141428734 ^ -198263826),
				StringLookup.GetString(1339617338 + 524807399 ^ 1864422733)
			}));
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(1820043763 ^ -2121545372 ^ -303011605),
				StringLookup.GetString(~-1118067699 ^ 1118065530),
				StringLookup.GetString(-371641701 ^ -371639799),
				StringLookup.GetString(unchecked(-(-1130661606)) ^ 1130663562)
			});
			this.targetLanguageTable.Rows.Add(unchecked(new object[]
			{
				StringLookup.GetString(-(1717301458) ^ -1717303374),
				StringLookup.GetString(-970840571 + 265416676 ^ -705424683),
				StringLookup.GetString(-1357926158 + -778216377 ^ -2136144495),
				StringLookup.GetString(-143862685 ^ -143860527)
			}));
			this.targetLanguageTable.Rows.Add(unchecked(new object[]
			{
				StringLookup.GetString(-850085727 ^ -850083867),
				StringLookup.GetString(-(-1130661606) ^ 1130663460),
				StringLookup.GetString(~1485116132 ^ -1485117991),
				StringLookup.GetString(537208697 + 1051527463 ^ 1588738252)
			}));
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(~181498274 ^ -181499587),
				StringLookup.GetString(1439861937 ^ 1439861703),
				StringLookup.GetString(1381588040 ^ 1381587774),
				StringLookup.GetString(-1350060118 ^ -1350061860)
			});
			this.targetLanguageTable.Rows.Add(unchecked(new object[]
			{
				StringLookup.GetString(-1255225231 ^ -1255223537),
				StringLookup.GetString(1557602951 ^ 1557604939),
				StringLookup.GetString(-1357926158 + -778216377 ^ -2136143187),
				StringLookup.GetString(-(1631185164) ^ -1631186592)
			}));
			this.targetLanguageTable.Rows.Add(unchecked(new object[]
			{
				StringLookup.GetString(948348110 ^ 948347730),
				StringLookup.GetString(1892787074 + -815267202 ^ 1077522132),
				StringLookup.GetString(1112318318 << 3 ^ 308612290),
				StringLookup.GetString(-1357926158 + -778216377 ^ -2136143221)
			}));
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(62866640 ^ -141428734 ^ -198263954),
				StringLookup.GetString(1833002233 ^ 1833004069),
				StringLookup.GetString(unchecked(972119786 + -524314662) ^ 447803670),
				StringLookup.GetString(1898400519 ^ 1898400981)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(~-1725528795 ^ 1725529350),
				StringLookup.GetString(unchecked(-(-327853146)) ^ 327855294),
				StringLookup.GetString(661944070 ^ 661942512),
				StringLookup.GetString(2073619321 ^ 2073619599)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(1484654652 ^ 1484652604),
				StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006717724),
				StringLookup.GetString(2105582126 ^ 245213292 ^ 1931280984),
				StringLookup.GetString(-119060340 ^ -1935830797 ^ 1954205797)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(103043497 ^ 103045515),
				StringLookup.GetString(1228700439 ^ 1228698429),
				StringLookup.GetString(811053438 ^ 811055444),
				StringLookup.GetString(1005827558 ^ 1005829580)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(unchecked(1340068760 - -2143500759) ^ -811399805),
				StringLookup.GetString(1996421492 ^ 1996419458),
				StringLookup.GetString(-1589125145 << 4 ^ 343799430),
				StringLookup.GetString(-371641701 ^ -371639699)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(unchecked(-(-1399543877)) ^ 1399541947),
				StringLookup.GetString(1184638376 ^ 1184640162),
				StringLookup.GetString(-2014577752 ^ -2014580062),
				StringLookup.GetString(-660824440 ^ -660826238)
			});
			this.targetLanguageTable.Rows.Add(unchecked(new object[]
			{
				StringLookup.GetString(781496420 ^ 781498742),
				StringLookup.GetString(1547394971 + 319222046 ^ 1866619299),
				StringLookup.GetString(-(-894236914) ^ 894235112),
				StringLookup.GetString(-1376731581 ^ 574979287 ^ -1883911282)
			}));
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(1560120181 ^ 1560117847),
				StringLookup.GetString(-1208871852 >> 6 ^ -18890371),
				StringLookup.GetString(803583582 ^ 803585898),
				StringLookup.GetString(unchecked(972119786 + -524314662) ^ 447807472)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(1228700439 ^ 1228698153),
				StringLookup.GetString(-1208871852 >> 6 ^ -18890469),
				StringLookup.GetString(135369021 ^ 135370863),
				StringLookup.GetString(-116705510 >> 3 ^ -14585935)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(unchecked(1372612501 + -946830584) ^ 425780161),
				StringLookup.GetString(-765056961 ^ -765058727),
				StringLookup.GetString(1557602951 ^ 1557605345),
				StringLookup.GetString(-26233970 ^ -26232088)
			});
			this.targetLanguageTable.Rows.Add(unchecked(new object[]
			{
				StringLookup.GetString(-(255210411) ^ -255212229),
				StringLookup.GetString(1958951015 ^ 584654481 ^ 1444556672),
				StringLookup.GetString(1493286819 ^ 1493284565),
				StringLookup.GetString(972119786 + -524314662 ^ 447807410)
			}));
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(948348110 ^ 948350384),
				StringLookup.GetString(1596620413 ^ 1596618743),
				StringLookup.GetString(939033476 ^ -2136864263 ^ -1218804745)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(1698760291 ^ 1698762737),
				StringLookup.GetString(-679265323 ^ -49662990 ^ 713621947),
				StringLookup.GetString(-843589129 >> 4 ^ -52726725),
				StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817815958)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(1957266983 ^ 1957269385),
				StringLookup.GetString(-679265323 ^ -49662990 ^ 713621919),
				StringLookup.GetString(unchecked(-(-866381218)) ^ 866378778),
				StringLookup.GetString(1511974463 >> 1 ^ 755989159)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(unchecked(-(-866381218)) ^ 866378850),
				StringLookup.GetString(-461661875 ^ -461664125),
				StringLookup.GetString(-1964128796 ^ -1964127182),
				StringLookup.GetString(-558377065 ^ -558375359)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(~-202139236 ^ 202141571),
				StringLookup.GetString(-1941087447 ^ -1941089331),
				StringLookup.GetString(unchecked(-727666884 - -1387466982) ^ 659802572),
				StringLookup.GetString(~-1118067699 ^ 1118065180)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(unchecked(1372612501 + -946830584) ^ 425780069),
				StringLookup.GetString(~-1231043404 ^ 1231040841),
				StringLookup.GetString(1833002233 ^ 1833004787),
				StringLookup.GetString(-1281668720 ^ -1419162496 ^ 418516762)
			});
			this.targetLanguageTable.Rows.Add(unchecked(new object[]
			{
				StringLookup.GetString(1892787074 + -815267202 ^ 1077521428),
				StringLookup.GetString(537208697 + 1051527463 ^ 1588738750),
				StringLookup.GetString(~-202139236 ^ 202140741),
				StringLookup.GetString(826729175 ^ 826730737)
			}));
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(1563438798 ^ 1563436286),
				StringLookup.GetString(1493286819 ^ 1493284249),
				StringLookup.GetString(unchecked(1339617338 + 524807399) ^ 1864423195),
				StringLookup.GetString(-415644140 ^ -415642578)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(-251943439 ^ -251940941),
				StringLookup.GetString(-1491417251 >> 2 ^ -372851833),
				StringLookup.GetString(-398642867 ^ -640457948 ^ 837703729),
				StringLookup.GetString(1996421492 ^ 1996419884)
			});
			this.targetLanguageTable.Rows.Add(new object[]
			{
				StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817816190),
				StringLookup.GetString(-1255225231 ^ -1255226877),
				StringLookup.GetString(436705053 << 1 ^ 873407552),
				StringLookup.GetString(-461661875 ^ -461663433)
			});
			this.cboTargetLanguage.DataSource = this.targetLanguageTable;
			this.cboTargetLanguage.DisplayMember = StringLookup.GetString(472286411 ^ 472285759);
			this.cboTargetLanguage.ValueMember = StringLookup.GetString(-1687297609 ^ -1687296329);
			this.cboTargetLanguage.SelectedIndex = 0;
			// Centres the busy label horizontally at half the form's height, above the other
			// controls.
			this.lblBusy.Location = new Point((base.Width - this.lblBusy.Width) / 2, base.Height / 2);
			this.lblBusy.BringToFront();
		}

		/// <summary>
		/// Loads the chosen video into the player and resets the stored metrics to 0. Only files
		/// with one of the four listed extensions are probed, so any other file keeps zero width,
		/// height and length.
		/// </summary>
		private void btnOpenVideo_Click(object a, EventArgs b)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = StringLookup.GetString(-1091400286 << 6 ^ -1130143228);
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.mediaPlayer.URL = openFileDialog.FileName;
				this.videoFile = openFileDialog.FileName;
				this.txtVideoFile.Text = this.videoFile;
				this.lblVideoInfo.Text = "";
				this.videoWidth = 0;
				this.videoHeight = 0;
				this.videoSeconds = 0;
				if (Path.GetExtension(this.videoFile).ToLower() == StringLookup.GetString(-1941031427 << 2 ^ 825810184) || Path.GetExtension(this.videoFile).ToLower() == StringLookup.GetString(1144559951 ^ 1144558151) || Path.GetExtension(this.videoFile).ToLower() == StringLookup.GetString(1698760291 ^ 1698762103) || Path.GetExtension(this.videoFile).ToLower() == StringLookup.GetString(661944070 ^ 661945382))
				{
					int[] videoSize = this.GetVideoSize(this.videoFile);
					this.videoWidth = videoSize[0];
					this.videoHeight = videoSize[1];
					this.videoSeconds = videoSize[2];
					// Shows width, height and seconds, joined by lookup separators.
					this.lblVideoInfo.Text = videoSize[0].ToString() + StringLookup.GetString(unchecked(2070619872 + 1216930986) ^ -1007419226) + videoSize[1].ToString() + StringLookup.GetString(-1941031427 << 2 ^ 825810136) + videoSize[2].ToString();
					// Recomputes the line length for the new width. DoEvents lets the labels
					// repaint before the handler returns.
					this.WordQaun();
					Application.DoEvents();
				}
			}
		}

		/// <summary>
		/// Sizes caption lines to the video: (videoWidth - 40) / (2 × the measured width of a
		/// lookup string in btnFont's font), in integer division, then clamped to the control's
		/// range. For example, a width of 1280 and a measured width of 20 give 1240 / 40 = 31. A
		/// width of 0 gives a negative number, which clamps to the minimum of 10.
		/// </summary>
		public void WordQaun()
		{
			Label label = new Label();
			label.Font = this.btnFont.Font;
			// The label only exists so a Graphics object can measure text in the chosen font.
			Graphics graphics = label.CreateGraphics();
			this.numLineLength.Value = Math.Max(this.numLineLength.Minimum, Math.Min(this.numLineLength.Maximum, (decimal)((this.videoWidth - 40) / (2 * (int)graphics.MeasureString(StringLookup.GetString(-843589129 >> 4 ^ -52726099), label.Font).Width))));
		}

		/// <summary>
		/// Returns [width, height, whole seconds], with 0 in any slot that could not be read. It
		/// runs ffmpeg on the file and parses only the error stream, where the handler accumulates
		/// every line.
		/// </summary>
		public int[] GetVideoSize(string videoPath)
		{
			int[] array = new int[3];
			array[0] = 0;
			array[1] = 0;
			array[2] = 0;
			int num = 0;
			int num2 = 0;
			string output = "";
			try
			{
				Process process = new Process();
				process.StartInfo.FileName = this.ffmpegPath;
				process.StartInfo.Arguments = StringLookup.GetString(-679265323 ^ -49662990 ^ 713622303) + videoPath + StringLookup.GetString(1975706706 ^ 1975709462);
				process.StartInfo.UseShellExecute = false;
				process.StartInfo.RedirectStandardOutput = true;
				process.StartInfo.RedirectStandardError = true;
				process.StartInfo.CreateNoWindow = true;
				// Only standard error is collected. Standard output is redirected but never read.
				process.ErrorDataReceived += (sender, e) => { output += e.Data; };
				process.Start();
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();
				// WaitForExit with no timeout also waits for the asynchronous error reader to
				// finish, so output is complete before parsing.
				process.WaitForExit();
				process.Close();
			}
			catch
			{
			}
			// Groups 1 and 2 of the lookup pattern are parsed as width and height.
			Match match = new Regex(StringLookup.GetString(135369021 ^ 135371383), RegexOptions.Compiled).Match(output);
			if (match.Success)
			{
				num = int.Parse(match.Groups[1].Value);
				num2 = int.Parse(match.Groups[2].Value);
			}
			array[0] = num;
			array[1] = num2;
			// Takes the text after a lookup marker, with the length of another lookup string, and
			// tries to parse it as a TimeSpan. For example, "00:01:30.50" gives TotalSeconds 90.5,
			// truncated to 90.
			string text = output.Substring(output.IndexOf(StringLookup.GetString(1767058813 ^ 1767056905)) + StringLookup.GetString(unchecked(1340068760 - -2143500759) ^ -811399653).Length, StringLookup.GetString(unchecked(-(-894236914)) ^ 894235518).Length);
			int num3 = 0;
			TimeSpan timeSpan;
			if (TimeSpan.TryParse(text, out timeSpan))
			{
				num3 = (int)timeSpan.TotalSeconds;
			}
			array[2] = num3;
			return array;
		}

		/// <summary>
		/// After closing, forces a garbage collection and waits for finalizers before disposing the
		/// form.
		/// </summary>
		private void Captions_FormClosed(object a, FormClosedEventArgs b)
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			base.Dispose();
			this.Close();
		}

		/// <summary>
		/// Stops playback before the form is torn down.
		/// </summary>
		private void Captions_FormClosing(object a, FormClosingEventArgs b)
		{
			this.mediaPlayer.Ctlcontrols.stop();
		}

		/// <summary>
		/// Flips the button caption between two strings and shows or hides the grid. When the grid
		/// appears it takes the player's left edge and width, and its height runs to the bottom of
		/// the client area.
		/// </summary>
		private void btnToggleGrid_Click(object a, EventArgs b)
		{
			this.btnToggleGrid.Text = ((this.btnToggleGrid.Text == StringLookup.GetString(2105582126 ^ 245213292 ^ 1931280866)) ? StringLookup.GetString(-613091529 ^ -613090159) : StringLookup.GetString(803583582 ^ 803585534));
			this.gridCaptions.Visible = !this.gridCaptions.Visible;
			if (this.gridCaptions.Visible)
			{
				this.gridCaptions.Columns[2].Width = this.gridCaptions.Width - this.gridCaptions.RowHeadersWidth - 160 - 24;
				this.gridCaptions.Left = this.mediaPlayer.Left;
				this.gridCaptions.Width = this.mediaPlayer.Width;
				this.gridCaptions.Height = base.ClientSize.Height - this.gridCaptions.Top;
			}
		}

		/// <summary>
		/// The font is only kept on btnFont. Burning reads its Size and Name from there.
		/// </summary>
		private void btnFont_Click(object a, EventArgs b)
		{
			FontDialog fontDialog = new FontDialog();
			if (fontDialog.ShowDialog() == DialogResult.OK)
			{
				this.btnFont.Font = fontDialog.Font;
			}
		}

		/// <summary>
		/// The colour is kept as btnFont.ForeColor, which the burn arguments convert to hex.
		/// </summary>
		private void btnFontColor_Click(object a, EventArgs b)
		{
			ColorDialog colorDialog = new ColorDialog();
			if (colorDialog.ShowDialog() == DialogResult.OK)
			{
				this.btnFont.ForeColor = colorDialog.Color;
			}
		}

		/// <summary>
		/// Full recognition pipeline: check the file, probe its length, extract the audio, split it
		/// into pieces, transcribe each piece, shift the times, merge into captionTable, and
		/// optionally translate. Every exit path turns the buttons back on.
		/// </summary>
		private void btnRecognize_Click(object a, EventArgs b)
		{
			if (string.IsNullOrEmpty(this.txtVideoFile.Text))
			{
				MessageBox.Show(StringLookup.GetString(781496420 ^ 781499336), StringLookup.GetString(95330035 ^ 95329307));
				return;
			}
			this.mediaPlayer.Ctlcontrols.stop();
			// Detaches the player from the video before ffmpeg reads it.
			this.mediaPlayer.URL = null;
			this.settings.SetMaxCost(decimal.Zero);
			this.videoSeconds = this.GetVideoSize(this.txtVideoFile.Text)[2];
			// Runs only when the probed length is below one second. The price is 10.0 × seconds /
			// 3600, rounded to two places and raised to at least 1. If MaxCost is still zero after
			// the WxPayment dialog, recognition stops.
			if (this.videoSeconds < 1)
			{
				decimal d = Math.Round(new decimal(100, 0, 0, false, 1) * ((decimal)this.videoSeconds / new decimal(3600, 0, 0, false, 0)), 2);
				WxPayment wxPayment = new WxPayment();
				wxPayment.Text = StringLookup.GetString(-1376731581 ^ 574979287 ^ -1883911852) + this.videoSeconds.ToString() + StringLookup.GetString(-26233970 ^ -26232734);
				wxPayment.TotalAmount = ((d < decimal.One) ? decimal.One : d);
				wxPayment.ShowDialog();
				if (this.settings.GetMaxCost() == decimal.Zero)
				{
					return;
				}
			}
			this.lblBusy.Visible = true;
			Application.DoEvents();
			this.SetButtonsEnabled(false);
			// Timestamped name for the extracted audio file, relative to the current directory.
			string text = DateTime.Now.ToString(StringLookup.GetString(1184638376 ^ 1184640602)) + StringLookup.GetString(-286603341 ^ -286602335);
			this.RunFfmpeg(StringLookup.GetString(811053438 ^ 811056480) + this.txtVideoFile.Text.Trim() + StringLookup.GetString(135369021 ^ 135372149) + text);
			int num = 1;
			// Polls once a second for the extracted file. Counting from 1, the check fails after
			// the 21st sleep, so the wait is about 21 seconds before the error message.
			while (!File.Exists(text))
			{
				Thread.Sleep(1000);
				if (num > 20)
				{
					MessageBox.Show(StringLookup.GetString(-1964128796 ^ -1964127816), StringLookup.GetString(-1292912344 >> 3 ^ -161614387));
					this.lblBusy.Visible = false;
					this.SetButtonsEnabled(true);
					return;
				}
				num++;
			}
			this.captionTable.Rows.Clear();
			// Piece length in seconds. Audio no longer than this is transcribed as the single
			// extracted file.
			int num2 = 240;
			string[] array = new string[]
			{
				text
			};
			if (this.videoSeconds > num2)
			{
				// Number of pieces is videoSeconds / 240 rounded up. For example, 500 seconds
				// gives 500 + (240 - 20) = 720, and 720 / 240 = 3 pieces.
				array = new string[(this.videoSeconds + ((this.videoSeconds % num2 == 0) ? 0 : (num2 - this.videoSeconds % num2))) / num2];
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = StringLookup.GetString(unchecked(-(-1130661606)) ^ 1130662546) + i.ToString() + StringLookup.GetString(-1645210846 << 1 ^ 1004546646);
				}
				for (int j = 0; j < array.Length; j++)
				{
					try
					{
						// Removes any stale piece of the same name before SplitWav writes it.
						File.Delete(array[j]);
					}
					catch
					{
					}
					// Piece j covers j×240 to (j+1)×240 seconds, and the last piece ends at
					// videoSeconds. For 500 seconds that is 0–240, 240–480 and 480–500.
					new NAudioData().SplitWav(text, array[j], TimeSpan.FromSeconds((double)(j * num2)), (j == array.Length - 1) ? TimeSpan.FromSeconds((double)this.videoSeconds) : TimeSpan.FromSeconds((double)((j + 1) * num2)));
				}
			}
			// Running offset in seconds for the current piece. A missing piece still advances it
			// by 240, so later pieces keep their correct place in the video.
			int num3 = 0;
			for (int k = 0; k < array.Length; k++)
			{
				if (!File.Exists(array[k]))
				{
					num3 += num2;
					continue;
				}
				this.transcriber.StartConversationTranscription(array[k], this.numSegmentSilence.Value.ToString(), this.cboSourceLanguage.SelectedValue.ToString(), 0);
				int num4 = 0;
				// Waits while the recognition state is 0. After about 301 seconds it gives up,
				// turns the buttons back on and reports the failure.
				while (this.transcriber.GetRecognitionState() == 0)
				{
					Thread.Sleep(1000);
					if (num4 > 300)
					{
						this.lblBusy.Visible = false;
						this.SetButtonsEnabled(true);
						MessageBox.Show(StringLookup.GetString(unchecked(139422547 + 1951919930) ^ 2091341339), StringLookup.GetString(unchecked(1339617338 + 524807399) ^ 1864425417));
						return;
					}
					num4++;
				}
				// Works on a copy of the result table. If it is empty, the copy is taken again up
				// to four more times, about five seconds in all.
				DataTable dataTable = this.transcriber.GetResultTable().Copy();
				num4 = 0;
				while (dataTable.Rows.Count == 0)
				{
					Thread.Sleep(1000);
					if (num4 > 3)
					{
						break;
					}
					num4++;
					dataTable = this.transcriber.GetResultTable().Copy();
				}
				foreach (DataRow dataRow in dataTable.Rows)
				{
					// Adds the piece's offset to both times. For example, a start of 00:00:12.3 in
					// the third piece (offset 480) becomes 00:08:12.3, written back with a lookup
					// format string.
					TimeSpan timeSpan = TimeSpan.Parse(dataRow[0].ToString());
					timeSpan = TimeSpan.FromMilliseconds(timeSpan.TotalMilliseconds + (double)(num3 * 1000));
					dataRow[0] = timeSpan.ToString(StringLookup.GetString(-1687297609 ^ -1687294691));
					timeSpan = TimeSpan.Parse(dataRow[1].ToString());
					timeSpan = TimeSpan.FromMilliseconds(timeSpan.TotalMilliseconds + (double)(num3 * 1000));
					dataRow[1] = timeSpan.ToString(StringLookup.GetString(1718612772 ^ 1718615950));
				}
				// captionTable and the shifted rows for this piece both go to CopyMatchingRows.
				this.dataHelper.CopyMatchingRows(this.captionTable, dataTable);
				num3 += num2;
			}
			// Piece files exist only when the audio was split. The extracted file itself is
			// deleted just after this.
			if (array.Length > 1)
			{
				for (int l = 0; l < array.Length; l++)
				{
					try
					{
						File.Delete(array[l]);
					}
					catch
					{
					}
				}
			}
			try
			{
				File.Delete(text);
			}
			catch
			{
			}
			// Translation runs only when a real target row (index above 0) is chosen and its text
			// differs from the source's.
			if (this.cboTargetLanguage.SelectedIndex > 0 && this.cboSourceLanguage.Text != this.cboTargetLanguage.Text)
			{
				this.TranslateCaptions();
			}
			this.lblBusy.Visible = false;
			this.SetButtonsEnabled(true);
			this.gridCaptions.Visible = true;
			this.btnToggleGrid.Text = StringLookup.GetString(-1208871852 >> 6 ^ -18889737);
		}

		/// <summary>
		/// Runs ffmpeg with the given arguments and blocks until it exits. A lookup prefix is added
		/// when the first nine characters differ from another lookup string. Arguments shorter than
		/// nine characters make Substring throw; the empty catch absorbs that, and ffmpeg does not
		/// start.
		/// </summary>
		private void RunFfmpeg(string a)
		{
			try
			{
				using (Process process = new Process())
				{
					if (a.Substring(0, 9) != StringLookup.GetString(1898400519 ^ 1898399691))
					{
						a = StringLookup.GetString(49855292 << 6 ^ -1104231454) + a;
					}
					process.StartInfo.FileName = this.ffmpegPath;
					process.StartInfo.Arguments = StringLookup.GetString(1767058813 ^ 1767055481) + a;
					process.StartInfo.UseShellExecute = false;
					process.StartInfo.RedirectStandardInput = false;
					process.StartInfo.RedirectStandardOutput = false;
					process.StartInfo.RedirectStandardError = false;
					process.StartInfo.CreateNoWindow = true;
					process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
					process.Start();
					process.WaitForExit();
					process.Close();
					process.Dispose();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Appends a row with every column empty.
		/// </summary>
		private void mnuAddRow_Click(object a, EventArgs b)
		{
			this.captionTable.Rows.Add(Array.Empty<object>());
		}

		/// <summary>
		/// Inserts an empty row above the current one. Nothing happens when the grid is empty or
		/// the current row is the first one.
		/// </summary>
		private void mnuInsertRow_Click(object a, EventArgs b)
		{
			if (this.gridCaptions.RowCount == 0)
			{
				return;
			}
			if (this.gridCaptions.CurrentRow.Index > 0 && this.gridCaptions.CurrentRow.Index < this.gridCaptions.RowCount)
			{
				this.captionTable.Rows.InsertAt(this.captionTable.NewRow(), this.gridCaptions.CurrentRow.Index);
			}
		}

		private void mnuDeleteRow_Click(object a, EventArgs b)
		{
			this.dataHelper.DeleteSelectedRows(this.gridCaptions);
		}

		private void mnuClearRows_Click(object a, EventArgs b)
		{
			this.captionTable.Rows.Clear();
		}

		/// <summary>
		/// Builds numbered caption blocks from captionTable and runs ffmpeg to write them into a
		/// new video in the output folder. It stops with a message when the table is empty or any
		/// row matches the first lookup filter.
		/// </summary>
		private void btnBurnSubtitles_Click(object a, EventArgs b)
		{
			if (this.captionTable.Rows.Count == 0)
			{
				this.lblBusy.Visible = false;
				MessageBox.Show(StringLookup.GetString(1112318318 << 3 ^ 308610682), StringLookup.GetString(1144559951 ^ 1144560551));
				this.btnBurnSubtitles.Enabled = true;
				return;
			}
			DataRow[] array = this.captionTable.Select(StringLookup.GetString(-1292912344 >> 3 ^ -161613249), "");
			if (Enumerable.Count<DataRow>(array) > 0)
			{
				this.lblBusy.Visible = false;
				MessageBox.Show(StringLookup.GetString(-807359981 ^ -807360683), StringLookup.GetString(unchecked(1929778150 + -1428960778) ^ 500817716));
				this.btnBurnSubtitles.Enabled = true;
				return;
			}
			this.lblBusy.Location = new Point((base.Width - this.lblBusy.Width) / 2, base.Height / 2);
			this.lblBusy.BringToFront();
			this.lblBusy.Visible = true;
			Application.DoEvents();
			this.SetButtonsEnabled(false);
			// Only rows matching a second lookup filter are written, in the order Select returns
			// them.
			array = this.captionTable.Select(StringLookup.GetString(1225226297 ^ 1225225563), "");
			string strSrt = "";
			string text = "";
			string text2 = "";
			string text3 = "";
			foreach (DataRow x in array)
			{
				// Each block's number is the row's position in captionTable plus one, not its
				// position among the selected rows.
				strSrt += (x.Table.Rows.IndexOf(x) + 1).ToString() + StringLookup.GetString(1560120181 ^ 1560119927);
				text2 = x[0].ToString();
				text3 = x[1].ToString();
				// Times shorter than 8 characters get a lookup prefix, and times shorter than 12
				// get a lookup suffix. This brings both times to the form written between the
				// lookup separators.
				text2 = ((text2.Length < 8) ? (StringLookup.GetString(1184638376 ^ 1184639198) + text2) : text2);
				text3 = ((text3.Length < 8) ? (StringLookup.GetString(369356511 >> 5 ^ 11538944) + text3) : text3);
				text2 = ((text2.Length < 12) ? (text2 + StringLookup.GetString(~-202139236 ^ 202140643)) : text2);
				text3 = ((text3.Length < 12) ? (text3 + StringLookup.GetString(unchecked(-(1631185164)) ^ -1631184012)) : text3);
				strSrt = strSrt + text2 + StringLookup.GetString(~650945206 ^ -650948411) + text3 + StringLookup.GetString(-1642167773 ^ -1642167519);
				if ((decimal)x[2].ToString().Length <= this.numLineLength.Value)
				{
					strSrt += x[2].ToString();
				}
				else
				{
					text = x[2].ToString();
					// Hard-wraps long text into chunks of numLineLength characters, joined by a
					// lookup separator. For example, 45 characters at a limit of 20 give chunks of
					// 20, 20 and 5.
					while ((decimal)text.Length > this.numLineLength.Value)
					{
						strSrt = strSrt + text.Substring(0, (int)this.numLineLength.Value) + StringLookup.GetString(803583582 ^ 803583836);
						text = text.Substring((int)this.numLineLength.Value);
					}
					strSrt += text;
				}
				// Blocks are separated by the separator written twice. Nothing follows the last
				// block.
				if (Array.IndexOf(array, x) < Enumerable.Count<DataRow>(array) - 1)
				{
					strSrt += StringLookup.GetString(1005827558 ^ 1005827300) + StringLookup.GetString(1005827558 ^ 1005827300);
				}
			}
			// The output name is a timestamp plus the source video's extension, so the container
			// type stays the same.
			this.txtOutputFile.Text = DateTime.Now.ToString(StringLookup.GetString(1833002233 ^ 1833004811)) + Path.GetExtension(this.videoFile);
			string text4 = this.txtOutputFolder.Text.Trim() + StringLookup.GetString(~-1118067699 ^ 1118066280) + this.txtOutputFile.Text.Trim();
			// The caption file is written in the application folder, and only its file name goes
			// into the ffmpeg arguments.
			string text5 = Application.StartupPath + StringLookup.GetString(1511974463 >> 1 ^ 755990149) + DateTime.Now.ToString(StringLookup.GetString(1958951015 ^ 584654481 ^ 1444556036)) + StringLookup.GetString(1957266983 ^ 1957268359);
			this.WriteTextFile(strSrt, text5);
			Thread.Sleep(1000);
			// Assembles the ffmpeg arguments: quoted source video, caption file name, font size,
			// font name, colour and quoted output path. The colour is rebuilt with red and blue
			// swapped, so the hex digits come out in blue-green-red order, and the first two
			// characters of the formatted value are dropped.
			string text6 = StringLookup.GetString(1820043763 ^ -2121545372 ^ -303010501) + StringLookup.GetString(1975706706 ^ 1975709462) + this.videoFile + StringLookup.GetString(1975706706 ^ 1975709462) + StringLookup.GetString(unchecked(-(-1130661606)) ^ 1130662736) + Path.GetFileName(text5) + StringLookup.GetString(unchecked(-(-866381218)) ^ 866377848) + this.btnFont.Font.Size.ToString() + StringLookup.GetString(unchecked(-(-1399543877)) ^ 1399543371) + this.btnFont.Font.Name + StringLookup.GetString(~181498274 ^ -181501835) + Color.FromArgb(this.btnFont.ForeColor.B, this.btnFont.ForeColor.G, this.btnFont.ForeColor.R).ToArgb().ToString(StringLookup.GetString(-807359981 ^ -807361471)).Remove(0, 2) + StringLookup.GetString(-1208871852 >> 6 ^ -18889207) + text4 + StringLookup.GetString(1975706706 ^ 1975709462);
			this.RunFfmpeg(text6);
			this.SetButtonsEnabled(true);
			this.FinishWork();
		}

		private void FinishWork()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			this.lblBusy.Visible = false;
		}

		/// <summary>
		/// Turns the main action buttons on or off together. btnImportText, btnFont, btnFontColor
		/// and btnToggleGrid are not affected.
		/// </summary>
		private void SetButtonsEnabled(bool a)
		{
			this.btnBurnSubtitles.Enabled = a;
			this.btnPlayOutput.Enabled = a;
			this.btnSelectFolder.Enabled = a;
			this.btnRecognize.Enabled = a;
			this.btnPlayOutput.Enabled = a;
			this.btnOpenVideo.Enabled = a;
		}

		/// <summary>
		/// Replaces any existing file and writes the text as UTF-8. Encoding.GetBytes adds no
		/// byte-order mark. Write errors are shown in a message box, not thrown.
		/// </summary>
		private void WriteTextFile(string a, string b)
		{
			if (File.Exists(b))
			{
				try
				{
					File.Delete(b);
				}
				catch
				{
				}
			}
			try
			{
				FileStream fileStream = new FileStream(b, FileMode.Create);
				byte[] bytes = Encoding.UTF8.GetBytes(a);
				fileStream.Write(bytes, 0, bytes.Length);
				fileStream.Flush();
				fileStream.Close();
				Thread.Sleep(100);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Replaces each non-empty caption text with its translation. The language codes come from
		/// column 2 of the rows selected in both language tables. After each awaited request it
		/// polls IsOk for up to 20 one-second sleeps, then writes MyTxt back whether or not IsOk
		/// reached 1.
		/// </summary>
		private async void TranslateCaptions()
		{
			// The guard is repeated here because the right-click path on btnRecognize calls this
			// method without the recognition path's check.
			if (this.cboTargetLanguage.SelectedIndex == 0 || this.cboSourceLanguage.Text == this.cboTargetLanguage.Text)
			{
				return;
			}
			Translation translation = new Translation();
			foreach (DataRow dataRow in this.captionTable.Rows)
			{
				if (dataRow[2].ToString() != "")
				{
					await translation.TencentTranslation(dataRow[2].ToString(), this.sourceLanguageTable.Rows[this.cboSourceLanguage.SelectedIndex][2].ToString(), this.targetLanguageTable.Rows[this.cboTargetLanguage.SelectedIndex][2].ToString());
					for (int i = 1; i <= 20; i++)
					{
						Thread.Sleep(1000);
						if (translation.IsOk == 1)
						{
							break;
						}
					}
					dataRow[2] = translation.MyTxt;
				}
			}
		}

		/// <summary>
		/// Returns true at once when settings are enabled. Otherwise it shows WxPayment if MaxCost
		/// is still zero, and returns true only if MaxCost is above zero afterwards.
		/// </summary>
		public bool TestPay()
		{
			if (this.settings.GetIsEnabled())
			{
				return true;
			}
			if (!this.settings.GetIsEnabled() && this.settings.GetMaxCost() == decimal.Zero)
			{
				new WxPayment().ShowDialog();
			}
			return !this.settings.GetIsEnabled() && this.settings.GetMaxCost() > decimal.Zero;
		}

		/// <summary>
		/// Keeps the text column filling the grid, using the same width formula as Load. The
		/// column-count guard avoids indexing Columns before Load has bound the table.
		/// </summary>
		private void Captions_Resize(object a, EventArgs b)
		{
			if (this.gridCaptions.ColumnCount > 0)
			{
				this.gridCaptions.Columns[2].Width = this.gridCaptions.Width - this.gridCaptions.RowHeadersWidth - 160 - 24;
			}
		}

		private void mnuExit_Click(object a, EventArgs b)
		{
			this.Close();
		}

		private void mnuAbout_Click(object a, EventArgs b)
		{
			new AboutUs
			{
				myTitle = StringLookup.GetString(-143862685 ^ -143861223)
			}.Show();
		}

		private void mnuRegister_Click(object a, EventArgs b)
		{
			new RegCode().ShowDialog();
		}

		/// <summary>
		/// Plays the last output file: three extensions open in the external player at playerPath,
		/// and anything else opens in TalranorMediaPlayer. Nothing happens when the file does not
		/// exist.
		/// </summary>
		private void btnPlayOutput_Click(object a, EventArgs b)
		{
			string text = this.txtOutputFolder.Text.Trim() + StringLookup.GetString(1225226297 ^ 1225225635) + this.txtOutputFile.Text.Trim();
			if (!File.Exists(text))
			{
				return;
			}
			if (Path.GetExtension(text).ToLower() == StringLookup.GetString(1560120181 ^ 1560118767) || Path.GetExtension(text).ToLower() == StringLookup.GetString(~181498274 ^ -181501701) || Path.GetExtension(text).ToLower() == StringLookup.GetString(unchecked(1929778150 + -1428960778) ^ 500814702))
			{
				this.OpenWithPlayer(text);
				return;
			}
			TalranorMediaPlayer player = new TalranorMediaPlayer();
			player.MediaFile = text;
			player.Show();
		}

		private void btnSelectFolder_Click(object a, EventArgs b)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.Description = StringLookup.GetString(unchecked(-159671270 - 1025345620) ^ -1185014408);
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				this.txtOutputFolder.Text = folderBrowserDialog.SelectedPath;
			}
		}

		/// <summary>
		/// Starts playerPath with the file path as its argument. A launch failure is only written
		/// to the console.
		/// </summary>
		private void OpenWithPlayer(string a)
		{
			if (!File.Exists(a))
			{
				return;
			}
			ProcessStartInfo startInfo = new ProcessStartInfo
			{
				FileName = this.playerPath,
				Arguments = (a ?? ""),
				UseShellExecute = false,
				CreateNoWindow = true,
				RedirectStandardInput = true
			};
			try
			{
				new Process
				{
					StartInfo = startInfo
				}.Start();
			}
			catch (Exception ex)
			{
				Console.WriteLine(StringLookup.GetString(~-1231043404 ^ 1231041925) + ex.Message);
			}
		}

		/// <summary>
		/// Right-clicking the recognise button offers to translate the rows already in the grid,
		/// without running recognition again.
		/// </summary>
		private void btnRecognize_MouseDown(object a, MouseEventArgs b)
		{
			if (b.Button == MouseButtons.Right && MessageBox.Show(StringLookup.GetString(1820043763 ^ -2121545372 ^ -303010185), StringLookup.GetString(-1281668720 ^ -1419162496 ^ 418515966), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				this.TranslateCaptions();
			}
		}

		/// <summary>
		/// Shows the row menu at the cursor for a right-click on any cell.
		/// </summary>
		private void gridCaptions_CellMouseClick(object a, DataGridViewCellMouseEventArgs b)
		{
			if (b.Button == MouseButtons.Right)
			{
				this.gridMenu.Show(Control.MousePosition.X, Control.MousePosition.Y);
			}
		}

		/// <summary>
		/// Imports plain caption text. Lines are read in a named encoding and joined with a
		/// separator, one lookup string is replaced with another, and the result is split on '~'.
		/// Each non-empty piece becomes a row with empty times. A read error is shown, and whatever
		/// text was read before it is still imported.
		/// </summary>
		private void btnImportText_Click(object a, EventArgs b)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.DefaultExt = StringLookup.GetString(1833002233 ^ 1833003535);
			openFileDialog.Filter = StringLookup.GetString(-1376731581 ^ 574979287 ^ -1883910762);
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string text = "";
				StreamReader streamReader = new StreamReader(openFileDialog.FileName, Encoding.GetEncoding(StringLookup.GetString(49855292 << 6 ^ -1104232422)));
				try
				{
					string text2;
					while ((text2 = streamReader.ReadLine()) != null)
					{
						text = text + text2 + StringLookup.GetString(1005827558 ^ 1005827300);
					}
					streamReader.Close();
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				text = text.Replace(StringLookup.GetString(1859282575 ^ 1859282829), StringLookup.GetString(unchecked(1547394971 + 319222046) ^ 1866620829));
				string[] array = text.Split(new char[]
				{
					'~'
				});
				for (int i = 0; i < array.Length; i++)
				{
					if (!string.IsNullOrEmpty(array[i]))
					{
						this.captionTable.Rows.Add(new object[]
						{
							"",
							"",
							array[i]
						});
					}
				}
			}
		}

		/// <summary>
		/// Double-clicking a time cell (column 0 or 1) writes the player's current position into
		/// it. Header clicks and the text column are ignored.
		/// </summary>
		private void gridCaptions_CellDoubleClick(object a, DataGridViewCellEventArgs b)
		{
			if (b.RowIndex < 0)
			{
				return;
			}
			if (b.ColumnIndex > 1)
			{
				return;
			}
			string currentPositionString = this.mediaPlayer.Ctlcontrols.currentPositionString;
			// A five-character position string gets a lookup prefix so it matches the longer time
			// format.
			currentPositionString = ((currentPositionString.Length == 5) ? (StringLookup.GetString(1698760291 ^ 1698761493) + currentPositionString) : currentPositionString);
			this.gridCaptions.Rows[b.RowIndex].Cells[b.ColumnIndex].Value = currentPositionString;
		}

		/// <summary>
		/// Disposes the designer components container, then the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The grid, the busy label and the register menu item start hidden, and
		/// the form's Load, Resize, closing and closed handlers are attached near the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(Type.GetTypeFromHandle(MetadataResolver.GetTypeHandle(33554444)));
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			this.cboTargetLanguage = new ComboBox();
			this.numLineLength = new NumericUpDown();
			this.btnFontColor = new Button();
			this.cboSourceLanguage = new ComboBox();
			this.numSegmentSilence = new NumericUpDown();
			this.lblLanguage = new Label();
			this.btnFont = new Button();
			this.btnRecognize = new Button();
			this.lblLineLength = new Label();
			this.lblSilence = new Label();
			this.lblTranslate = new Label();
			this.lblVideoInfo = new Label();
			this.txtOutputFolder = new TextBox();
			this.btnOpenVideo = new Button();
			this.txtVideoFile = new TextBox();
			this.lblVideoFile = new Label();
			this.btnBurnSubtitles = new Button();
			this.lblOutputFolder = new Label();
			this.menuStrip = new MenuStrip();
			this.mnuFile = new ToolStripMenuItem();
			this.mnuExit = new ToolStripMenuItem();
			this.mnuHelp = new ToolStripMenuItem();
			this.mnuRegister = new ToolStripMenuItem();
			this.mnuAbout = new ToolStripMenuItem();
			this.btnToggleGrid = new Button();
			this.lblBusy = new Label();
			this.gridMenu = new ContextMenuStrip(this.components);
			this.mnuInsertRow = new ToolStripMenuItem();
			this.mnuAddRow = new ToolStripMenuItem();
			this.mnuDeleteRow = new ToolStripMenuItem();
			this.mnuClearRows = new ToolStripMenuItem();
			this.lblOutputFile = new Label();
			this.btnPlayOutput = new Button();
			this.txtOutputFile = new TextBox();
			this.mediaPlayer = new AxWindowsMediaPlayer();
			this.btnSelectFolder = new Button();
			this.btnImportText = new Button();
			this.gridCaptions = new DDataGrid();
			((ISupportInitialize)this.numLineLength).BeginInit();
			((ISupportInitialize)this.numSegmentSilence).BeginInit();
			this.menuStrip.SuspendLayout();
			this.gridMenu.SuspendLayout();
			((ISupportInitialize)this.mediaPlayer).BeginInit();
			((ISupportInitialize)this.gridCaptions).BeginInit();
			base.SuspendLayout();
			this.cboTargetLanguage.Font = new Font(StringLookup.GetString(-119060340 ^ -1935830797 ^ 1954207877), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.cboTargetLanguage.FormattingEnabled = true;
			this.cboTargetLanguage.Location = new Point(364, 67);
			this.cboTargetLanguage.Margin = new Padding(2);
			this.cboTargetLanguage.Name = StringLookup.GetString(811053438 ^ 811056724);
			this.cboTargetLanguage.Size = new Size(78, 20);
			this.cboTargetLanguage.TabIndex = 1238;
			this.numLineLength.Font = new Font(StringLookup.GetString(1144559951 ^ 1144559217), 8f);
			this.numLineLength.Location = new Point(283, 66);
			this.numLineLength.Margin = new Padding(2);
			this.numLineLength.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.numLineLength.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
			this.numLineLength.Name = StringLookup.GetString(1958951015 ^ 584654481 ^ 1444555152);
			this.numLineLength.Size = new Size(42, 21);
			this.numLineLength.TabIndex = 1216;
			this.numLineLength.TextAlign = HorizontalAlignment.Right;
			this.numLineLength.Value = new decimal(new int[] { 20, 0, 0, 0 });
			this.btnFontColor.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnFontColor.BackColor = Color.Black;
			this.btnFontColor.Font = new Font(StringLookup.GetString(unchecked(-(1631185164)) ^ -1631185394), 9f);
			this.btnFontColor.ForeColor = Color.White;
			this.btnFontColor.Location = new Point(656, 59);
			this.btnFontColor.Margin = new Padding(2);
			this.btnFontColor.Name = StringLookup.GetString(~-1725528795 ^ 1725527470);
			this.btnFontColor.Size = new Size(44, 34);
			this.btnFontColor.TabIndex = 1214;
			this.btnFontColor.Text = StringLookup.GetString(-26233970 ^ -26231804);
			this.btnFontColor.UseVisualStyleBackColor = false;
			this.btnFontColor.Click += new EventHandler(this.btnFontColor_Click);
			this.cboSourceLanguage.Font = new Font(StringLookup.GetString(unchecked(139422547 + 1951919930) ^ 2091342455), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.cboSourceLanguage.FormattingEnabled = true;
			this.cboSourceLanguage.Items.AddRange(new object[]
			{
				StringLookup.GetString(1698760291 ^ 1698761201),
				StringLookup.GetString(939033476 ^ -2136864263 ^ -1218802403),
				StringLookup.GetString(-1941087447 ^ -1941089099),
				StringLookup.GetString(62866640 ^ -141428734 ^ -198265994)
			});
			this.cboSourceLanguage.Location = new Point(44, 66);
			this.cboSourceLanguage.Margin = new Padding(2);
			this.cboSourceLanguage.Name = StringLookup.GetString(62866640 ^ -141428734 ^ -198265988);
			this.cboSourceLanguage.Size = new Size(75, 20);
			this.cboSourceLanguage.TabIndex = 1213;
			this.cboSourceLanguage.Text = StringLookup.GetString(1859282575 ^ 1859283229);
			this.numSegmentSilence.Font = new Font(StringLookup.GetString(unchecked(-(-327853146)) ^ 327854948), 8f);
			this.numSegmentSilence.Increment = new decimal(new int[]
			{
				100,
				0,
				0,
				0
			});
			this.numSegmentSilence.Location = new Point(176, 66);
			this.numSegmentSilence.Margin = new Padding(2);
			this.numSegmentSilence.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
			this.numSegmentSilence.Minimum = new decimal(new int[] { 20, 0, 0, 0 });
			this.numSegmentSilence.Name = StringLookup.GetString(-1255225231 ^ -1255225421);
			this.numSegmentSilence.Size = new Size(46, 21);
			this.numSegmentSilence.TabIndex = 28;
			this.numSegmentSilence.TextAlign = HorizontalAlignment.Right;
			this.numSegmentSilence.Value = new decimal(new int[] { 200, 0, 0, 0 });
			this.lblLanguage.AutoSize = true;
			this.lblLanguage.Location = new Point(6, 70);
			this.lblLanguage.Margin = new Padding(2, 0, 2, 0);
			this.lblLanguage.Name = StringLookup.GetString(547721137 ^ 547717223);
			this.lblLanguage.Size = new Size(35, 12);
			this.lblLanguage.TabIndex = 1212;
			this.lblLanguage.Text = StringLookup.GetString(unchecked(-547915729 + -886972478) ^ -1434888169);
			this.btnFont.BackColor = Color.Black;
			this.btnFont.Font = new Font(StringLookup.GetString(1996421492 ^ 1996421518), 12f);
			this.btnFont.ForeColor = Color.White;
			this.btnFont.Location = new Point(581, 59);
			this.btnFont.Margin = new Padding(2);
			this.btnFont.Name = StringLookup.GetString(-2020528797 ^ -2020531565);
			this.btnFont.Size = new Size(72, 34);
			this.btnFont.TabIndex = 16;
			this.btnFont.Text = StringLookup.GetString(1381588040 ^ 1381583948);
			this.btnFont.UseVisualStyleBackColor = false;
			this.btnFont.Click += new EventHandler(this.btnFont_Click);
			this.btnRecognize.Font = new Font(StringLookup.GetString(-765056961 ^ -765056827), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.btnRecognize.Location = new Point(442, 61);
			this.btnRecognize.Margin = new Padding(2);
			this.btnRecognize.Name = StringLookup.GetString(unchecked(1901393228 + 159111818) ^ 2060509146);
			this.btnRecognize.Size = new Size(68, 31);
			this.btnRecognize.TabIndex = 9;
			this.btnRecognize.Text = StringLookup.GetString(1485480013 << 1 ^ -1324003142);
			this.btnRecognize.UseVisualStyleBackColor = true;
			this.btnRecognize.Click += new EventHandler(this.btnRecognize_Click);
			this.btnRecognize.MouseDown += new MouseEventHandler(this.btnRecognize_MouseDown);
			this.lblLineLength.Font = new Font(StringLookup.GetString(811053438 ^ 811053444), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lblLineLength.Location = new Point(224, 70);
			this.lblLineLength.Margin = new Padding(2, 0, 2, 0);
			this.lblLineLength.Name = StringLookup.GetString(unchecked(1547394971 + 319222046) ^ 1866612885);
			this.lblLineLength.Size = new Size(58, 14);
			this.lblLineLength.TabIndex = 1215;
			this.lblLineLength.Text = StringLookup.GetString(1511974463 >> 1 ^ 755983137);
			this.lblSilence.Font = new Font(StringLookup.GetString(1996421492 ^ 1996421518), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lblSilence.Location = new Point(121, 70);
			this.lblSilence.Margin = new Padding(2, 0, 2, 0);
			this.lblSilence.Name = StringLookup.GetString(842144418 ^ 842140398);
			this.lblSilence.Size = new Size(53, 14);
			this.lblSilence.TabIndex = 27;
			this.lblSilence.Text = StringLookup.GetString(1833002233 ^ 1833006245);
			this.lblTranslate.AutoSize = true;
			this.lblTranslate.Font = new Font(StringLookup.GetString(95330035 ^ 95329801), 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.lblTranslate.Location = new Point(328, 70);
			this.lblTranslate.Margin = new Padding(2, 0, 2, 0);
			this.lblTranslate.Name = StringLookup.GetString(842144418 ^ 842140362);
			this.lblTranslate.Size = new Size(35, 12);
			this.lblTranslate.TabIndex = 1237;
			this.lblTranslate.Text = StringLookup.GetString(1859282575 ^ 1859286773);
			this.lblVideoInfo.AutoSize = true;
			this.lblVideoInfo.Font = new Font(StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817817830), 7f);
			this.lblVideoInfo.Location = new Point(8, 54);
			this.lblVideoInfo.Margin = new Padding(2, 0, 2, 0);
			this.lblVideoInfo.Name = StringLookup.GetString(1112318318 << 3 ^ 308616180);
			this.lblVideoInfo.Size = new Size(20, 10);
			this.lblVideoInfo.TabIndex = 53;
			this.lblVideoInfo.Text = StringLookup.GetString(unchecked(-(-327853146)) ^ 327857352);
			this.txtOutputFolder.Location = new Point(386, 32);
			this.txtOutputFolder.Margin = new Padding(2);
			this.txtOutputFolder.Name = StringLookup.GetString(unchecked(-(-866381218)) ^ 866385214);
			this.txtOutputFolder.Size = new Size(140, 21);
			this.txtOutputFolder.TabIndex = 41;
			this.txtOutputFolder.Text = StringLookup.GetString(-1256194691 ^ -1256198697);
			this.btnOpenVideo.Location = new Point(307, 31);
			this.btnOpenVideo.Margin = new Padding(2);
			this.btnOpenVideo.Name = StringLookup.GetString(781496420 ^ 781492384);
			this.btnOpenVideo.Size = new Size(39, 25);
			this.btnOpenVideo.TabIndex = 38;
			this.btnOpenVideo.Text = StringLookup.GetString(1557602951 ^ 1557607007);
			this.btnOpenVideo.UseVisualStyleBackColor = true;
			this.btnOpenVideo.Click += new EventHandler(this.btnOpenVideo_Click);
			this.txtVideoFile.Location = new Point(64, 33);
			this.txtVideoFile.Margin = new Padding(2);
			this.txtVideoFile.Name = StringLookup.GetString(1718612772 ^ 1718608836);
			this.txtVideoFile.ReadOnly = true;
			this.txtVideoFile.Size = new Size(242, 21);
			this.txtVideoFile.TabIndex = 50;
			this.lblVideoFile.AutoSize = true;
			this.lblVideoFile.Location = new Point(4, 37);
			this.lblVideoFile.Margin = new Padding(2, 0, 2, 0);
			this.lblVideoFile.Name = StringLookup.GetString(1888676943 ^ 1888681143);
			this.lblVideoFile.Size = new Size(59, 12);
			this.lblVideoFile.TabIndex = 49;
			this.lblVideoFile.Text = StringLookup.GetString(582600105 ^ 582603937);
			this.btnBurnSubtitles.Font = new Font(StringLookup.GetString(-894095651 >> 3 ^ -111762143), 9f, FontStyle.Bold, GraphicsUnit.Point, 134);
			this.btnBurnSubtitles.ForeColor = Color.Red;
			this.btnBurnSubtitles.Location = new Point(701, 59);
			this.btnBurnSubtitles.Margin = new Padding(2);
			this.btnBurnSubtitles.Name = StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905271150);
			this.btnBurnSubtitles.Size = new Size(67, 33);
			this.btnBurnSubtitles.TabIndex = 39;
			this.btnBurnSubtitles.Text = StringLookup.GetString(-1256194691 ^ -1256199077);
			this.btnBurnSubtitles.UseMnemonic = false;
			this.btnBurnSubtitles.UseVisualStyleBackColor = false;
			this.btnBurnSubtitles.Click += new EventHandler(this.btnBurnSubtitles_Click);
			this.lblOutputFolder.Location = new Point(348, 30);
			this.lblOutputFolder.Margin = new Padding(2, 0, 2, 0);
			this.lblOutputFolder.Name = StringLookup.GetString(unchecked(1547394971 + 319222046) ^ 1866613131);
			this.lblOutputFolder.Size = new Size(38, 26);
			this.lblOutputFolder.TabIndex = 40;
			this.lblOutputFolder.Text = StringLookup.GetString(1184638376 ^ 1184642282);
			this.menuStrip.ImageScalingSize = new Size(20, 20);
			this.menuStrip.Items.AddRange(new ToolStripItem[]
			{
				this.mnuFile,
				this.mnuHelp
			});
			this.menuStrip.Location = new Point(0, 0);
			this.menuStrip.Name = StringLookup.GetString(1563438798 ^ 1563443102);
			this.menuStrip.Padding = new Padding(4, 2, 0, 2);
			this.menuStrip.Size = new Size(802, 25);
			this.menuStrip.TabIndex = 1188;
			this.menuStrip.Text = StringLookup.GetString(1957266983 ^ 1957271415);
			this.mnuFile.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.mnuExit
			});
			this.mnuFile.Name = StringLookup.GetString(436705053 << 1 ^ 873414482);
			this.mnuFile.Size = new Size(44, 21);
			this.mnuFile.Text = StringLookup.GetString(~1727085830 ^ -1727081593);
			this.mnuExit.Name = StringLookup.GetString(62866640 ^ -141428734 ^ -198267564);
			this.mnuExit.Size = new Size(100, 22);
			this.mnuExit.Text = StringLookup.GetString(-1091400286 << 6 ^ -1130137338);
			this.mnuExit.Click += new EventHandler(this.mnuExit_Click);
			this.mnuHelp.DropDownItems.AddRange(new ToolStripItem[]
			{
				this.mnuRegister,
				this.mnuAbout
			});
			this.mnuHelp.Name = StringLookup.GetString(2073619321 ^ 2073623287);
			this.mnuHelp.Size = new Size(44, 21);
			this.mnuHelp.Text = StringLookup.GetString(-1897745286 ^ -1897749026);
			this.mnuRegister.Name = StringLookup.GetString(unchecked(1892787074 + -815267202) ^ 1077518464);
			this.mnuRegister.Size = new Size(136, 22);
			this.mnuRegister.Text = StringLookup.GetString(-1589125145 << 4 ^ 343800048);
			this.mnuRegister.Visible = false;
			this.mnuRegister.Click += new EventHandler(this.mnuRegister_Click);
			this.mnuAbout.Name = StringLookup.GetString(472286411 ^ 472290663);
			this.mnuAbout.Size = new Size(136, 22);
			this.mnuAbout.Text = StringLookup.GetString(1596620413 ^ 1596616657);
			this.mnuAbout.Click += new EventHandler(this.mnuAbout_Click);
			this.btnToggleGrid.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnToggleGrid.Location = new Point(778, 71);
			this.btnToggleGrid.Margin = new Padding(2);
			this.btnToggleGrid.Name = StringLookup.GetString(-26233970 ^ -26238410);
			this.btnToggleGrid.Size = new Size(21, 19);
			this.btnToggleGrid.TabIndex = 1190;
			this.btnToggleGrid.Text = StringLookup.GetString(-26233970 ^ -26232786);
			this.btnToggleGrid.UseVisualStyleBackColor = true;
			this.btnToggleGrid.Click += new EventHandler(this.btnToggleGrid_Click);
			this.lblBusy.BackColor = Color.Black;
			this.lblBusy.ForeColor = Color.Red;
			this.lblBusy.Location = new Point(686, 25);
			this.lblBusy.Margin = new Padding(2, 0, 2, 0);
			this.lblBusy.Name = StringLookup.GetString(-1255225231 ^ -1255220805);
			this.lblBusy.Size = new Size(81, 19);
			this.lblBusy.TabIndex = 1191;
			this.lblBusy.Text = StringLookup.GetString(-1941087447 ^ -1941091593);
			this.lblBusy.TextAlign = ContentAlignment.MiddleCenter;
			this.lblBusy.Visible = false;
			this.gridMenu.ImageScalingSize = new Size(20, 20);
			this.gridMenu.Items.AddRange(new ToolStripItem[]
			{
				this.mnuInsertRow,
				this.mnuAddRow,
				this.mnuDeleteRow,
				this.mnuClearRows
			});
			this.gridMenu.Name = StringLookup.GetString(842144418 ^ 842140498);
			this.gridMenu.Size = new Size(125, 92);
			this.mnuInsertRow.Name = StringLookup.GetString(1493286819 ^ 1493282229);
			this.mnuInsertRow.Size = new Size(124, 22);
			this.mnuInsertRow.Text = StringLookup.GetString(unchecked(-970840571 + 265416676) ^ -705427457);
			this.mnuInsertRow.Click += new EventHandler(this.mnuInsertRow_Click);
			this.mnuAddRow.Name = StringLookup.GetString(-660824440 ^ -660829014);
			this.mnuAddRow.Size = new Size(124, 22);
			this.mnuAddRow.Text = StringLookup.GetString(-251943439 ^ -251938861);
			this.mnuAddRow.Click += new EventHandler(this.mnuAddRow_Click);
			this.mnuDeleteRow.Name = StringLookup.GetString(unchecked(-970840571 + 265416676) ^ -705427513);
			this.mnuDeleteRow.Size = new Size(124, 22);
			this.mnuDeleteRow.Text = StringLookup.GetString(unchecked(-(1631185164)) ^ -1631189798);
			this.mnuDeleteRow.Click += new EventHandler(this.mnuDeleteRow_Click);
			this.mnuClearRows.Name = StringLookup.GetString(-1256194691 ^ -1256198329);
			this.mnuClearRows.Size = new Size(124, 22);
			this.mnuClearRows.Text = StringLookup.GetString(1112318318 << 3 ^ 308615498);
			this.mnuClearRows.Click += new EventHandler(this.mnuClearRows_Click);
			this.lblOutputFile.Location = new Point(555, 31);
			this.lblOutputFile.Margin = new Padding(2, 0, 2, 0);
			this.lblOutputFile.Name = StringLookup.GetString(1958951015 ^ 584654481 ^ 1444554138);
			this.lblOutputFile.Size = new Size(35, 24);
			this.lblOutputFile.TabIndex = 43;
			this.lblOutputFile.Text = StringLookup.GetString(-415644140 ^ -415640494);
			this.btnPlayOutput.Image = (Image)componentResourceManager.GetObject(StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905271344));
			this.btnPlayOutput.Location = new Point(771, 32);
			this.btnPlayOutput.Margin = new Padding(2);
			this.btnPlayOutput.Name = StringLookup.GetString(1557602951 ^ 1557606645);
			this.btnPlayOutput.Size = new Size(23, 23);
			this.btnPlayOutput.TabIndex = 47;
			this.btnPlayOutput.UseVisualStyleBackColor = true;
			this.btnPlayOutput.Click += new EventHandler(this.btnPlayOutput_Click);
			this.txtOutputFile.Location = new Point(593, 33);
			this.txtOutputFile.Margin = new Padding(2);
			this.txtOutputFile.Name = StringLookup.GetString(unchecked(-(-894236914)) ^ 894233206);
			this.txtOutputFile.ReadOnly = true;
			this.txtOutputFile.Size = new Size(176, 21);
			this.txtOutputFile.TabIndex = 44;
			this.mediaPlayer.Enabled = true;
			this.mediaPlayer.Location = new Point(3, 117);
			this.mediaPlayer.Margin = new Padding(2);
			this.mediaPlayer.Name = StringLookup.GetString(unchecked(139422547 + 1951919930) ^ 2091337745);
			this.mediaPlayer.OcxState = (AxHost.State)componentResourceManager.GetObject(StringLookup.GetString(unchecked(1340068760 - -2143500759) ^ -811393115));
			this.mediaPlayer.Size = new Size(1062, 544);
			this.mediaPlayer.TabIndex = 1189;
			this.btnSelectFolder.Image = Resources.Open;
			this.btnSelectFolder.Location = new Point(527, 31);
			this.btnSelectFolder.Margin = new Padding(2);
			this.btnSelectFolder.Name = StringLookup.GetString(1996421492 ^ 1996417662);
			this.btnSelectFolder.Size = new Size(23, 23);
			this.btnSelectFolder.TabIndex = 1240;
			this.btnSelectFolder.UseVisualStyleBackColor = true;
			this.btnSelectFolder.Click += new EventHandler(this.btnSelectFolder_Click);
			this.btnImportText.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnImportText.Location = new Point(511, 61);
			this.btnImportText.Margin = new Padding(2);
			this.btnImportText.Name = StringLookup.GetString(-1350060118 ^ -1350064972);
			this.btnImportText.Size = new Size(68, 31);
			this.btnImportText.TabIndex = 1241;
			this.btnImportText.Text = StringLookup.GetString(582600105 ^ 582604441);
			this.btnImportText.UseVisualStyleBackColor = true;
			this.btnImportText.Click += new EventHandler(this.btnImportText_Click);
			this.gridCaptions.AllowSort = false;
			this.gridCaptions.AllowUserToAddRows = false;
			this.gridCaptions.AllowUserToDeleteRows = false;
			this.gridCaptions.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle.BackColor = SystemColors.Control;
			dataGridViewCellStyle.Font = new Font(StringLookup.GetString(unchecked(-159671270 - 1025345620) ^ -1185017028), 9f);
			dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle.SelectionBackColor = Color.Transparent;
			dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
			this.gridCaptions.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
			this.gridCaptions.ColumnHeadersHeight = 24;
			this.gridCaptions.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.gridCaptions.ColumnsWidth = 0;
			this.gridCaptions.FootHeightResize = true;
			this.gridCaptions.FootTop = 0;
			this.gridCaptions.FootVisible = false;
			this.gridCaptions.IsTabKey = true;
			this.gridCaptions.Location = new Point(123, 41);
			this.gridCaptions.Margin = new Padding(2);
			this.gridCaptions.myColHeaderTreeView = null;
			this.gridCaptions.Name = StringLookup.GetString(unchecked(-159671270 - 1025345620) ^ -1185021702);
			this.gridCaptions.OldRow = -1;
			this.gridCaptions.RowHeadersWidth = 24;
			this.gridCaptions.RowTemplate.DefaultCellStyle.Font = new Font(StringLookup.GetString(1103119529 ^ -896799928 ^ -1957974245), 9f);
			this.gridCaptions.RowTemplate.DefaultCellStyle.ForeColor = Color.Black;
			this.gridCaptions.Size = new Size(56, 52);
			this.gridCaptions.StopFoot = false;
			this.gridCaptions.TabIndex = 1242;
			this.gridCaptions.Visible = false;
			this.gridCaptions.CellDoubleClick += new DataGridViewCellEventHandler(this.gridCaptions_CellDoubleClick);
			this.gridCaptions.CellMouseClick += new DataGridViewCellMouseEventHandler(this.gridCaptions_CellMouseClick);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.AutoValidate = AutoValidate.EnablePreventFocusChange;
			base.ClientSize = new Size(802, 531);
			base.Controls.Add(this.gridCaptions);
			base.Controls.Add(this.btnImportText);
			base.Controls.Add(this.btnSelectFolder);
			base.Controls.Add(this.lblBusy);
			base.Controls.Add(this.txtOutputFolder);
			base.Controls.Add(this.txtOutputFile);
			base.Controls.Add(this.btnPlayOutput);
			base.Controls.Add(this.btnFontColor);
			base.Controls.Add(this.btnRecognize);
			base.Controls.Add(this.cboTargetLanguage);
			base.Controls.Add(this.btnFont);
			base.Controls.Add(this.numLineLength);
			base.Controls.Add(this.btnBurnSubtitles);
			base.Controls.Add(this.btnToggleGrid);
			base.Controls.Add(this.lblTranslate);
			base.Controls.Add(this.numSegmentSilence);
			base.Controls.Add(this.cboSourceLanguage);
			base.Controls.Add(this.menuStrip);
			base.Controls.Add(this.lblLanguage);
			base.Controls.Add(this.lblVideoInfo);
			base.Controls.Add(this.btnOpenVideo);
			base.Controls.Add(this.txtVideoFile);
			base.Controls.Add(this.lblVideoFile);
			base.Controls.Add(this.lblLineLength);
			base.Controls.Add(this.lblSilence);
			base.Controls.Add(this.lblOutputFolder);
			base.Controls.Add(this.lblOutputFile);
			base.Controls.Add(this.mediaPlayer);
			base.Icon = (Icon)componentResourceManager.GetObject(StringLookup.GetString(576929367 >> 4 ^ 36058789));
			base.Name = StringLookup.GetString(-1281668720 ^ -1419162496 ^ 418518618);
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = StringLookup.GetString(103043497 ^ 103039735);
			base.FormClosing += new FormClosingEventHandler(this.Captions_FormClosing);
			base.FormClosed += new FormClosedEventHandler(this.Captions_FormClosed);
			base.Load += new EventHandler(this.Captions_Load);
			base.Resize += new EventHandler(this.Captions_Resize);
			((ISupportInitialize)this.numLineLength).EndInit();
			((ISupportInitialize)this.numSegmentSilence).EndInit();
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.gridMenu.ResumeLayout(false);
			((ISupportInitialize)this.mediaPlayer).EndInit();
			((ISupportInitialize)this.gridCaptions).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// ffmpeg executable in the application folder. GetVideoSize and RunFfmpeg both start it.
		/// </summary>
		private string ffmpegPath = Application.StartupPath + StringLookup.GetString(1982243965 << 5 ^ -992703782);

		/// <summary>
		/// External player used by OpenWithPlayer.
		/// </summary>
		private string playerPath = Application.StartupPath + StringLookup.GetString(~-202139236 ^ 202138561);

		private string toolPath = Application.StartupPath + StringLookup.GetString(-461661875 ^ -461661049);

		/// <summary>
		/// Set together with txtVideoFile on open. Burning reads this field, while recognition
		/// reads the text box.
		/// </summary>
		private string videoFile = "";

		private int videoWidth = 0;

		private int videoHeight = 0;

		/// <summary>
		/// Whole seconds from the last probe. Recognition re-probes it before splitting.
		/// </summary>
		private int videoSeconds = 0;

		private string workPath = Application.StartupPath + StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006718710);

		private DataHelper dataHelper = new DataHelper();

		private ServiceSettings settings = new ServiceSettings();

		private SpeechTranscriber transcriber = new SpeechTranscriber();

		/// <summary>
		/// Caption rows shared by the grid, recognition, import, translation and burning.
		/// </summary>
		private DataTable captionTable = new DataTable();

		/// <summary>
		/// Bound to cboSourceLanguage; SelectedIndex indexes its rows directly.
		/// </summary>
		private DataTable sourceLanguageTable = new DataTable();

		/// <summary>
		/// Bound to cboTargetLanguage; row 0 means no translation.
		/// </summary>
		private DataTable targetLanguageTable = new DataTable();
	}
}
