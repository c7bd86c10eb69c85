/*
 * Helper members of the media form fall into three groups: text measurement scaled to video size,
 * process launching through ffmpegPath, tempPath or cachePath, and UI handlers that switch panels
 * or edit grid rows. WordSize is the core of the text group; MeasureWrappedTextSize and MaxQuan
 * build on it. WordSize depends on the videoWidth, videoHeight, offsetX and offsetY fields shared
 * with the rest of the form. Several handlers combine titleBox, albumBox and pathTextBox into file
 * paths. The mode handler first hides every group, then shows only the panels for
 * MediaTypeBox.SelectedIndex.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Talranor.UI
{
    public partial class Media : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sets c (width) and e (height) for text a drawn in font b. The text is measured after
        /// dataStore.RemoveBetweenMarkers removes a marked span. If the text then holds several
        /// '♭'-separated pieces, only the piece with the most characters is measured.
        /// </summary>
        private void MeasureWrappedTextSize(string a, System.Drawing.Font b, ref int c, ref int e)
        {
            string g = dataStore.RemoveBetweenMarkers(a, ResourceStrings.StringLookup.GetString(unchecked(1372612501 + -946830584) ^ 425759237), ResourceStrings.StringLookup.GetString(-1941031427 << 2 ^ 825818468));
            // This first measurement is the result when no '♭' separator is present, because the
            // split then gives one element and the if below is skipped.
            WordSize(b, g, ref c, ref e);
            g = g.Replace(ResourceStrings.StringLookup.GetString(1820043763 ^ -2121545372 ^ -303032265), ResourceStrings.StringLookup.GetString(1184638376 ^ 1184651652));
            string[] h = g.Split(new char[]{'♭'});
            if (h.Length > 1)
            {
                // While the longest piece is found, c holds character counts rather than a
                // measured width. The strict > keeps the earlier piece on ties: pieces "ab",
                // "abcd", "wxyz" give n = "abcd" with c = 4. WordSize then overwrites c with the
                // real width.
                c = h[0].Length;
                string n = h[0];
                for (int o = 1; o < h.Length; o++)
                {
                    if (h[o].Length > c && h[o].Length > 0)
                    {
                        n = h[o];
                        c = h[o].Length;
                    }
                }
                WordSize(b, n, ref c, ref e);
            }
        }
        /// <summary>
        /// Enables or disables the six action buttons together. Only enabling (true) also hides
        /// busyLabel and forces a garbage collection through ReleaseMemory; false changes only the
        /// buttons.
        /// </summary>
        private void SetControlsEnabled(bool a)
        {
            ProcessButton.Enabled = a;
            pauseButton.Enabled = a;
            importButton.Enabled = a;
            actionButton.Enabled = a;
            stopRecordButton.Enabled = a;
            browseButton.Enabled = a;
            if (a)
            {
                busyLabel.Visible = false;
                ReleaseMemory();
            }
        }
        /// <summary>
        /// Turns a Color into text with its channels in blue, green, red order. Each channel is
        /// formatted, and the joined text is cut into three two-character hex slices, so each
        /// channel's formatted text must be exactly two hex digits. For example, if R=255, G=128,
        /// B=0 give "FF8000", then c=255, e=128, g=0, and the format receives (0, 128, 255).
        /// </summary>
        private string ColorToBgrText(System.Drawing.Color a)
        {
            string b = a.R.ToString(ResourceStrings.StringLookup.GetString(472286411 ^ 472297335)) + a.G.ToString(ResourceStrings.StringLookup.GetString(unchecked(537208697 + 1051527463) ^ 1588730652)) + a.B.ToString(ResourceStrings.StringLookup.GetString(-1350060118 ^ -1350067178));
            int c = int.Parse(b.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            int e = int.Parse(b.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            int g = int.Parse(b.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            return string.Format(ResourceStrings.StringLookup.GetString(~-1118067699 ^ 1118072886), (object)g, (object)e, (object)c);
        }
        /// <summary>
        /// Rewrites color names that follow a marker in a into BGR text from ColorToBgrText. If the
        /// marker is absent, a is left unchanged.
        /// </summary>
        private void ReplaceColorNames(ref string a)
        {
            if (a.IndexOf(ResourceStrings.StringLookup.GetString(-850085727 ^ -850095177)) < 0)
            {
            }
            else
            {
                // The four strings act as possible terminators that end a color name; the nearest
                // one found after the marker wins.
                string[] b = new string[]{ResourceStrings.StringLookup.GetString(1888676943 ^ 1888667359), ResourceStrings.StringLookup.GetString(1493286819 ^ 1493286733), ResourceStrings.StringLookup.GetString(unchecked(-(-894236914)) ^ 894227268), ResourceStrings.StringLookup.GetString(1428984116 << 4 ^ 1388912346)};
                int[] c = new int[b.Length];
                // Each pass converts at most one distinct name, so at most ten names are rewritten
                // per call. Replace changes every copy of marker plus name, so a repeated name is
                // handled in a single pass.
                for (int g = 0; g < 10; g++)
                {
                    // h is the text from three characters past the first remaining marker, so each
                    // pass starts again at the first marker still in a.
                    string h = a.Substring(a.IndexOf(ResourceStrings.StringLookup.GetString(unchecked(1547394971 + 319222046) ^ 1866628015)) + 3);
                    for (int m = 0; m < b.Length; m++)
                    {
                        c[m] = h.IndexOf(b[m]);
                    }
                    // Keeps the nearest terminator found (non-negative index) in b[0] and c[0];
                    // terminators not found (-1) are skipped.
                    for (int o = 1; o < b.Length; o++)
                    {
                        if (c[o] < c[0] && !(c[o] < 0))
                        {
                            c[0] = c[o];
                            b[0] = b[o];
                        }
                    }
                    // The check > 0 needs a non-empty name before the terminator. A terminator at
                    // position 0, or none at all, skips this pass. Color.FromName gives zero R, G
                    // and B for an unknown name, so an unknown name still becomes text.
                    if (h.IndexOf(b[0]) > 0)
                    {
                        h = h.Substring(0, h.IndexOf(b[0]));
                        a = a.Replace(ResourceStrings.StringLookup.GetString(1511974463 >> 1 ^ 755980297) + h, ResourceStrings.StringLookup.GetString(unchecked(-(1717301458)) ^ -1717296028) + ColorToBgrText(System.Drawing.Color.FromName(h)) + ResourceStrings.StringLookup.GetString(~-1725528795 ^ 1725518144));
                    }
                }
            }
        }
        /// <summary>
        /// Runs a full collection and then waits for finalizers, which blocks the calling thread.
        /// busyLabel is hidden afterwards.
        /// </summary>
        private void ReleaseMemory()
        {
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            busyLabel.Visible = false;
        }
        /// <summary>
        /// Runs tempPath with a between two fixed strings and returns its trimmed standard output
        /// as an int. ReadToEnd returns once the output stream closes, so no WaitForExit is needed.
        /// Convert.ToInt32 throws FormatException for text that isn't an integer and
        /// OverflowException for a value out of range.
        /// </summary>
        private int RunCommandForInt(string a)
        {
            System.Diagnostics.Process b = new System.Diagnostics.Process();
            b.StartInfo.FileName = tempPath;
            b.StartInfo.Arguments = ResourceStrings.StringLookup.GetString(-873864238 ^ 1030908785 ^ -157611837) + a + ResourceStrings.StringLookup.GetString(-807359981 ^ -807362217);
            b.StartInfo.RedirectStandardOutput = true;
            b.StartInfo.UseShellExecute = false;
            b.StartInfo.CreateNoWindow = true;
            b.Start();
            string c = b.StandardOutput.ReadToEnd().Trim();
            int e = System.Convert.ToInt32(c);
            return e;
        }
        /// <summary>
        /// Runs ffmpegPath with arguments a and returns what it wrote to standard error. The stream
        /// is read to its end before WaitForExit. Any exception while starting or reading, such as
        /// a missing executable, gives an empty string instead.
        /// </summary>
        private string RunProcessCaptureError(string a)
        {
            System.Diagnostics.ProcessStartInfo b = new System.Diagnostics.ProcessStartInfo(ffmpegPath, a);
            b.UseShellExecute = false;
            b.CreateNoWindow = true;
            b.RedirectStandardOutput = true;
            b.RedirectStandardError = true;
            b.RedirectStandardInput = true;
            string c = null;
            System.IO.StreamReader e = null;
            try
            {
                try
                {
                    System.Diagnostics.Process g = System.Diagnostics.Process.Start(b);
                    e = g.StandardError;
                    c = e.ReadToEnd();
                    g.WaitForExit();
                    g.Close();
                }
                catch (System.Exception)
                {
                    c = string.Empty;
                }
            }
            finally
            {
                // The error stream is closed in finally, so it is released even if WaitForExit or
                // Close throws after it was assigned.
                if (e != null)
                {
                    e.Close();
                    e.Dispose();
                }
            }
            return c;
        }
        /// <summary>
        /// Runs ffmpegPath hidden and blocks until it exits; every exception is swallowed, so a
        /// failed start is silent. First a gets a fixed prefix added when needed, and the two user
        /// paths inside it are wrapped.
        /// </summary>
        private void LaunchHiddenProcess(string a)
        {
            try
            {
                using (System.Diagnostics.Process b = new System.Diagnostics.Process())
                {
                    // The length check comes first so that Substring(0, 9) never throws; any a
                    // shorter than nine characters always gets the prefix.
                    if (a.Length < 9 || a.Substring(0, 9) != ResourceStrings.StringLookup.GetString(unchecked(-970840571 + 265416676) ^ -705423067))
                    {
                        a = ResourceStrings.StringLookup.GetString(-1941087447 ^ -1941088309) + a;
                    }
                    string c = titleBox.Text.Trim() + System.IO.Path.DirectorySeparatorChar + albumBox.Text.Trim();
                    // The path from titleBox and albumBox is wrapped only when it contains the
                    // looked-up string at a position above 0 and a does not already hold it
                    // wrapped. This keeps a second call from wrapping it twice. Replace wraps
                    // every copy.
                    if (c.IndexOf(ResourceStrings.StringLookup.GetString(-538573206 ^ -538571922)) > 0 && a.IndexOf(ResourceStrings.StringLookup.GetString(-1350060118 ^ -1350058770) + c + ResourceStrings.StringLookup.GetString(-461661875 ^ -461663735)) < 0)
                    {
                        a = a.Replace(c, ResourceStrings.StringLookup.GetString(1112318318 << 3 ^ 308609076) + c + ResourceStrings.StringLookup.GetString(1557602951 ^ 1557604803));
                    }
                    // The same wrapping rule as above, applied to the path in pathTextBox.
                    string e = pathTextBox.Text.Trim();
                    if (e.IndexOf(ResourceStrings.StringLookup.GetString(1493286819 ^ 1493283495)) > 0 && a.IndexOf(ResourceStrings.StringLookup.GetString(unchecked(1547394971 + 319222046) ^ 1866619901) + e + ResourceStrings.StringLookup.GetString(-1589125145 << 4 ^ 343799092)) < 0)
                    {
                        a = a.Replace(e, ResourceStrings.StringLookup.GetString(-538573206 ^ -538571474) + e + ResourceStrings.StringLookup.GetString(-116705510 >> 3 ^ -14586457));
                    }
                    b.StartInfo.FileName = ffmpegPath;
                    // Mono splits the arguments as a POSIX shell would: a \ or ' outside "..." is escaped to reach ffmpeg as on Windows
                    b.StartInfo.Arguments = ResourceStrings.StringLookup.GetString(unchecked(1372612501 + -946830584) ^ 425781145) + System.Text.RegularExpressions.Regex.Replace(a, "\"[^\"]*\"|[\\\\']", m => m.Value.Length > 1 ? m.Value : "\\" + m.Value);
                    b.StartInfo.UseShellExecute = false;
                    b.StartInfo.RedirectStandardInput = false;
                    b.StartInfo.RedirectStandardOutput = false;
                    b.StartInfo.RedirectStandardError = false;
                    b.StartInfo.CreateNoWindow = true;
                    b.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    b.Start();
                    b.WaitForExit();
                    b.Close();
                    b.Dispose();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs ffmpegPath with a after a fixed prefix, in a visible window, and blocks until it
        /// exits. No quoting or prefix check is applied, standard input is redirected but never
        /// written, and exceptions are swallowed.
        /// </summary>
        private void LaunchProcess(string a)
        {
            try
            {
                using (System.Diagnostics.Process b = new System.Diagnostics.Process())
                {
                    b.StartInfo.FileName = ffmpegPath;
                    b.StartInfo.Arguments = ResourceStrings.StringLookup.GetString(1859282575 ^ 1859283851) + a;
                    b.StartInfo.UseShellExecute = false;
                    b.StartInfo.RedirectStandardInput = true;
                    b.StartInfo.RedirectStandardOutput = false;
                    b.StartInfo.RedirectStandardError = false;
                    b.StartInfo.CreateNoWindow = false;
                    b.Start();
                    b.WaitForExit();
                    b.Close();
                    b.Dispose();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs ffmpegPath with arguments a and returns its whole standard output. Unlike the other
        /// launchers, it does not catch exceptions, so a failed start reaches the caller. Both the
        /// process and the reader are disposed by using.
        /// </summary>
        private string RunProcessAndReadOutput(string a)
        {
            System.Diagnostics.ProcessStartInfo b = new System.Diagnostics.ProcessStartInfo(){FileName = ffmpegPath, Arguments = a, UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true};
            using (System.Diagnostics.Process c = System.Diagnostics.Process.Start(b))
            {
                using (System.IO.StreamReader e = c.StandardOutput)
                {
                    string g = e.ReadToEnd();
                    return g;
                }
            }
        }
        /// <summary>
        /// Writes the chosen folder into titleBox, which OpenSelectedFile and LaunchHiddenProcess
        /// combine with albumBox into a path. Cancel leaves titleBox as it was.
        /// </summary>
        private void BrowseFolderClick(object a, System.EventArgs b)
        {
            System.Windows.Forms.FolderBrowserDialog c = new System.Windows.Forms.FolderBrowserDialog();
            c.Description = ResourceStrings.StringLookup.GetString(-1292912344 >> 3 ^ -161613413);
            if (c.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                titleBox.Text = c.SelectedPath;
            }
        }
        /// <summary>
        /// Header clicks (RowIndex -1) are ignored. A click on column 1 or 2 records the player's
        /// current position in that cell. Named columns either open an image viewer or do nothing.
        /// Columns 5 and above copy the row's size into the width and height controls.
        /// </summary>
        private void ImageGridCellClick(object a, System.Windows.Forms.DataGridViewCellEventArgs b)
        {
            if (b.RowIndex < 0)
            {
            }
            else
            {
                if (b.ColumnIndex == 1 || b.ColumnIndex == 2)
                {
                    // Positions shorter than five characters after trimming are not recorded. An
                    // eight-character position is stored as is; any other length gets a fixed
                    // prefix first.
                    if (!(mediaPlayer.Ctlcontrols.currentPositionString.Trim().Length < 5))
                    {
                        ImageGrid.EndEdit(); // Mono opens the cell's editor on the second click, which would write its old text back
                        ImageGrid.Rows[b.RowIndex].Cells[b.ColumnIndex].Value = (mediaPlayer.Ctlcontrols.currentPositionString.Trim().Length == 8 ? "" : ResourceStrings.StringLookup.GetString(-1350060118 ^ -1350059300)) + mediaPlayer.Ctlcontrols.currentPositionString;
                    }
                }
                // Columns 1 and 2 still reach these name checks after the time is written.
                if (ImageGrid.Columns[b.ColumnIndex].Name == ResourceStrings.StringLookup.GetString(1958951015 ^ 584654481 ^ 1444552706))
                {
                    ShowImage m = new ShowImage();
                    m.imgFile = ImageGrid.Rows[b.RowIndex].Cells[ResourceStrings.StringLookup.GetString(-1292912344 >> 3 ^ -161626725)].Value.ToString();
                    m.Show();
                }
                else
                {
                    if (ImageGrid.Columns[b.ColumnIndex].Name == ResourceStrings.StringLookup.GetString(~-1105377592 ^ 1105366013))
                    {
                        return;
                    }
                    if (!(b.ColumnIndex < 5))
                    {
                        // Convert.ToInt32 throws for DBNull cells. Assigning a value outside the
                        // Minimum..Maximum range of widthUpDown or heightUpDown throws
                        // ArgumentOutOfRangeException.
                        widthUpDown.Value = (decimal)System.Convert.ToInt32(ImageGrid.Rows[b.RowIndex].Cells[5].Value);
                        heightUpDown.Value = (decimal)System.Convert.ToInt32(ImageGrid.Rows[b.RowIndex].Cells[6].Value);
                    }
                }
            }
        }
        /// <summary>
        /// Switches the visible panels to match MediaTypeBox.SelectedIndex. First every group is
        /// hidden, then only those for the chosen index are shown and placed. Indices 9, 12, 13,
        /// 18, -1 and anything above 20 fall through to ShowDefaultPanel. ThumbnailList is not in
        /// the hide list; only indices 1 and 2 set it.
        /// </summary>
        private void OnModeSelectedIndexChanged(object a, System.EventArgs b)
        {
            if (previousButton.Text == ResourceStrings.StringLookup.GetString(1005827558 ^ 1005822564))
            {
                // When previousButton shows the looked-up text, its click handler runs before the
                // panels change.
                previousButton.PerformClick();
            }
            // ProcessButton is re-enabled for every index, including any left disabled by
            // SetControlsEnabled(false).
            ProcessButton.Enabled = true;
            logGroup.Visible = false;
            effectsGroup.Visible = false;
            transportGroup.Visible = false;
            recordGroup.Visible = false;
            settingsGroup.Visible = false;
            themeGroup.Visible = false;
            layoutGroup.Visible = false;
            gridPanel.Visible = false;
            previewPanel.Visible = false;
            statusPanel.Visible = false;
            mainTabs.Visible = false;
            if (MediaTypeBox.SelectedIndex == 20)
            {
                // Index 20 lays recordGroup over the area below the player, 100 pixels under the
                // player's top, as wide as the client area.
                recordGroup.Location = ((System.Windows.Forms.Control)mediaPlayer).Location;
                recordGroup.Top += 100;
                recordGroup.Width = ClientSize.Width;
                recordGroup.Height = ClientSize.Height - 5;
                recordGroup.BringToFront();
                recordGroup.Visible = true;
            }
            else if (MediaTypeBox.SelectedIndex == 19)
            {
                // Index 19 opens a separate Recorder window and leaves every panel hidden.
                new Recorder().Show();
            }
            else
            {
                themeLabel.Visible = false;
                sampleRateUpDown.Visible = false;
                if (MediaTypeBox.SelectedIndex == 0)
                {
                    transportGroup.Location = gridPanel.Location;
                    transportGroup.Size = gridPanel.Size;
                    transportGroup.Visible = true;
                    transportGroup.BringToFront();
                    statusPanel.Visible = true;
                    copyLogButton.Enabled = true;
                    undoButton.Enabled = true;
                    mainTabs.Visible = true;
                }
                else if (MediaTypeBox.SelectedIndex == 1)
                {
                    ThumbnailList.Visible = true;
                    gridPanel.Visible = true;
                    gridPanel.BringToFront();
                    ImageGrid.Visible = false;
                    themeLabel.Visible = true;
                    sampleRateUpDown.Visible = true;
                }
                else if (MediaTypeBox.SelectedIndex == 2)
                {
                    gridPanel.Visible = true;
                    gridPanel.BringToFront();
                    ImageGrid.Visible = true;
                    ThumbnailList.Visible = false;
                }
                else if (MediaTypeBox.SelectedIndex == 3 || MediaTypeBox.SelectedIndex == 11)
                {
                    fileGrid2.Columns[0].Visible = true;
                    fileGrid2.Columns[1].Visible = true;
                    previewPanel.Visible = true;
                    previewPanel.BringToFront();
                    moveUpButton.Text = ResourceStrings.StringLookup.GetString(436705053 << 1 ^ 873443094);
                    intervalCheckBox.Visible = false;
                    // Indices 3 and 11 share the preview layout; only 3 shows column 1 and the
                    // three named columns.
                    if (MediaTypeBox.SelectedIndex == 3)
                    {
                        fileGrid2.Columns[1].Visible = true;
                        fileGrid2.Columns[ResourceStrings.StringLookup.GetString(~1727085830 ^ -1727078807)].Visible = true;
                        fileGrid2.Columns[ResourceStrings.StringLookup.GetString(811053438 ^ 811052520)].Visible = true;
                        fileGrid2.Columns[ResourceStrings.StringLookup.GetString(unchecked(-(-866381218)) ^ 866377546)].Visible = true;
                    }
                    else
                    {
                        fileGrid2.Columns[1].Visible = false;
                        fileGrid2.Columns[ResourceStrings.StringLookup.GetString(-1255225231 ^ -1255222047)].Visible = false;
                        fileGrid2.Columns[ResourceStrings.StringLookup.GetString(-1589125145 << 4 ^ 343794406)].Visible = false;
                        fileGrid2.Columns[ResourceStrings.StringLookup.GetString(unchecked(1339617338 + 524807399) ^ 1864429513)].Visible = false;
                    }
                }
                else if (MediaTypeBox.SelectedIndex == 4 || MediaTypeBox.SelectedIndex == 16)
                {
                    if (MediaTypeBox.SelectedIndex == 4)
                    {
                        effectsGroup.Text = ResourceStrings.StringLookup.GetString(-286603341 ^ -286636411);
                        colorLabel.Visible = true;
                        ModeCombo.Visible = true;
                    }
                    else
                    {
                        effectsGroup.Text = ResourceStrings.StringLookup.GetString(1485480013 << 1 ^ -1323974184);
                        colorLabel.Visible = false;
                        ModeCombo.Visible = false;
                    }
                    effectsGroup.Location = logGroup.Location;
                    effectsGroup.Visible = true;
                    effectsGroup.BringToFront();
                }
                else if (!(MediaTypeBox.SelectedIndex != 5 && MediaTypeBox.SelectedIndex != 6) || MediaTypeBox.SelectedIndex == 7)
                {
                    fileGrid2.Columns[0].Visible = false;
                    fileGrid2.Columns[1].Visible = false;
                    fileGrid2.Columns[ResourceStrings.StringLookup.GetString(~1727085830 ^ -1727078807)].Visible = false;
                    fileGrid2.Columns[ResourceStrings.StringLookup.GetString(1560120181 ^ 1560123363)].Visible = false;
                    fileGrid2.Columns[ResourceStrings.StringLookup.GetString(103043497 ^ 103048001)].Visible = false;
                    previewPanel.Visible = true;
                    previewPanel.BringToFront();
                    if (MediaTypeBox.SelectedIndex == 5)
                    {
                        moveUpButton.Text = ResourceStrings.StringLookup.GetString(1484654652 ^ 1484687730);
                        intervalCheckBox.Visible = true;
                    }
                    else
                    {
                        moveUpButton.Text = ResourceStrings.StringLookup.GetString(unchecked(-547915729 + -886972478) ^ -1434855715);
                        intervalCheckBox.Visible = false;
                    }
                    if (MediaTypeBox.SelectedIndex == 7)
                    {
                        shortcutGroup.Visible = true;
                        // Index 7 seeds the two controls with half the video size, using integer
                        // division, so 1280x720 gives 640 and 360. When videoWidth is 0 the
                        // current values stay.
                        if (videoWidth > 0)
                        {
                            timeoutUpDown.Value = (decimal)(videoWidth / 2);
                            notifyUpDown.Value = (decimal)(videoHeight / 2);
                        }
                    }
                    else
                    {
                        shortcutGroup.Visible = false;
                    }
                }
                else if (MediaTypeBox.SelectedIndex == 8)
                {
                    logGroup.Visible = true;
                }
                else if (MediaTypeBox.SelectedIndex == 10)
                {
                    settingsGroup.Location = logGroup.Location;
                    settingsGroup.Top -= 3;
                    settingsGroup.Visible = true;
                    settingsGroup.BringToFront();
                }
                else if (MediaTypeBox.SelectedIndex == 14)
                {
                    themeGroup.Location = logGroup.Location;
                    themeGroup.Top -= 3;
                    themeGroup.Visible = true;
                    themeGroup.BringToFront();
                }
                else if (MediaTypeBox.SelectedIndex == 15)
                {
                    fileGrid2.Columns[0].Visible = false;
                    fileGrid2.Columns[1].Visible = false;
                    fileGrid2.Columns[ResourceStrings.StringLookup.GetString(135369021 ^ 135368109)].Visible = false;
                    fileGrid2.Columns[ResourceStrings.StringLookup.GetString(1511974463 >> 1 ^ 755986313)].Visible = false;
                    fileGrid2.Columns[ResourceStrings.StringLookup.GetString(1957266983 ^ 1957278927)].Visible = false;
                    previewPanel.Visible = true;
                    previewPanel.BringToFront();
                    moveUpButton.Text = ResourceStrings.StringLookup.GetString(1484654652 ^ 1484687730);
                    intervalCheckBox.Visible = false;
                    ((System.Windows.Forms.Control)mediaPlayer).Height = ClientSize.Height - ((System.Windows.Forms.Control)mediaPlayer).Top - previewPanel.Height - 2;
                }
                else if (MediaTypeBox.SelectedIndex == 17)
                {
                    layoutGroup.Location = logGroup.Location;
                    layoutGroup.Top -= 3;
                    layoutGroup.Visible = true;
                    layoutGroup.BringToFront();
                }
                else ShowDefaultPanel();
            }
        }
        /// <summary>
        /// Only changes the z-order of fileGrid; it does not make fileGrid visible.
        /// </summary>
        private void ShowDefaultPanel()
        {
            fileGrid.BringToFront();
        }
        /// <summary>
        /// Builds a path from titleBox, a separator string and albumBox, and opens it by extension,
        /// compared in lower case. One extension starts a fixed program with the path, two others
        /// go to PlayWithExternalPlayer, and the rest open in a new TalranorMediaPlayer. Nothing
        /// happens if the file is missing.
        /// </summary>
        private void OpenSelectedFile(object a, System.EventArgs b)
        {
            string c = titleBox.Text.Trim() + ResourceStrings.StringLookup.GetString(1493286819 ^ 1493283385) + albumBox.Text.Trim();
            if (!System.IO.File.Exists(c))
            {
            }
            else if (System.IO.Path.GetExtension(c).ToLower() == ResourceStrings.StringLookup.GetString(1958951015 ^ 584654481 ^ 1444555606))
            {
                System.Diagnostics.Process.Start(ResourceStrings.StringLookup.GetString(436705053 << 1 ^ 873443170), c);
            }
            else if (System.IO.Path.GetExtension(c).ToLower() == ResourceStrings.StringLookup.GetString(1698760291 ^ 1698760953) || System.IO.Path.GetExtension(c).ToLower() == ResourceStrings.StringLookup.GetString(-765056961 ^ -765057383))
            {
                PlayWithExternalPlayer(c);
            }
            else
            {
                TalranorMediaPlayer e = new TalranorMediaPlayer();
                e.MediaFile = c;
                ((System.Windows.Forms.Control)e).Show();
            }
        }
        /// <summary>
        /// Wraps path a in one of two prefix and suffix pairs chosen by extension, then starts
        /// cachePath without waiting for it. A start failure is written to the console rather than
        /// thrown. Nothing happens if the file is missing.
        /// </summary>
        private void PlayWithExternalPlayer(string a)
        {
            if (!System.IO.File.Exists(a))
            {
            }
            else
            {
                if (System.IO.Path.GetExtension(a).ToLower() == ResourceStrings.StringLookup.GetString(1453936581 << 6 ^ -1437335590))
                {
                    a = ResourceStrings.StringLookup.GetString(unchecked(-(1323542429)) ^ -1323509487) + a + ResourceStrings.StringLookup.GetString(1958951015 ^ 584654481 ^ 1444587358);
                }
                else
                {
                    a = ResourceStrings.StringLookup.GetString(unchecked(-(-1399543877)) ^ 1399542529) + a + ResourceStrings.StringLookup.GetString(~650945206 ^ -650947059);
                }
                System.Diagnostics.ProcessStartInfo b = new System.Diagnostics.ProcessStartInfo(){FileName = cachePath, Arguments = a, UseShellExecute = false, CreateNoWindow = true, RedirectStandardInput = true};
                try
                {
                    System.Diagnostics.Process c = new System.Diagnostics.Process(){StartInfo = b};
                    c.Start();
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine(ResourceStrings.StringLookup.GetString(~-1105377592 ^ 1105377273) + e.Message);
                }
            }
        }
        /// <summary>
        /// Appends an empty row to the DataTable bound to dataGrid. DataSource must be a DataTable,
        /// or the cast throws.
        /// </summary>
        private void AddRowClick(object a, System.EventArgs b)
        {
            System.Windows.Forms.DataGridView c = dataGrid;
            System.Data.DataTable e = (System.Data.DataTable)c.DataSource;
            e.Rows.Add(System.Array.Empty<object>());
        }
        /// <summary>
        /// Only runs when SelectedIndex is below 2, which includes -1 when nothing is selected. It
        /// inserts a new row above the current row. The grid row index is used as the table index,
        /// so the two match only while the grid shows the table unsorted and unfiltered.
        /// </summary>
        private void InsertRowClick(object a, System.EventArgs b)
        {
            if (MediaTypeBox.SelectedIndex < 2)
            {
                System.Windows.Forms.DataGridView c = dataGrid;
                if (c.RowCount == 0)
                {
                    return;
                }
                System.Data.DataTable e = (System.Data.DataTable)c.DataSource;
                if (c.CurrentRow != null && c.CurrentRow.Index >= 0 && c.CurrentRow.Index < c.RowCount)
                {
                    System.Data.DataRow n = e.NewRow();
                    e.Rows.InsertAt(n, c.CurrentRow.Index);
                    c.Refresh();
                }
            }
        }
        /// <summary>
        /// Deletes the selected rows through dataStore and then redraws the grid.
        /// </summary>
        private void RefreshGridClick(object a, System.EventArgs b)
        {
            System.Windows.Forms.DataGridView c = dataGrid;
            dataStore.DeleteSelectedRows(c);
            c.Refresh();
        }
        /// <summary>
        /// After the user confirms, every row of dataTable is removed and clearButton.Tag is reset
        /// to an empty string. Cancel changes nothing.
        /// </summary>
        private void ClearGridClick(object a, System.EventArgs b)
        {
            if (System.Windows.Forms.MessageBox.Show(ResourceStrings.StringLookup.GetString(-1350060118 ^ -1350093206), ResourceStrings.StringLookup.GetString(-1687297609 ^ -1687330719), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
            {
                dataTable.Rows.Clear();
                clearButton.Tag = (object)"";
                dataGrid.Refresh();
            }
        }
        /// <summary>
        /// Forwards to RecognizeButton_Click with the same sender and arguments.
        /// </summary>
        private void RunAsyncClick(object a, System.EventArgs b)
        {
            this.RecognizeButton_Click(a, b);
        }
        /// <summary>
        /// Makes formatNames.Length passes over each row of dataTable. Each pass replaces one entry
        /// of formatNames in the text of one named column and stores the result under a named
        /// column. DBNull cells read as empty text.
        /// </summary>
        public void DeleteMark()
        {
            foreach (System.Data.DataRow b in dataTable.Rows)
            {
                for (int c = 0; c < formatNames.Length; c++)
                {
                    b[ResourceStrings.StringLookup.GetString(1859282575 ^ 1859280967)] = (object)b[ResourceStrings.StringLookup.GetString(1596620413 ^ 1596618933)].ToString().Replace(formatNames[c], ResourceStrings.StringLookup.GetString(576929367 >> 4 ^ 36060897));
                }
            }
        }
        /// <summary>
        /// Sets w and h to the size of text in font, converted from screen measurement to video
        /// coordinates. The font size is scaled by 0.92 * videoHeight / offsetX and cut to a whole
        /// number. The measured width is scaled by offsetX / videoWidth and the height by offsetY /
        /// videoHeight. Example: size 20, videoHeight 720, offsetX 1280 gives 10.35, then 10. A
        /// scaled size of 0 makes the Font constructor throw ArgumentException.
        /// </summary>
        public void WordSize(System.Drawing.Font font, string text, ref int w, ref int h)
        {
            // A temporary Label provides a Graphics object for MeasureString; the label, the
            // graphics and the scaled font are all disposed before returning.
            System.Windows.Forms.Label a = new System.Windows.Forms.Label();
            System.Drawing.Graphics b = a.CreateGraphics();
            System.Drawing.Font c = new System.Drawing.Font(font.Name, (float)(int)(font.Size * 0.92 * videoHeight / offsetX), font.Style);
            w = (int)((double)b.MeasureString(text, c).Width * (double)offsetX / videoWidth);
            h = (int)((double)b.MeasureString(text, c).Height * (double)offsetY / videoHeight);
            b.Dispose();
            a.Dispose();
            c.Dispose();
        }
        /// <summary>
        /// Returns how many copies of a fixed sample string fit in 1.2 * offsetX, cut to an int.
        /// For example, offsetX 1280 and a sample width of 64 give 24. The starting value 1000 is
        /// always overwritten, and a measured width of 0 leaves the result undefined.
        /// </summary>
        public int MaxQuan(System.Drawing.Font font1)
        {
            int a = 1000;
            int b = 0;
            int c = 0;
            WordSize(font1, ResourceStrings.StringLookup.GetString(1112318318 << 3 ^ 308609090), ref b, ref c);
            a = (int)(1.2 * offsetX / b);
            return a;
        }
    }
}
