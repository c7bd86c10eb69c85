/*
 * Defines the state of a large media window: playback, recording, effects, theme, layout and log
 * controls, the empty DataTables and helper objects created with each form, paths built under the
 * application's startup folder, recording handles, and colour palettes. Every field initializer
 * runs before the constructor body, so all string lookups and colour parsing finish first; the
 * constructor then calls InitializeComponent and afterwards MendNumbers over the resulting control
 * tree. MendNumbers is static and internal, so other windows can apply the same number-box
 * adjustments to their own controls. MediaFile reads and writes one static field shared by every
 * Media instance, while AppId, ApiId and ApiKey wrap per-instance fields.
 */
using Talranor.BLL;
using ThoughtWorks.QRCode.Codec;
using Gradients;
using SpeechTranslationConfig;
using VoiceTranscription;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;

namespace Talranor.UI
{
    public partial class Media : Form
    {
        /// <summary>
        /// Static, so one value is shared by every Media form in the process: setting MediaFile on
        /// one window changes what all the others read back.
        /// </summary>
        private static string DefaultCategory;

        /// <summary>
        /// Hidden from debugger variable windows only; the AppId property below still exposes the
        /// value to any code holding the form.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string appIdValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string apiIdValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string apiKeyValue;

        private AxWMPLib.AxWindowsMediaPlayer mediaPlayer;
        private DataGridView activeGrid;
        private Graphics drawSurface;
        private ImageList Thumbnails;
        private Label busyLabel;
        private MenuStrip mainMenu;
        private ToolStripMenuItem fileMenuItem;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem saveMenuItem;
        private ToolStripMenuItem exitMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem aboutMenuItem;
        private ToolStripMenuItem viewMenuItem;
        private ToolStripMenuItem toolsMenuItem;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem contextCopyItem;
        private ToolStripMenuItem contextPasteItem;
        private ToolStripMenuItem contextDeleteItem;
        private GroupBox settingsGroup;
        private NumericUpDown volumeUpDown;
        private NumericUpDown speedUpDown;
        private Label speedLabel;
        private NumericUpDown durationUpDown;
        private Label durationLabel;
        private Label volumeLabel;
        private Button PlaybackButton;
        private Button pauseButton;
        private GroupBox recordGroup;
        private NumericUpDown bitrateUpDown;
        private NumericUpDown channelUpDown;
        private TextBox outputPathBox;
        private Label outputPathLabel;
        private Label sampleRateLabel;
        private NumericUpDown sampleRateUpDown;
        private Button browseButton;
        private ComboBox deviceComboBox;
        private Button startRecordButton;
        private ComboBox formatCombo;
        private Label formatLabel;
        private Button stopRecordButton;
        private Label deviceLabel;
        private CheckBox DeleteCheckBox;
        private Panel previewPanel;
        private NumericUpDown intervalInput;
        private CheckBox intervalCheckBox;
        private Button refreshButton;
        private DataGridView fileGrid2;
        private Button moveUpButton;
        private Button moveDownButton;
        private Label intervalLabel;
        private GroupBox transportGroup;
        private Button nextButton;
        private Button previousButton;
        private DataGridView dataGrid;
        private Label SizeLabel;
        private GroupBox effectsGroup;
        private NumericUpDown ClipLengthInput;
        private NumericUpDown echoUpDown;
        private Label reverbLabel;
        private Label echoLabel;
        private Panel visualizerPanel;
        private Button visualizerButton;
        private ListView ThumbnailList;
        private DataGridView ImageGrid;
        private Button tagAddButton;
        private Button tagRemoveButton;
        private TextBox titleBox;
        private TextBox pathTextBox;
        private TextBox albumBox;
        private Button actionButton;
        private Label fileLabel;
        private Button ProcessButton;
        private Label bitDepthLabel;
        private NumericUpDown bitDepthUpDown;
        private NumericUpDown DurationInput;
        private Label bufferLabel;
        private ComboBox categoryComboBox;
        private ComboBox channelComboBox;
        private NumericUpDown gainUpDown;
        private NumericUpDown leftUpDown;
        private NumericUpDown heightUpDown;
        private NumericUpDown widthUpDown;
        private Button colorButton;
        private Label exportLabel;
        private Label exportPathLabel;
        private Label exportFormatLabel;
        private Button importButton;
        private ComboBox MediaTypeBox;
        private Label presetLabel;
        private Label themeLabel;
        private Label colorLabel;
        private ComboBox ModeCombo;
        private GroupBox themeGroup;
        private Label accentLabel;
        private ComboBox accentComboBox;
        private GroupBox layoutGroup;
        private Label layoutLabel;
        private ComboBox layoutComboBox;
        private GroupBox shortcutGroup;
        private NumericUpDown hotkeyUpDown;
        private Label hotkeyLabel;
        private NumericUpDown notifyUpDown;
        private NumericUpDown timeoutUpDown;
        private Label notifyLabel;
        private Label timeoutLabel;
        private GroupBox logGroup;
        private global::DDataGrid fileGrid;
        private CheckBox autoScrollCheckBox;
        private NumericUpDown ValueInput;
        private Label ValueLabel;
        private ComboBox SecondaryCombo;
        private TextBox fileTextBox;
        private Button clearLogButton;
        private Label HintLabel;
        private Button copyLogButton;
        private Panel HintPanel;
        private ComboBox toolbarComboBox;
        private Label toolbarLabel;
        private Button toolbarButton;
        private Panel statusPanel;
        private Button openFolderButton;
        private Button clearButton;
        private Button deleteFileButton;
        private Button renameButton;
        private Button duplicateButton;
        private Label sizeLabel;
        private Label countLabel;
        private Button undoButton;
        private CheckBox columnVisibilityCheckBox;
        private Button redoButton;
        private ComboBox sourceComboBox;
        private Label sourceLabel;
        private NumericUpDown OpacityInput;
        private Label silenceLabel;
        private Panel meterPanel;
        private Button PasteButton;
        private Label peakLabel;
        private Button calibrateButton;
        private NumericUpDown offsetUpDown;
        private NumericUpDown scaleUpDown;
        private Button applyButton;
        private Label offsetLabel;
        private NumericUpDown thresholdUpDown;
        private TextBox filePathTextBox;
        private Label notesLabel;
        private Button cancelButton;
        private ToolStripMenuItem toolsTimerMenuItem;
        private Label coverLabel;
        private PictureBox coverPictureBox;
        private CheckBox coverCheckBox;
        private Button coverButton;
        private TabControl mainTabs;
        private TabPage playerTab;
        private TabPage recorderTab;
        private ToolStripMenuItem windowMenuItem;
        private ToolStripMenuItem messageMenuItem;
        private Panel gridPanel;
        private Button fillTimesButton;
        private NumericUpDown rateUpDown;
        private Label videoSizeLabel;
        /// <summary>
        /// Each of these tables starts with no columns or rows; every new Media form gets its own
        /// separate set.
        /// </summary>
        private DataTable playlistTable = new DataTable();
        private DataTable ImageTable = new DataTable();
        private DataTable fileTable = new DataTable();
        private DataTable dataTable = new DataTable();
        private DataTable deviceTable = new DataTable();
        private DataTable presetTable = new DataTable();
        private DataTable PrimaryTable = new DataTable();
        private DataTable SecondaryTable = new DataTable();
        private DataTable themeTable = new DataTable();
        private DataTable layoutTable = new DataTable();
        private DataTable VideoTable = new DataTable();
        /// <summary>
        /// Application.StartupPath has no trailing separator, and string.Concat inserts none, so
        /// the looked-up suffix must begin with its own separator for the result to be a path
        /// inside the startup folder.
        /// </summary>
        private string ffmpegPath = string.Concat(Application.StartupPath, ResourceStrings.StringLookup.Get(~-202139236 ^ 202138393));
        private string cachePath = string.Concat(Application.StartupPath, ResourceStrings.StringLookup.Get(1718612772 ^ 1718613638));
        private string tempPath = string.Concat(Application.StartupPath, ResourceStrings.StringLookup.Get(~-591761676 ^ 591762625));
        private string currentPath = "";
        private int videoWidth = 0;
        private int videoHeight = 0;
        private double videoDuration = 0d;
        /// <summary>
        /// These helpers are constructed together with the form, so a constructor that throws in
        /// any of them stops the Media window from being created at all.
        /// </summary>
        private DataHelper dataStore = new DataHelper();
        private ServiceSettings apiClient = new ServiceSettings();
        private SpeechTranscriber cacheManager = new SpeechTranscriber();
        private Talranor.BLL.Translation translator = new Talranor.BLL.Translation();
        private WxPayment paymentClient = new WxPayment();
        private int selectedIndex = 0;
        /// <summary>
        /// Starts at -1, below any zero-based row or item index, so no track counts as current
        /// until one is set.
        /// </summary>
        private int currentTrack = -1;
        /// <summary>
        /// Allocates four slots, each null until a table is assigned; reading one before that gives
        /// null.
        /// </summary>
        private DataTable[] backingTables = new DataTable[4];
        private int offsetX = 384;
        private int offsetY = 288;
        private string captionText = ResourceStrings.StringLookup.Get(-251943439 ^ -251950825);
        private string footerText = ResourceStrings.StringLookup.Get(-26233970 ^ -26239716);
        private string footerText2 = ResourceStrings.StringLookup.Get(-558377065 ^ -558368663);
        private string lastCellValue = ResourceStrings.StringLookup.Get(unchecked(-(-894236914)) ^ 894224480);
        private decimal balanceAmount = default(decimal);
        private decimal feeAmount = default(decimal);
        private string selectedFilePath = "";
        /// <summary>
        /// Eight names, each resolved once when the form is built; code that indexes this array
        /// must stay within 0 to 7.
        /// </summary>
        private string[] formatNames = new string[]
        {
            ResourceStrings.StringLookup.Get(1898400519 ^ 1898412957),
            ResourceStrings.StringLookup.Get(-26233970 ^ -26246354),
            ResourceStrings.StringLookup.Get(unchecked(1372612501 + -946830584) ^ 425777723),
            ResourceStrings.StringLookup.Get(-1256194691 ^ -1256206895),
            ResourceStrings.StringLookup.Get(1103119529 ^ -896799928 ^ -1957985193),
            ResourceStrings.StringLookup.Get(-1255225231 ^ -1255221833),
            ResourceStrings.StringLookup.Get(842144418 ^ 842148368),
            ResourceStrings.StringLookup.Get(781496420 ^ 781495336)
        };
        /// <summary>
        /// Recording starts with the microphone source selected.
        /// </summary>
        private Media.RecordType recordSource = Media.RecordType.microphone;
        /// <summary>
        /// Both capture objects and the writer stay null until a recording is set up; WaveInEvent
        /// reads from an input device, while WasapiLoopbackCapture records what the system is
        /// playing, and WaveFileWriter writes the captured samples to a WAV file.
        /// </summary>
        private NAudio.Wave.WaveInEvent micCapture = null;
        private NAudio.Wave.WasapiLoopbackCapture loopbackCapture = null;
        private NAudio.Wave.WaveFileWriter audioWriter = null;
        /// <summary>
        /// One channel, that is mono, until a recording sets another count.
        /// </summary>
        private int recordingChannels = 1;
        private ListViewItem selectedItem = null;
        private bool isDragging = false;
        private float scaleFactor = 1.87f;
        /// <summary>
        /// Created here with no interval or Tick handler attached; a Windows Forms timer raises
        /// Tick on the UI thread, so its handler can touch controls directly.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Ten slots, each default(Color), which is Color.Empty, until filled.
        /// </summary>
        private Color[] palette = new Color[10];
        private int dragIndex = 0;
        private Point dragStart = default(Point);
        private int hoverIndex = 0;
        private int scrollOffset = 0;
        private int peakCount = 0;
        private int frameCount = 0;
        private int ColorEditEnabled = 1;
        private Color[] PaletteA = new Color[] { Color.Red, Color.Pink, Color.Orange, Color.Yellow, Color.OrangeRed };
        private Color[] PaletteB = new Color[] { Color.Cyan, Color.Blue, Color.Green, Color.Purple, Color.SpringGreen };
        private Color[] spectrumColors = new Color[] { Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Cyan, Color.Blue, Color.Purple, Color.Wheat };
        /// <summary>
        /// Two named colours followed by eight parsed from looked-up HTML colour strings; the
        /// parsing happens during field initialization, so a string ColorTranslator.FromHtml
        /// rejects would make creating the form fail.
        /// </summary>
        private Color[] goldPalette = new Color[]
        {
            Color.Gold,
            Color.Yellow,
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(-2014577752 ^ -2014590192)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(1112318318 << 3 ^ 308624316)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(~-1725528795 ^ 1725516346)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(-657633544 ^ -657621492)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(-660824440 ^ -660820096)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(1381588040 ^ 1381592404)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(547721137 ^ 547733121)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(781496420 ^ 781484320))
        };
        private Color[] accentPalette = new Color[]
        {
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(1376627474 >> 4 ^ 86046803)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(-1256194691 ^ -1256202359)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(-1589125145 << 4 ^ 343793014)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(-1350060118 ^ -1350069070)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(1698760291 ^ 1698768201)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(unchecked(2070619872 + 1216930986) ^ -1007408970)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(-1491417251 >> 2 ^ -372862311)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(1596620413 ^ 1596611869))
        };
        /// <summary>
        /// The unchecked block lets the integer arithmetic in these lookup keys wrap on overflow
        /// instead of throwing.
        /// </summary>
        private Color[] waveColors = unchecked(new Color[]
        {
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(811053438 ^ 811040806)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(773894509 - -1514353041 ^ -2006723694)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(-(-1130661606) ^ 1130674022)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(-843589129 >> 4 ^ -52737013)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(1957266983 ^ 1957279631)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(582600105 ^ 582611989)),
            ColorTranslator.FromHtml(ResourceStrings.StringLookup.Get(1511974463 >> 1 ^ 755974863))
        });
        private Random jitterSource = new Random();
        private char flatSymbol = '♭';
        private int savedPlayerWidth = 0;
        private int savedPlayerHeight = 0;
        /// <summary>
        /// A rate of 1 means normal playback speed.
        /// </summary>
        private double playbackRate = 1d;
        /// <summary>
        /// Built from a backslash-separated literal, unlike the paths above, which take their
        /// separators from looked-up strings.
        /// </summary>
        private string tempImage = Application.StartupPath + @"\Temp\preview.jpg";
        /// <summary>
        /// The spaces on both sides let this ffmpeg input option be joined straight between other
        /// command-line arguments without extra separators.
        /// </summary>
        private string MediaTrackDownPat = " -i ";
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must come first: MendNumbers only reaches controls already in the
        /// Controls tree, so any box added after this point is not adjusted.
        /// </summary>
        public Media()
        {
            InitializeComponent();
            MendNumbers(this);
        }

        // Mono draws a right-aligned NumericUpDown's digits under its arrows, and leaves the mark of its own last change of
        // the text set when that text stayed the same: the next typed number is then taken for its own, and Value keeps the old one.
        // Each window with number boxes calls this (their double-click is mended in Program.MonoClicks).
        internal static void MendNumbers(Control parent)
        {
            // Mono defines a Mono.Runtime type and the .NET Framework does not, so on Windows .NET
            // the lookup returns null and the method changes nothing.
            if (Type.GetType("Mono.Runtime") == null)
            {
                return;
            }
            // Recursion descends into every child, so boxes nested inside group boxes, panels and
            // tab pages are reached as well as direct children of the window.
            foreach (Control c in parent.Controls)
            {
                if (c is NumericUpDown box)
                {
                    // Left alignment keeps the digits clear of the spin arrows that would
                    // otherwise cover them.
                    box.TextAlign = HorizontalAlignment.Left;
                    // On every key press, reflection clears the non-public ChangingText flag
                    // before the key is handled, so the typed text is treated as a user edit and
                    // Value updates; calling MendNumbers twice on the same window attaches a
                    // second, identical handler.
                    box.KeyDown += (s, e) => typeof(UpDownBase).GetProperty("ChangingText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(box, false);
                }
                // Runs for every control, not only NumericUpDown, because any container may hold
                // further boxes.
                MendNumbers(c);
            }
        }

        /// <summary>
        /// Reads and writes the static DefaultCategory field rather than per-instance state, so the
        /// value outlives any single form and is the same for all of them.
        /// </summary>
        public string MediaFile
        {
            get
            {
                return DefaultCategory;
            }
            set
            {
                DefaultCategory = value;
            }
        }

        /// <summary>
        /// Plain wrappers with no validation: null or empty values are stored as given.
        /// </summary>
        public string AppId { get => appIdValue; set => appIdValue = value; }
        public string ApiId { get => apiIdValue; set => apiIdValue = value; }
        public string ApiKey { get => apiKeyValue; set => apiKeyValue = value; }
    }
}
