/*
 * Supporting types for the Media form: a list-view comparer, a helper that draws rotated text,
 * per-track state for speech recognition, and the audio capture callbacks. AudioWriter feeds audio
 * from a file to an ASRController, parses each recognition message into start time, end time and
 * text, and writes rows to the owner form's tables. Which tables receive the rows depends on
 * sourceComboBox. MediaInfo carries the state that ties successive messages together. The NAudio
 * handlers stream captured bytes to the form's audioWriter and release it when capture stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Management;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Speech;
using System.Drawing.Imaging;
using Newtonsoft.Json;
using ms = Microsoft.CognitiveServices.Speech;
using System.Threading.Tasks;
using NAudio.Wave;
using System.Runtime.CompilerServices;
using Talranor.BLL;

namespace Talranor.UI
{
    public partial class Media : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sorts ListView items by their current position, so a sort keeps the existing order.
        /// Subtracting indices is enough because they are never negative.
        /// </summary>
        public class ListViewIndexComparer : System.Collections.IComparer
        {
            public int Compare(Object x, Object y)
            {
                return ((ListViewItem)x).Index - ((ListViewItem)y).Index;
            }
        }

        public class GraphicsText
        {
            /// <summary>
            /// Must be assigned before either DrawString overload is called, because both use it
            /// directly.
            /// </summary>
            private Graphics graphics = null;
            public GraphicsText() { }

            public Graphics Graphics
            {
                get { return graphics; }
                set { graphics = value; }
            }

            // 带角度的绘制文本
            public void DrawString(string s, Font font, Brush brush, RectangleF layoutRectangle, StringFormat format, float angle)
            {
                // The unrotated size is measured first. Its rotated bounding box then decides
                // where the text's centre must sit to honour the caller's alignment.
                SizeF stringSize = graphics.MeasureString(s, font);
                SizeF newsize = GetRotatedSize(stringSize, angle);
                PointF p = GetAlignedOrigin(newsize, layoutRectangle, format);
                StringFormat strFormat = new StringFormat(format);
                // The computed point is the centre of the rotated text, so drawing is centred on
                // it whatever alignment the caller asked for.
                strFormat.Alignment = StringAlignment.Center;
                strFormat.LineAlignment = StringAlignment.Center;
                DrawString(s, font, brush, p, strFormat, angle);
            }
            public void DrawString(string s, Font font, Brush brush, PointF point, StringFormat format, float angle)
            {
                // The current transform is kept so the rotation only affects this one string.
                Matrix oldMatrix = graphics.Transform;
                Matrix newMatrix = graphics.Transform;
                // Rotating about the draw point spins the text around its own anchor rather than
                // around the surface origin.
                newMatrix.RotateAt(angle, point);
                graphics.Transform = newMatrix;
                graphics.DrawString(s, font, brush, point, format);
                // Restoring the saved matrix stops later drawing on the same Graphics from
                // inheriting the rotation.
                graphics.Transform = oldMatrix;
            }

            /// <summary>
            /// Returns the axis-aligned box that holds the text after rotation. The corners are
            /// centred on the origin, rotated, and their extremes taken. For example, 100 by 20 at
            /// 90 degrees gives 20 by 100, and at 45 degrees both sides are about 84.85.
            /// </summary>
            private SizeF GetRotatedSize(SizeF f, float angle)
            {
                Matrix matrix = new Matrix();
                matrix.Rotate(angle);
                PointF[] points = new PointF[4];
                points[0].X = -f.Width / 2;
                points[0].Y = -f.Height / 2;
                points[1].X = -f.Width / 2;
                points[1].Y = f.Height / 2;
                points[2].X = f.Width / 2;
                points[2].Y = f.Height / 2;
                points[3].X = f.Width / 2;
                points[3].Y = -f.Height / 2;
                matrix.TransformPoints(points);

                float minx = float.MaxValue;
                float maxx = float.MinValue;
                float miny = float.MaxValue;
                float maxy = float.MinValue;
                foreach (PointF p in points)
                {
                    if (p.X < minx) minx = p.X;
                    if (p.X > maxx) maxx = p.X;
                    if (p.Y < miny) miny = p.Y;
                    if (p.Y > maxy) maxy = p.Y;
                }
                SizeF s = new SizeF(maxx - minx, maxy - miny);
                return s;
            }

            /// <summary>
            /// Returns the centre of a box of stringSize placed in layoutRectangle according to the
            /// horizontal and vertical alignment. For example, Near with a rotated width of 20
            /// gives X = Left + 10. Values outside the three alignments fall back to zero.
            /// </summary>
            private PointF GetAlignedOrigin(SizeF stringSize, RectangleF layoutRectangle, StringFormat format)
            {
                PointF p = new PointF();
                switch (format.Alignment)
                {
                    case StringAlignment.Near:
                        p.X = layoutRectangle.Left + stringSize.Width / 2;
                        break;
                    case StringAlignment.Center:
                        p.X = (layoutRectangle.Left + layoutRectangle.Right) / 2;
                        break;
                    case StringAlignment.Far:
                        p.X = layoutRectangle.Right - stringSize.Width / 2;
                        break;
                    default:
                        p.X = 0.0f;
                        break;
                }

                switch (format.LineAlignment)
                {
                    case StringAlignment.Near:
                        p.Y = layoutRectangle.Top + stringSize.Height / 2;
                        break;
                    case StringAlignment.Center:
                        p.Y = (layoutRectangle.Top + layoutRectangle.Bottom) / 2;
                        break;
                    case StringAlignment.Far:
                        p.Y = layoutRectangle.Bottom - stringSize.Height / 2;
                        break;
                    default:
                        p.Y = 0.0f;
                        break;
                }
                return p;
            }
        }

        /// <summary>
        /// Per-track state shared by successive recognition messages. PreviousStartTime and
        /// LastText detect a new segment, and PendingTable holds rows not yet moved to the owner's
        /// table.
        /// </summary>
        private sealed class MediaInfo
        {
            public string Title;
            public string StartTime;
            public string EndTime;
            public string LogLine;
            public DataTable SegmentTable;
            public string BaseName;
            public Media Owner;
            public string PreviousStartTime;
            public string LastText;
            public DataTable PendingTable;
            public int ChunkSeconds;
        }

        private sealed class RecordingContext
        {
            /// <summary>
            /// Position of the current chunk. It is multiplied by MediaInfo.ChunkSeconds to shift
            /// chunk-relative times to whole-recording times.
            /// </summary>
            public int Index;
            public MediaInfo Track;
        }

        private sealed class AudioWriter
        {
            public FileStream AudioFile;
            public ASRController Recognizer;
            public DataTable Transcript;
            public RecordingContext Recording;

            private static string Text(int key)
            {
                return ResourceStrings.StringLookup.GetString(key);
            }

            /// <summary>
            /// Fills the caller's buffer from AudioFile. Once a read returns no bytes (end of
            /// file), recognition is stopped.
            /// </summary>
            internal async Task WriteAudioAsync(byte[] buf, CancellationToken token)
            {
                int readCount = await AudioFile.ReadAsync(buf, 0, buf.Length, token);
                if (readCount <= 0)
                {
                    await Recognizer.stopAsync();
                }
            }

            internal async Task ProcessLineAsync(string msg)
            {
                MediaInfo info = Recording.Track;
                // Only messages containing all four markers are parsed; any other message is
                // ignored.
                if (msg.IndexOf(Text(63070)) >= 0 && msg.IndexOf(Text(63096)) >= 0 && msg.IndexOf(Text(63128)) >= 0 && msg.IndexOf(Text(63160)) >= 0)
                {
                    msg = msg.Substring(msg.IndexOf(Text(63200)));
                    msg = msg.Substring(0, msg.IndexOf(Text(63128)));
                    info.Title = msg.Substring(0, msg.IndexOf(Text(63230)));
                    info.Title = info.Title.Replace(Text(2884), "");
                    string[] parts = info.Title.Split(new char[] { ',' });
                    // The two comma-separated parts each hold a millisecond count after the
                    // marker. These are formatted as time spans; the SegmentTable row below uses
                    // these unshifted, chunk-relative times.
                    info.StartTime = parts[0].Substring(parts[0].IndexOf(Text(5726)) + 1);
                    info.EndTime = parts[1].Substring(parts[1].IndexOf(Text(5726)) + 1);
                    info.StartTime = TimeSpan.FromMilliseconds(Convert.ToInt32(info.StartTime)).ToString(Text(3242));
                    info.EndTime = TimeSpan.FromMilliseconds(Convert.ToInt32(info.EndTime)).ToString(Text(3242));
                    // The title is the text that starts 18 characters after the last marker.
                    info.Title = msg.Substring(msg.IndexOf(Text(63160)) + 18);
                    info.LogLine = string.Concat(new string[] { info.LogLine, info.StartTime, Text(63272), info.EndTime, Text(63280), info.Title, Text(258) });

                    DataRow pageRow = info.SegmentTable.NewRow();
                    pageRow[Text(1708)] = info.BaseName + Text(3332) + info.StartTime;
                    pageRow[Text(1722)] = info.BaseName + Text(3332) + info.EndTime;
                    pageRow[Text(1736)] = info.Title;
                    info.SegmentTable.Rows.Add(pageRow);

                    if (info.Owner.sourceComboBox.SelectedIndex == 0)
                    {
                        // A changed start time means a new segment has begun, so the segment held
                        // in PendingTable is flushed to the owner's dataTable before the new one
                        // is queued.
                        if (info.PreviousStartTime != info.StartTime)
                        {
                            try
                            {
                                info.PreviousStartTime = info.StartTime;
                                if (info.LastText.Length > 11
                                    && (info.LastText.IndexOf(Text(12442)) >= 0 || info.LastText.IndexOf(Text(11190)) >= 0)
                                    && info.Owner.formatCombo.SelectedIndex <= 1
                                    && info.Owner.deviceComboBox.SelectedIndex <= 2)
                                {
                                    // When the previous text passes the length and marker checks
                                    // and both combo boxes are at low indices, all pending rows
                                    // are retimed and copied. Otherwise only the last pending row
                                    // is merged, with LastText as its text.
                                    info.Owner.AdjustRowTimings(ref info.PendingTable, Recording.Index, info.ChunkSeconds);
                                    info.Owner.dataStore.CopyMatchingRows(info.Owner.dataTable, info.PendingTable);
                                }
                                else if (info.PendingTable.Rows.Count > 0)
                                {
                                    DataRow lastRow = info.PendingTable.Rows[info.PendingTable.Rows.Count - 1];
                                    // For example, Index 3 with ChunkSeconds 30 shifts both times
                                    // by 90000 ms. The pending row's start and end must convert to
                                    // DateTime for this to work.
                                    double offset = Recording.Index * info.ChunkSeconds * 1000;
                                    DataRow mergedRow = info.Owner.dataTable.NewRow();
                                    mergedRow[Text(1708)] = Convert.ToDateTime(lastRow[Text(1708)]).AddMilliseconds(offset);
                                    mergedRow[Text(1722)] = Convert.ToDateTime(lastRow[Text(1722)]).AddMilliseconds(offset);
                                    mergedRow[Text(1736)] = info.LastText;
                                    info.Owner.dataTable.Rows.Add(mergedRow);
                                }
                                // An exception anywhere in the flush skips this Clear, so the
                                // pending rows stay queued. PreviousStartTime has already been
                                // updated.
                                info.PendingTable.Rows.Clear();
                            }
                            catch
                            {
                            }
                        }
                        // The current segment becomes the pending one, to be flushed when a later
                        // message brings a different start time.
                        info.LastText = info.Title;
                        DataRow summaryRow = info.PendingTable.NewRow();
                        summaryRow[Text(1708)] = info.BaseName + Text(3332) + info.StartTime;
                        summaryRow[Text(1722)] = info.BaseName + Text(3332) + info.EndTime;
                        summaryRow[Text(1736)] = info.Title;
                        info.PendingTable.Rows.Add(summaryRow);
                    }

                    if (info.Owner.sourceComboBox.SelectedIndex == 1)
                    {
                        // In this mode the times are shifted by the chunk offset straight away,
                        // and each message goes to Transcript without any pending stage.
                        double offset = Recording.Index * info.ChunkSeconds * 1000;
                        info.StartTime = TimeSpan.FromMilliseconds(TimeSpan.Parse(info.StartTime).TotalMilliseconds + offset).ToString(Text(3242));
                        info.EndTime = TimeSpan.FromMilliseconds(TimeSpan.Parse(info.EndTime).TotalMilliseconds + offset).ToString(Text(3242));
                        DataRow transcriptRow = Transcript.NewRow();
                        transcriptRow[Text(1708)] = info.BaseName + Text(3332) + info.StartTime;
                        transcriptRow[Text(1722)] = info.BaseName + Text(3332) + info.EndTime;
                        transcriptRow[Text(1736)] = info.Title;
                        Transcript.Rows.Add(transcriptRow);
                    }
                }
            }
        }

        private sealed partial class Bootstrap
        {
            public string output;

            internal void OnOutputReceived(object ss, DataReceivedEventArgs ee)
            {
                // Output lines are joined with no separator. A null Data value, sent when the
                // stream ends, adds nothing.
                output += ee.Data;
            }
        }

        private void OnMicrophoneDataAvailable(object a, WaveInEventArgs b)
        {
            // Only BytesRecorded bytes are written, because the buffer may be larger than the data
            // captured.
            audioWriter.Write(b.Buffer, 0, b.BytesRecorded);
        }

        private void OnMicrophoneRecordingStopped(object a, NAudio.Wave.StoppedEventArgs b)
        {
            // The writer is disposed before the capture device and then cleared, so no later data
            // event writes to the closed file.
            this.audioWriter.Dispose();
            this.audioWriter = null;
            this.micCapture.Dispose();
        }

        private void OnLoopbackDataAvailable(object a, WaveInEventArgs b)
        {
            audioWriter.Write(b.Buffer, 0, b.BytesRecorded);
        }

        /// <summary>
        /// Same cleanup as the microphone path, applied to the loopback capture.
        /// </summary>
        private void OnLoopbackRecordingStopped(object a, NAudio.Wave.StoppedEventArgs b)
        {
            this.audioWriter.Dispose();
            this.audioWriter = null;
            this.loopbackCapture.Dispose();
        }

    }
}
