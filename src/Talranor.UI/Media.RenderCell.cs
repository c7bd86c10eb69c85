/*
 * Renders one grid row's text into a PNG image, using the row's cells for its settings: font,
 * style number, padding, colors, shadow, square shape and rotation. The font is scaled to the
 * output video height, and long text can be wrapped by inserting `flatSymbol` as a line separator.
 * Depending on the style, each line is painted with a single gradient brush or one character at a
 * time. The final image size is written back into the row before the bitmap is either saved
 * directly or handed to `RotateBitmap`, which rotates it with OpenCV and writes the file. The
 * remaining handlers set the mode controls' visibility and defaults from `ModeCombo`, and fill
 * combo cells in newly added grid rows.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using OpenCvSharp.Extensions;
using OpenCvSharp;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace Talranor.UI
{
    public partial class Media : Form
    {
        private void RenderCellToImage(DataGridViewRow row, string outputPath)
        {
            AllowTransparency = true;
            string text = row.Cells[ResourceStrings.StringLookup.GetString(1898400519 ^ 1898401231)].Value.ToString();
            int style = Convert.ToInt32(row.Cells[ResourceStrings.StringLookup.GetString(-1255225231 ^ -1255218585)].Value);
            System.Drawing.Font font = row.Cells[ResourceStrings.StringLookup.GetString(-398642867 ^ -640457948 ^ 837702817)].Style.Font;
            // Scales the cell's font in floating point, then truncates the result to a whole size.
            // Example: size 20, `videoHeight` 1080 and `offsetX` 540 give 20 × 1080 / 540 = 40.
            font = new System.Drawing.Font(font.Name, (int)(font.Size * 1d * videoHeight / offsetX), font.Style);

            // Automatic wrapping runs only when the looked-up substring is absent from the text;
            // otherwise the text keeps whatever separators it already has.
            if (text.IndexOf(ResourceStrings.StringLookup.GetString(103043497 ^ 103033097)) < 0)
            {
                // The temporary `Label` exists only to supply a `Graphics` for `MeasureString`,
                // and it is disposed as soon as the single probe width has been read.
                Label probe = new Label();
                Graphics probeGraphics = probe.CreateGraphics();
                int charWidth = (int)probeGraphics.MeasureString(ResourceStrings.StringLookup.GetString(866381218 ^ 866379408), font).Width;
                probeGraphics.Dispose();
                probe.Dispose();
                // Line capacity is derived from the probe width. Example: `videoWidth` 1920 and a
                // probe width of 48 give 1.2 × 1920 / 48 = 48 characters per line.
                int charsPerLine = (int)(1.2 * videoWidth / charWidth);
                int breakCount = text.Length / charsPerLine;
                for (int i = 1; i <= breakCount; i++)
                {
                    // The offset `charsPerLine * i + (i - 1)` skips the separators already
                    // inserted. Example: with 10 per line and 25 characters, `breakCount` is 2, so
                    // separators go in at 10 and then at 21 (20 characters plus the first
                    // separator).
                    text = text.Insert(charsPerLine * i + (i - 1), flatSymbol.ToString());
                }
                // When the length is an exact multiple of the line capacity, the last insert lands
                // at the very end. Example: 20 characters at 10 per line yields a trailing
                // separator, which is removed here so no empty final line is produced.
                if (text.Length > 0 && text.Substring(text.Length - 1, 1) == flatSymbol.ToString())
                {
                    text = text.Substring(0, text.Length - 1);
                }
            }

            dataStore.CountSubstring(text, flatSymbol.ToString());
            Label measureLabel = new Label();
            Graphics measure = measureLabel.CreateGraphics();
            // Height is measured on the text with separators stripped, so `lineHeight` is the
            // height of a single line and serves as the row pitch for every line.
            string flatText = text.Replace(flatSymbol.ToString(), "");
            int lineWidth = (int)measure.MeasureString(flatText, font).Width;
            int lineHeight = (int)measure.MeasureString(flatText, font).Height;
            // `topPadding` starts equal to `padding` and is enlarged only when a background fill
            // is drawn.
            int padding = Convert.ToInt32(row.Cells[ResourceStrings.StringLookup.GetString(-1281668720 ^ -1419162496 ^ 418525258)].Value);
            int topPadding = padding;
            string[] lines = text.Split(new char[] { flatSymbol });
            // `maxWidth` ends up as the widest line, because the first line seeds it and each
            // later line can replace it.
            int maxWidth = (int)measure.MeasureString(lines[0], font).Width;
            if (lines.Length > 1)
            {
                for (int i = 1; i < lines.Length; i++)
                {
                    lineWidth = (int)measure.MeasureString(lines[i], font).Width;
                    if (lineWidth > maxWidth)
                    {
                        maxWidth = lineWidth;
                    }
                }
            }

            // A true result selects whole-line drawing, which covers styles up to 1 and styles 3,
            // 5 and 7. Styles 2, 4 and 6 take the per-character branch below.
            bool wholeLine = !(style > 1 && style != 3 && style != 5) || style == 7;
            // Per-character layout gets 3% extra width; whole-line layout does not. Example:
            // `maxWidth` 200 with `padding` 10 gives 226 here, or 220 once the next block applies.
            int imageWidth = (int)(maxWidth * 1.03) + 2 * padding;
            int imageHeight = lineHeight * lines.Length + 2 * padding;
            if (wholeLine)
            {
                imageWidth = maxWidth + 2 * padding;
            }
            // A nonzero value in this cell forces a square image whose height equals the computed
            // width.
            if (Convert.ToInt32(row.Cells[ResourceStrings.StringLookup.GetString(811053438 ^ 811041804)].Value) != 0)
            {
                imageHeight = imageWidth;
            }

            Bitmap image = new Bitmap(imageWidth, imageHeight);
            // The final pixel size is stored back into the row, so the grid reflects the size of
            // the image that was written.
            row.Cells[ResourceStrings.StringLookup.GetString(948348110 ^ 948342494)].Value = image.Width;
            row.Cells[ResourceStrings.StringLookup.GetString(1957266983 ^ 1957276717)].Value = image.Height;
            Graphics canvas = Graphics.FromImage(image);
            // The canvas stays fully transparent unless there is padding. With padding, it is
            // filled with the cell's back color at alpha 255 × (100 − opacity) / 100; an opacity
            // of 40 gives 153. `Color.FromArgb` throws outside 0–255, so `OpacityInput` must stay
            // within 0–100.
            canvas.Clear(Color.Transparent);
            if (padding > 0)
            {
                // Only padded images push the text down by 1.5× the padding, for example 10
                // becomes 15. The left padding is not changed.
                topPadding = (int)(topPadding * 1.5);
                canvas.Clear(Color.FromArgb((int)(255m * (100m - OpacityInput.Value) / 100m), row.Cells[ResourceStrings.StringLookup.GetString(866381218 ^ 866375928)].Style.BackColor));
            }
            canvas.TextRenderingHint = TextRenderingHint.AntiAlias;
            // Gives `brush` a value before any line is drawn, so the `Dispose` at the end has an
            // object even when every line is empty. `PaletteA` and `PaletteB` need an element 0.
            LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, 10, 10), PaletteA[0], PaletteB[0], LinearGradientMode.Horizontal);
            ColorBlend blend = new ColorBlend();
            float charStep = (float)maxWidth / (float)text.Length;

            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                text = lines[lineIndex];
                if (text.Length == 0)
                {
                    continue;
                }
                charStep = (float)measure.MeasureString(text, font).Width / (float)text.Length;
                float left = 0f;
                float top = lineIndex * lineHeight;
                if (lineIndex > 0)
                {
                    left = (maxWidth - (float)measure.MeasureString(lines[lineIndex], font).Width) / 2f;
                }
                if (wholeLine)
                {
                    // A positive value in this cell draws a shadow: the text is drawn first in a
                    // cell's back color, shifted by two cell offsets, so the main text painted
                    // afterwards sits on top of it.
                    if (Convert.ToInt32(row.Cells[ResourceStrings.StringLookup.GetString(472286411 ^ 472297035)].Value) > 0)
                    {
                        canvas.DrawString(text, font, new SolidBrush(row.Cells[ResourceStrings.StringLookup.GetString(-970840571 + 265416676 ^ -705413271)].Style.BackColor),
                            new PointF(left + padding + (float)Convert.ToDouble(row.Cells[ResourceStrings.StringLookup.GetString(-1717301458 ^ -1717295698)].Value),
                                       top + topPadding + (float)Convert.ToDouble(row.Cells[ResourceStrings.StringLookup.GetString(95330035 ^ 95335539)].Value)));
                    }
                    // Style 0 runs its gradient horizontally; every other whole-line style runs it
                    // vertically.
                    LinearGradientMode lineMode = style == 0 ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
                    brush = new LinearGradientBrush(new Rectangle((int)(left + padding), (int)(top + topPadding), lineWidth, lineHeight),
                        row.Cells[ResourceStrings.StringLookup.GetString(-894095651 >> 3 ^ -111762669)].Style.ForeColor,
                        row.Cells[ResourceStrings.StringLookup.GetString(unchecked(2070619872 + 1216930986) ^ -1007415998)].Style.BackColor,
                        lineMode);
                    // When this flag cell is true, the two-color brush is replaced with a
                    // three-stop blend: the fore color at 0, then back colors at 0.5 and 1.
                    if (Convert.ToBoolean(row.Cells[ResourceStrings.StringLookup.GetString(-807359981 ^ -807370625)].Value))
                    {
                        blend.Colors = new Color[]
                        {
                            row.Cells[ResourceStrings.StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006719434)].Style.ForeColor,
                            row.Cells[ResourceStrings.StringLookup.GetString(1511974463 >> 1 ^ 755987927)].Style.BackColor,
                            row.Cells[ResourceStrings.StringLookup.GetString(1563438798 ^ 1563428002)].Style.BackColor
                        };
                        blend.Positions = new float[] { 0f, 0.5f, 1f };
                        brush = new LinearGradientBrush(new Rectangle(0, 0, lineWidth, lineHeight),
                            row.Cells[ResourceStrings.StringLookup.GetString(1563438798 ^ 1563437062)].Style.ForeColor,
                            row.Cells[ResourceStrings.StringLookup.GetString(unchecked(1929778150 + -1428960778) ^ 500816660)].Style.BackColor,
                            lineMode);
                        brush.InterpolationColors = blend;
                    }
                    if (style == 5)
                    {
                        // `Next(0, 4)` returns 0 to 3, so both `PaletteA` and `PaletteB` must hold
                        // at least four colors. A fresh random pick is made for every line.
                        int first = jitterSource.Next(0, 4);
                        int second = jitterSource.Next(0, 4);
                        int third = jitterSource.Next(0, 4);
                        brush = new LinearGradientBrush(new Rectangle(0, 0, lineWidth, lineHeight), PaletteA[first], PaletteB[second], LinearGradientMode.Vertical);
                        if (Convert.ToBoolean(row.Cells[ResourceStrings.StringLookup.GetString(-1854818326 << 5 ^ 775345964)].Value))
                        {
                            blend.Colors = new Color[] { PaletteA[first], PaletteA[second], PaletteA[third] };
                            blend.Positions = new float[] { 0f, 0.5f, 1f };
                            brush = new LinearGradientBrush(new Rectangle(0, 0, lineWidth, lineHeight), PaletteA[first], PaletteA[second], LinearGradientMode.Vertical);
                            brush.InterpolationColors = blend;
                        }
                    }
                    // Style 7 spreads four random `PaletteA` colors at roughly thirds along the
                    // vertical gradient.
                    if (style == 7)
                    {
                        int first = jitterSource.Next(0, 4);
                        int second = jitterSource.Next(0, 4);
                        int third = jitterSource.Next(0, 4);
                        int fourth = jitterSource.Next(0, 4);
                        blend.Colors = new Color[] { PaletteA[first], PaletteA[second], PaletteA[third], PaletteA[fourth] };
                        blend.Positions = new float[] { 0f, 0.3333f, 0.6666f, 1f };
                        brush = new LinearGradientBrush(new Rectangle(0, 0, lineWidth, lineHeight), PaletteA[first], PaletteA[second], LinearGradientMode.Vertical);
                        brush.InterpolationColors = blend;
                    }
                    canvas.DrawString(text, font, brush, new PointF(left + padding, top + topPadding));
                }
                else
                {
                    // `charScale` stays at 1, so each per-character brush is as wide as
                    // `charStep`, truncated to an int.
                    float charScale = 1f;
                    for (int charIndex = 0; charIndex < text.Length; charIndex++)
                    {
                        string character = text.Substring(charIndex, 1);
                        // The per-character shadow is drawn only for styles up to 6, using a
                        // cell's back color and two cell offsets, just as the whole-line branch
                        // does.
                        if (Convert.ToInt32(row.Cells[ResourceStrings.StringLookup.GetString(811053438 ^ 811047934)].Value) > 0 && style <= 6)
                        {
                            canvas.DrawString(character, font, new SolidBrush(row.Cells[ResourceStrings.StringLookup.GetString(-850085727 ^ -850095583)].Style.BackColor),
                                new PointF(left + padding + (float)Convert.ToDouble(row.Cells[ResourceStrings.StringLookup.GetString(-657633544 ^ -657628040)].Value),
                                           top + topPadding + (float)Convert.ToDouble(row.Cells[ResourceStrings.StringLookup.GetString(unchecked(-1357926158 + -778216377) ^ -2136135751)].Value)));
                        }
                        if (style >= 2 && style <= 6)
                        {
                            // Style 2 builds a horizontal gradient from the row's cell colors,
                            // with the same optional three-stop blend as the whole-line path;
                            // style 4 uses random palette colors and style 6 uses four random
                            // stops. Each brush is one `charStep` wide, so the pattern repeats for
                            // every character.
                            if (style == 2)
                            {
                                brush = new LinearGradientBrush(new Rectangle(0, 0, (int)(charStep * charScale), lineHeight),
                                    row.Cells[ResourceStrings.StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817819352)].Style.ForeColor,
                                    row.Cells[ResourceStrings.StringLookup.GetString(1833002233 ^ 1833001521)].Style.BackColor,
                                    LinearGradientMode.Horizontal);
                                if (Convert.ToBoolean(row.Cells[ResourceStrings.StringLookup.GetString(1144559951 ^ 1144566563)].Value))
                                {
                                    blend.Colors = new Color[]
                                    {
                                        row.Cells[ResourceStrings.StringLookup.GetString(1975706706 ^ 1975706266)].Style.ForeColor,
                                        row.Cells[ResourceStrings.StringLookup.GetString(-1376731581 ^ 574979287 ^ -1883913124)].Style.BackColor,
                                        row.Cells[ResourceStrings.StringLookup.GetString(-1941031427 << 2 ^ 825818520)].Style.BackColor
                                    };
                                    blend.Positions = new float[] { 0f, 0.5f, 1f };
                                    brush = new LinearGradientBrush(new Rectangle(0, 0, (int)(charStep * charScale), lineHeight),
                                        row.Cells[ResourceStrings.StringLookup.GetString(-255210411 ^ -255210851)].Style.ForeColor,
                                        row.Cells[ResourceStrings.StringLookup.GetString(939033476 ^ -2136864263 ^ -1218802507)].Style.BackColor,
                                        LinearGradientMode.Horizontal);
                                    brush.InterpolationColors = blend;
                                }
                            }
                            if (style == 4)
                            {
                                int first = jitterSource.Next(0, 4);
                                int second = jitterSource.Next(0, 4);
                                int third = jitterSource.Next(0, 4);
                                brush = new LinearGradientBrush(new Rectangle(0, 0, (int)(charStep * charScale), lineHeight), PaletteA[first], PaletteB[second], LinearGradientMode.Horizontal);
                                if (Convert.ToBoolean(row.Cells[ResourceStrings.StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006726510)].Value))
                                {
                                    blend.Colors = new Color[] { PaletteA[first], PaletteA[second], PaletteA[third] };
                                    blend.Positions = new float[] { 0f, 0.5f, 1f };
                                    brush = new LinearGradientBrush(new Rectangle(0, 0, (int)(charStep * charScale), lineHeight), PaletteA[first], PaletteA[second], LinearGradientMode.Horizontal);
                                    brush.InterpolationColors = blend;
                                }
                            }
                            if (style == 6)
                            {
                                int first = jitterSource.Next(0, 4);
                                int second = jitterSource.Next(0, 4);
                                int third = jitterSource.Next(0, 4);
                                int fourth = jitterSource.Next(0, 4);
                                blend.Colors = new Color[] { PaletteA[first], PaletteA[second], PaletteA[third], PaletteA[fourth] };
                                blend.Positions = new float[] { 0f, 0.3333f, 0.6666f, 1f };
                                brush = new LinearGradientBrush(new Rectangle(0, 0, (int)(charStep * charScale), lineHeight), PaletteA[first], PaletteA[second], LinearGradientMode.Horizontal);
                                brush.InterpolationColors = blend;
                            }
                            canvas.DrawString(character, font, brush, new PointF(left + padding, top + topPadding));
                            // Each character is drawn at the same baseline, and `left` advances by
                            // the line's average character width.
                            left += charStep * 1f;
                        }
                    }
                }
            }

            // A nonzero value in this cell sends the bitmap to `RotateBitmap` with the angle from
            // another cell, and that method writes the file itself. Otherwise the image is saved
            // as a PNG unchanged.
            if (Convert.ToInt32(row.Cells[ResourceStrings.StringLookup.GetString(unchecked(1547394971 + 319222046) ^ 1866622411)].Value) != 0)
            {
                RotateBitmap(image, Convert.ToDouble(row.Cells[ResourceStrings.StringLookup.GetString(1225226297 ^ 1225215307)].Value), outputPath);
            }
            else
            {
                image.Save(outputPath, ImageFormat.Png);
            }
            // The bitmap is released only after saving or rotating, because both paths read from
            // it.
            image.Dispose();
            brush.Dispose();
            font.Dispose();
            measure.Dispose();
            canvas.Dispose();
            ReleaseMemory();
        }

        public void RotateBitmap(Bitmap bmp, double angle, string output)
        {
            // Converts the bitmap to an OpenCV `Mat` and rotates it about a point on the right
            // edge, 30% of the way down. Example: a 400×200 image turns about (400, 60). OpenCV
            // treats a positive angle as counterclockwise. The output keeps the source size, so
            // corners that rotate out are lost and uncovered areas get the constant border fill.
            // `ImWrite` picks the file format from the output path.
            Mat source = BitmapConverter.ToMat(bmp);
            OpenCvSharp.Point center = new OpenCvSharp.Point(source.Cols * 1d, source.Rows * 0.3);
            Mat matrix = Cv2.GetRotationMatrix2D((Point2f)center, angle, 1d);
            Mat rotated = new Mat();
            Cv2.WarpAffine(source, rotated, matrix, source.Size(), InterpolationFlags.Linear, BorderTypes.Constant);
            Cv2.ImWrite(output, rotated);
            Cv2.WaitKey(0);
            Cv2.DestroyAllWindows();
        }

        public Image RotateImg(Image img, int angle)
        {
            // The `%` leaves a negative angle negative, for example −450 becomes −90. GDI+ still
            // rotates correctly with a negative angle.
            angle %= 360;
            double radian = angle * Math.PI / 180d;
            double cos = Math.Cos(radian);
            double sin = Math.Sin(radian);
            int width = img.Width;
            int height = img.Height;
            // The new canvas is the bounding box of the rotated rectangle. Example: 100×50 at 90°
            // gives roughly 50×100, and truncation toward zero can shave a pixel.
            int newWidth = (int)Math.Max(Math.Abs(width * cos - height * sin), Math.Abs(width * cos + height * sin));
            int newHeight = (int)Math.Max(Math.Abs(width * sin - height * cos), Math.Abs(width * sin + height * cos));
            Bitmap result = new Bitmap(newWidth, newHeight);
            Graphics graphics = Graphics.FromImage(result);
            graphics.InterpolationMode = InterpolationMode.Bilinear;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            // The offset centers the original rectangle on the new canvas. Example: 100×50 on a
            // 50×100 canvas gives an offset of (−25, 25), which places the rotation center at (25,
            // 50), the middle of the canvas.
            System.Drawing.Point offset = new System.Drawing.Point((newWidth - width) / 2, (newHeight - height) / 2);
            Rectangle bounds = new Rectangle(offset.X, offset.Y, width, height);
            System.Drawing.Point center = new System.Drawing.Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            // The translate–rotate–translate sequence makes `RotateTransform`, which turns
            // clockwise in degrees, pivot around the image center instead of the canvas origin.
            graphics.TranslateTransform(center.X, center.Y);
            graphics.RotateTransform(angle);
            graphics.TranslateTransform(-center.X, -center.Y);
            graphics.DrawImage(img, bounds);
            graphics.ResetTransform();
            graphics.Save();
            graphics.Dispose();
            // The returned bitmap is new, and the caller must dispose it.
            return result;
        }

        private void OnModeChanged(object sender, EventArgs e)
        {
            RefreshModeControls();
        }

        /// <summary>
        /// `SecondaryCombo` is hidden first, so only mode 7 can make it visible again further down.
        /// </summary>
        private void RefreshModeControls()
        {
            SecondaryCombo.Visible = false;
            // Modes 6 and 7 share `ValueInput`: mode 6 uses one decimal place with a default of 1,
            // and mode 7 uses whole numbers with a default of 90. Setting `Value` before
            // `DecimalPlaces` resets the value every time the mode is refreshed.
            if (ModeCombo.SelectedIndex == 6 || ModeCombo.SelectedIndex == 7)
            {
                ValueLabel.Visible = true;
                ValueInput.Visible = true;
                if (ModeCombo.SelectedIndex == 6)
                {
                    ValueLabel.Text = ResourceStrings.StringLookup.GetString(1563438798 ^ 1563469198);
                    ValueInput.Value = decimal.One;
                    ValueInput.DecimalPlaces = 1;
                    SecondaryCombo.Visible = false;
                }
                else
                {
                    ValueLabel.Text = ResourceStrings.StringLookup.GetString(939033476 ^ -2136864263 ^ -1218838219);
                    ValueInput.Value = 90m;
                    ValueInput.DecimalPlaces = 0;
                    SecondaryCombo.Visible = true;
                }
            }
            else
            {
                ValueLabel.Visible = false;
                ValueInput.Visible = false;
            }
            if (ModeCombo.SelectedIndex == 9)
            {
                HintLabel.Text = ResourceStrings.StringLookup.GetString(1718612772 ^ 1718581364);
                HintPanel.Visible = true;
            }
            else
            {
                HintPanel.Visible = false;
            }
            // When the mode text contains the looked-up substring, an `InputText` dialog opens
            // prefilled from `ModeCombo.Tag`. The tag must not be null, or `ToString` throws. An
            // empty reply keeps the previous tag; any other reply replaces it.
            if (ModeCombo.Text.IndexOf(ResourceStrings.StringLookup.GetString(1996421492 ^ 1996404904)) >= 0)
            {
                InputText dialog = new InputText();
                dialog.Text = ResourceStrings.StringLookup.GetString(103043497 ^ 103078647);
                dialog.Message_ = ModeCombo.Tag.ToString();
                dialog.ShowDialog();
                if (dialog.Message_ != "")
                {
                    ModeCombo.Tag = dialog.Message_;
                }
            }
        }

        /// <summary>
        /// The refresh also runs on mouse down, so clicking the combo while a prompting mode is
        /// selected opens the dialog again.
        /// </summary>
        private void OnModeMouseDown(object sender, MouseEventArgs e)
        {
            RefreshModeControls();
        }

        /// <summary>
        /// Runs only for the row at `e.RowIndex`. It calls `dataStore.SetComboBoxCell` twice with
        /// looked-up names, first with `PrimaryTable` and then with `SecondaryTable`.
        /// </summary>
        private void OnRowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            dataStore.SetComboBoxCell(ImageGrid, ResourceStrings.StringLookup.GetString(1225226297 ^ 1225214673), e.RowIndex,
                ResourceStrings.StringLookup.GetString(-1292912344 >> 3 ^ -161645033),
                ResourceStrings.StringLookup.GetString(369356511 >> 5 ^ 11572808), PrimaryTable);
            dataStore.SetComboBoxCell(ImageGrid, ResourceStrings.StringLookup.GetString(-1642167773 ^ -1642155775), e.RowIndex,
                ResourceStrings.StringLookup.GetString(~-1725528795 ^ 1725559784),
                ResourceStrings.StringLookup.GetString(1453936581 << 6 ^ -1437370242), SecondaryTable);
        }
    }
}
