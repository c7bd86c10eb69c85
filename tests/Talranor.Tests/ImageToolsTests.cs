using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SpeechTranslationConfig;
using SqliteStorage;
using Talranor.UI;
using Xunit;

namespace Talranor.Tests
{
    // The image editor (MatImage) and its twin, the Camdraw program (MatForm), driven through their own
    // handlers; the names are MatImage's, Twin gives MatForm's.
    public class ImageToolsTests : IDisposable
    {
        const string Twin = "TempBitmap=second_Bitmap InputButton_Click=btnopen_Click TempImage_MouseDown=panelDraw_Down TempImage_MouseMove=panelDraw_MouseMove " +
            "TempImage_MouseUp=panelDraw_Up TempImage_MouseClick=panelDraw_MouseClick YdyCheckBox=radioPencil EllipseCheckBox=radioClip " +
            "PolyCheckBox=radiodo EraserCheckBox=radioCulling PenCheckBox=radioPan MoveCheckBox=radioRect FillImage=rectrefdo_Click ClearInsideMenuItem_Click=rectdo_Click " +
            "EraserPanel_MouseClick=picSign_MouseClick CopyPanel_MouseDown=panelDraw_MouseMove_toLeftDown CopyPanel_MouseMove=MyPanel_MouseMove_toLeftDown " +
            "CopyPanel_MouseUp=panelDraw_MouseUp_toLeftDown LBLButton=radioClear ResizeComboBox=comboboxImageType FillButton_Click=btnImportAndExport_Click " +
            "InBitmapButton_Click=btnImageOpen_Click pictureBox1=pictureBoxImg pictureBox1_MouseDown=picImg_MouseDown pictureBox1_MouseMove=picImg_MouseMove " +
            "pictureBox1_MouseUp=picImg_MouseUp pictureBox1_DoubleClick=button18_Click ZoomInButton_Click=btnBigImage_Click SizeAdjustButton_Click=btnImgResize_Click " +
            "NextButton_Click=btnUndo_Click PrevioiusButton_Click=Redo BloadButton_Click=btnclear_Click SaveButton_Click=butsave_Click DropButton=btnsave " +
            "DropButton_Click=btnsave_Click outFilePath=textBoxPath OutBitmapButton_Click=btnRemoveSky_Click";
        static readonly ServiceSettings settings = new ServiceSettings();
        static readonly string dir = Path.Combine(Path.GetTempPath(), "talranor-image-tests");
        static readonly Color Blue = Color.FromArgb(70, 130, 180);
        Form form;

        static ImageToolsTests()
        {
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            var image = new Bitmap(300, 200, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Blue);
                g.FillRectangle(Brushes.Red, 100, 50, 100, 100);
                g.FillEllipse(Brushes.Yellow, 20, 20, 50, 50);
            }
            image.Save(Path.Combine(dir, "a.png"), ImageFormat.Png);
            image.Save(Path.Combine(dir, "a.jpg"), ImageFormat.Jpeg);
            using (var overlay = new Bitmap(40, 40))
            {
                using (Graphics g = Graphics.FromImage(overlay))
                    g.Clear(Color.Lime);
                overlay.Save(Path.Combine(dir, "b.png"), ImageFormat.Png);
            }
            using (var camdraw = new MatForm())
                camdraw.Show();   // its licence check: a fresh install is in its trial
        }

        public void Dispose() { form?.Dispose(); }

        string N(string name)
        {
            string pair = form is MatForm ? Twin.Split(' ').FirstOrDefault(p => p.StartsWith(name + "=")) : null;
            return pair == null ? name : pair.Substring(name.Length + 1);
        }
        object Call(string name, params object[] args) => form.GetType().GetMethod(N(name), BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        T Get<T>(string name) => (T)form.GetType().GetField(N(name), BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        Color Px(int x, int y) => Get<Bitmap>("TempBitmap").GetPixel(x, y);
        void Is(Color c, int x, int y) => Assert.Equal(c.ToArgb(), Px(x, y).ToArgb());
        void Mouse(string handler, int x, int y, MouseButtons b = MouseButtons.Left, object sender = null) => Call(handler, sender ?? form, new MouseEventArgs(b, 1, x, y, 0));
        void Drag(int x0, int y0, int x1, int y1, string on = "TempImage_", object sender = null)
        {
            Mouse(on + "MouseDown", x0, y0, MouseButtons.Left, sender);
            Mouse(on + "MouseMove", x1, y1, MouseButtons.Left, sender);
            Mouse(on + "MouseUp", x1, y1, MouseButtons.Left, sender);
        }
        void Tool(string box) { Get<CheckBox>(box).Checked = false; Get<CheckBox>(box).Checked = true; }

        // Answers the next modal dialog the action opens.
        static void Answer(Action<Form> answer, Action action)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (modal == null)
                    return;
                timer.Stop();
                answer(modal);
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
        }
        static void Click(Form dialog, string text) => dialog.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
        static void OpenFile(string path, Action action) => Answer(d => { d.Controls.OfType<ComboBox>().First(c => c.Focused).Text = path; Click(d, "Open"); }, action);
        void Open(string kind, string file)
        {
            form = kind == "MatForm" ? new MatForm() : (Form)new MatImage();
            form.Show();
            OpenFile(Path.Combine(dir, file), () => Call("InputButton_Click", form, EventArgs.Empty));
        }

        [Theory, InlineData("MatImage"), InlineData("MatForm")]
        public void ShapesClearToWhiteWithUndoRedoAndOriginal(string kind)
        {
            Open(kind, "a.png");
            Tool("YdyCheckBox");
            Drag(60, 120, 10, 100);                      // dragged up and left
            Is(Color.White, 30, 110);
            Tool("EllipseCheckBox");
            Drag(90, 40, 210, 160);                      // everything outside the ellipse
            Is(Color.White, 5, 5);
            Is(Color.Red, 150, 100);
            Call("NextButton_Click", form, EventArgs.Empty);
            Is(Blue, 5, 5);
            Call("PrevioiusButton_Click", form, EventArgs.Empty);
            Is(Color.White, 5, 5);
            Call("NextButton_Click", form, EventArgs.Empty);
            Tool("YdyCheckBox");
            Drag(220, 20, 280, 60);                      // an edit after an undo: undone again, back before it
            Call("NextButton_Click", form, EventArgs.Empty);
            Is(Blue, 5, 5);
            Is(Blue, 250, 40);
            Answer(d => Click(d, "OK"), () => Call("BloadButton_Click", form, EventArgs.Empty));
            Is(Blue, 30, 110);
            foreach (string fill in new[] { "FillImage", "ClearInsideMenuItem_Click" })
            {
                Tool("PolyCheckBox");
                Drag(100, 20, 250, 100);
                Drag(250, 100, 100, 180);
                Call(fill, form, EventArgs.Empty);      // the right-click menu: keep, then clear the inside
            }
            Is(Color.White, 5, 5);
            Is(Color.White, 150, 100);
        }

        [Theory, InlineData("MatImage"), InlineData("MatForm")]
        public void EraserPenAndMoveSelection(string kind)
        {
            Open(kind, "a.png");
            Tool("EraserCheckBox");
            Mouse("TempImage_MouseMove", 30, 150, MouseButtons.None);
            Call("EraserPanel_MouseClick", form, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Is(Color.White, 28, 148);
            Tool("PenCheckBox");
            Get<Button>("LBLButton").BackColor = Color.Black;
            Mouse("TempImage_MouseClick", 240, 30);
            Is(Color.Black, 240, 30);
            Tool("MoveCheckBox");
            Drag(190, 140, 110, 60);                     // cut 110..190 x 60..140 out of the red square
            Is(Color.White, 150, 100);
            Drag(40, 40, -50, 10, "CopyPanel_");         // and drop it at (20, 30)
            Is(Color.Red, 25, 35);
        }

        [Theory, InlineData("MatImage"), InlineData("MatForm")]
        public void ColourRangeAndColourLibraryRemoveColours(string kind)
        {
            Open(kind, "a.png");                         // pure colours
            var mode = Get<ComboBox>("ResizeComboBox");
            mode.SelectedIndex = 1;
            Drag(120, 70, 180, 130);                     // the range of the red square's colours
            Call("FillButton_Click", form, EventArgs.Empty);
            Is(Color.White, 150, 100);
            Assert.True(Px(5, 5).B > 150);
            mode.SelectedIndex = 2;
            Drag(35, 35, 55, 55);                        // the yellow's colours into the library
            Call("FillButton_Click", form, EventArgs.Empty);
            Is(Color.White, 45, 45);
            Is(Color.White, 25, 45);                     // and outside the dragged square
            mode.SelectedIndex = 0;
            Assert.True(Get<CheckBox>("MoveCheckBox").Enabled);
        }

        [Theory, InlineData("MatImage"), InlineData("MatForm")]
        public void OverlayZoomScaleAndCanvas(string kind)
        {
            Open(kind, "a.png");
            OpenFile(Path.Combine(dir, "b.png"), () => Call("InBitmapButton_Click", form, EventArgs.Empty));
            var overlay = Get<PictureBox>("pictureBox1");
            Drag(20, 20, 220, 120, "pictureBox1_", overlay);     // move it to (200, 100)
            Drag(39, 39, 59, 69, "pictureBox1_", overlay);       // and pull its corner: 60 x 70
            Call("pictureBox1_DoubleClick", overlay, EventArgs.Empty);
            Is(Color.Lime, 255, 165);
            Call("ZoomInButton_Click", form, EventArgs.Empty);
            Assert.Equal(new Size(330, 220), Get<Bitmap>("TempBitmap").Size);
            Answer(d => Click(d, "取消"), () => Call("SizeAdjustButton_Click", form, EventArgs.Empty));
            Assert.Equal(new Size(330, 220), Get<Bitmap>("TempBitmap").Size);
            Answer(d =>
            {
                var boxes = d.Controls.OfType<TextBox>().OrderBy(t => t.Top).ToArray();
                boxes[0].Text = "150";
                boxes[1].Text = "100";
                Click(d, "确定");
            }, () => Call("SizeAdjustButton_Click", form, EventArgs.Empty));
            Assert.Equal(new Size(150, 100), Get<Bitmap>("TempBitmap").Size);
            Drag(148, 98, 220, 160);                     // the canvas's bottom-right corner
            Assert.Equal(new Size(220, 160), Get<Bitmap>("TempBitmap").Size);
            Is(Color.White, 200, 150);
        }

        [Theory, InlineData("MatImage"), InlineData("MatForm")]
        public void SaveMakesWhiteTransparentAndSaveAsWritesTheFolder(string kind)
        {
            string saved = Path.Combine(dir, kind + ".png"), folder = Path.Combine(dir, kind);
            File.Copy(Path.Combine(dir, "a.png"), saved, true);
            Directory.CreateDirectory(folder);
            Open(kind, kind + ".png");
            Tool("YdyCheckBox");
            Drag(10, 100, 60, 120);
            Call("SaveButton_Click", form, EventArgs.Empty);
            using (var image = new Bitmap(new MemoryStream(File.ReadAllBytes(saved))))
            {
                Assert.Equal(0, image.GetPixel(30, 110).A);
                Assert.Equal(Blue.ToArgb(), image.GetPixel(5, 5).ToArgb());
            }
            Assert.True(Get<Button>("DropButton").Enabled);
            Get<TextBox>("outFilePath").Text = folder;
            Call("DropButton_Click", form, EventArgs.Empty);
            using (var image = new Bitmap(new MemoryStream(File.ReadAllBytes(Directory.GetFiles(folder, "*.png").Single()))))
                Assert.Equal(0, image.GetPixel(30, 110).A);
        }

        [Theory, InlineData("MatImage"), InlineData("MatForm")]
        public void BackgroundRemovalShowsTheResultAndAsksOutsideTheTrial(string kind)
        {
            string folder = Path.Combine(dir, kind + "-matting");
            Open(kind, "a.png");
            Get<TextBox>("outFilePath").Text = folder;
            Call("OutBitmapButton_Click", form, EventArgs.Empty);
            Assert.Equal(0, Px(5, 5).A);                 // the corner's colour is the background
            Is(Color.Red, 150, 100);
            Assert.Single(Directory.GetFiles(folder));
            Directory.Delete(folder, true);
            settings.SetIsEnabled(false);
            settings.SetMaxCost(0);
            try
            {
                Answer(d => d.DialogResult = DialogResult.Cancel, () => Call("OutBitmapButton_Click", form, EventArgs.Empty));
                Assert.False(Directory.Exists(folder));
            }
            finally
            {
                settings.SetIsEnabled(true);
            }
        }

        [Fact]
        public void CamdrawTrialEndsAfterSevenDays()
        {
            var database = new SqliteDatabase();
            string day = database.GetDataTable("select Day from Xuke", null).Rows[0][0].ToString();
            string key = settings.GetTranslationTimeoutSeconds();
            string old = new Gradients.DataHelper().EncryptText(DateTime.Now.AddDays(-8).ToString("yyyy-MM-dd HH:mm:ss"), key);
            try
            {
                database.ExecuteCommand("update Xuke set Day=@d", new[] { new SQLiteParameter("@d", old) });
                using (var camdraw = new MatForm())
                {
                    camdraw.Show();
                    Assert.False(settings.GetIsEnabled());
                }
            }
            finally
            {
                database.ExecuteCommand("update Xuke set Day=@d", new[] { new SQLiteParameter("@d", day) });
                using (var camdraw = new MatForm())
                    camdraw.Show();
            }
            Assert.True(settings.GetIsEnabled());
        }

        [Fact]
        public void ShowImageShowsTheImageFile()
        {
            form = new ShowImage { imgFile = Path.Combine(dir, "a.png") };
            form.Show();
            Assert.Equal(new Size(300, 200), form.Controls.OfType<PictureBox>().Single().Image.Size);
        }

        [Fact]
        public void ConverterWritesTheChosenFormatRotatedAndResized()
        {
            string folder = Path.Combine(dir, "converted");
            var converter = new ImageForm();
            form = converter;
            converter.Show();
            foreach (string file in new[] { "a.jpg", "a.png" })
                OpenFile(Path.Combine(dir, file), () => Call("btnSelectImage_Click", form, EventArgs.Empty));
            var grid = Get<DataGridView>("dgv");
            grid.Rows[0].Selected = true;
            Call("btnDelRow_Click", form, EventArgs.Empty);
            Assert.Equal(new[] { Path.Combine(dir, "a.png") }, Get<DataTable>("table").Rows.Cast<DataRow>().Select(r => r[0]));
            Get<TextBox>("txt目标目录").Text = folder;
            Get<ComboBox>("cmbThumb").SelectedIndex = 2;
            ModesTests.Type(Get<NumericUpDown>("numThumbWidth"), 40, 64);
            ModesTests.Type(Get<NumericUpDown>("numThumbHeigth"), 30, 48);
            var format = Get<ComboBox>("cmb目标格式");
            string[] magic = { "FF-D8", "FF-D8", "42-4D", "89-50", "47-49", "49-49", "", "00-00" };
            foreach (int i in new[] { 0, 2, 3, 4, 5, 7 })
            {
                format.SelectedIndex = i;
                Get<ComboBox>("cmb旋转").SelectedIndex = i == 7 ? 0 : 2;  // 90 degrees
                Answer(d => Click(d, "Cancel"), () => Call("btnTransform_Click", form, EventArgs.Empty));
                byte[] data = File.ReadAllBytes(Path.Combine(folder, "a." + format.Text));
                Assert.Equal(magic[i], BitConverter.ToString(data, 0, 2));
                if (i != 7)
                    using (var image = Image.FromStream(new MemoryStream(data)))
                        Assert.Equal(new Size(48, 64), image.Size);
            }
            Directory.Delete(folder, true);
            settings.SetIsEnabled(false);
            settings.SetMaxCost(0);
            try
            {
                Answer(d => d.DialogResult = DialogResult.Cancel, () => Call("btnTransform_Click", form, EventArgs.Empty));
                Assert.Empty(Directory.GetFiles(folder));
            }
            finally
            {
                settings.SetIsEnabled(true);
            }
            Call("btnClear_Click", form, EventArgs.Empty);
            Assert.Equal(0, grid.Rows.Count);
        }
    }
}
