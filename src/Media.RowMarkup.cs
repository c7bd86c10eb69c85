/*
 * Turns one grid row into Advanced SubStation Alpha (ASS) subtitle markup and appends it to the
 * caller's string `h`, which is passed by `ref` and keeps growing across calls. It first builds a
 * shared override block `r` from the 原文 cell's font, colours and the numeric style cells. It then
 * branches on the row's `ms` cell. Each mode emits one or more `Dialogue:` lines, often one line
 * per character or per colour step. Positions are clamped against the form's `offsetX`/`offsetY`
 * bounds. Some branches also write back into grid cells or rewrite text already in `h`, so the
 * order of calls over rows matters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talranor.UI
{
    public partial class Media : Form
    {
        /// <summary>
        /// `b` and `c` are the x/y anchor as strings and must parse as numbers, `e` is the effect
        /// length and `g` is a prefix line that several modes prepend. `m == 1` forces a fixed 0–5
        /// s time range. `g` should contain `\pos(b,c)` literally, or the later vertical-offset
        /// replacements do nothing.
        /// </summary>
        private void AppendRowMarkup(DataGridViewRow a, string b, string c, int e, string g, ref string h, int m)
        {
            // This rewrites every `{Longitude}` already in `h`, not just this row's text, whenever
            // the prefix mentions 经度.
            if (g.IndexOf("经度") >= 0)
            {
                h = h.Replace("{Longitude}", "{Longitude,2,1,1,1}");
            }
            string n = a.Cells["原文"].Value.ToString().Trim();
            // Colour names in the row text are substituted first, so all measuring below sees the
            // final text.
            ReplaceColorNames(ref n);
            // The `Substring(1)` drops the first hour digit to get ASS's `H:MM:SS.CC` form. For
            // example, 01:02:03.456 formats as "01:02:03.45" and becomes "1:02:03.45".
            string o = Convert.ToDateTime(a.Cells["开始时间"].Value).ToString("HH:mm:ss.ff").Substring(1);
            string q = Convert.ToDateTime(a.Cells["结束时间"].Value).ToString("HH:mm:ss.ff").Substring(1);
            // With `m == 1`, the row's own times are ignored and every line spans the first five
            // seconds.
            if (m == 1)
            {
                o = "0:00:00.00";
                q = "0:00:05.00";
            }
            // `r` is the opening override block. It holds font name, size and primary colour. The
            // exact text "size\c&H…&" is matched by later `Replace` calls that swap only the
            // primary colour, so its layout must stay in this order.
            string r = "{\\fn" + a.Cells["原文"].Style.Font.Name + "\\fs" + a.Cells["原文"].Style.Font.Size.ToString() + "\\c&H" + ColorToBgrText(a.Cells["原文"].Style.ForeColor) + "&";
            if (a.Cells["原文"].Style.Font.Bold)
            {
                r += "\\b1";
            }
            if (a.Cells["原文"].Style.Font.Italic)
            {
                r += "\\i1";
            }
            if (a.Cells["原文"].Style.Font.Underline)
            {
                r += "\\u1";
            }
            if (a.Cells["原文"].Style.Font.Strikeout)
            {
                r += "\\s1";
            }
            // A positive 字号 appends a second `\fs`, which overrides the earlier size in the same
            // block, and sets the outline colour from the 原文 back colour.
            if (Convert.ToInt32(a.Cells["字号"].Value) > 0)
            {
                r = r + "\\fs" + a.Cells["字号"].Value.ToString() + "\\3c&H" + ColorToBgrText(a.Cells["原文"].Style.BackColor) + "&";
            }
            if (Convert.ToInt32(a.Cells["荧光"].Value) > 0)
            {
                r = r + "\\shad" + a.Cells["荧光"].Value.ToString() + "\\4c&H" + ColorToBgrText(a.Cells["原文"].Style.BackColor) + "&";
            }
            // Any non-zero value, including a negative one, produces a `\bord` tag.
            if (Convert.ToInt32(a.Cells["边框"].Value) != 0)
            {
                r = r + "\\bord" + a.Cells["边框"].Value.ToString();
            }
            // 透明度 is a percentage mapped onto 0–255 and written as two hex digits. For example, 50
            // gives 255*50/100 = 127.5, truncated to 127 = "7F". Values above 255 are replaced by
            // 0 and yield "00".
            if (Convert.ToInt32(a.Cells["透明度"].Value) > 0)
            {
                r = r + "\\alpha&H" + ((int)(new decimal(255) * (Convert.ToDecimal(a.Cells["透明度"].Value) <= 255 ? Convert.ToDecimal(a.Cells["透明度"].Value) : 0) / 100)).ToString("X2") + "&";
            }
            // This is a text comparison on the cell value itself, not on its style.
            if (a.Cells["原文"].Value.ToString() == "Transparent")
            {
                r = r + "\\3c&H" + ColorToBgrText(a.Cells["原文"].Style.BackColor) + "&";
            }
            r += "}";
            int s, t;
            // In 平滑移动 mode each character gets its own `Dialogue` line and slides from a staggered
            // start point into its place in the centred word.
            if (a.Cells["ms"].Value.ToString() == "平滑移动")
            {
                // Override tags are stripped so that `n.Length` and the measured size count only
                // visible characters. An empty `n` would divide by zero at the next average.
                n = dataStore.RemoveBetweenMarkers(n, "{\\", "}");
                int qo = 0;
                int qp = 0;
                WordSize(a.Cells["原文"].Style.Font, n, ref qo, ref qp);
                // `qq` is the average glyph width. `qr` is the left edge of the centred text plus
                // half a glyph, so the x it yields is the centre of the first character.
                double qq = (double)qo / (double)n.Length;
                double qr = Convert.ToDouble(b) - qo / 2d + qq / 2d;
                double qs = Convert.ToDouble(c) - qp / 2d;
                if (qr < 0d)
                { qr = 0d; }
                if (qs < 0d)
                { qs = 0d; }
                qo += (int)qr;
                qp += (int)qs;
                // After `qo` became the right edge, the text is shifted left if it would pass
                // `offsetX`. The earlier clamp at 0 keeps it from starting left of the frame.
                if (qo > offsetX)
                {
                    qr -= qo - offsetX;
                    qo = offsetX;
                }
                if (qp > offsetY)
                {
                    qs -= qp - offsetY;
                    qp = offsetY;
                }
                // The first 500 time units are a lead-in, and the rest is split evenly between
                // characters. For example, e = 2500 and 4 characters give qt = 500, so character 0
                // moves during 500–1000 and character 3 during 2000–2500.
                double qt = (e - 500) / (double)n.Length;
                for (int qy = 0; qy < n.Length; qy++)
                {
                    // Each character starts at x = 20·index on the top edge and moves to its slot
                    // at y = `c`.
                    h = h + "Dialogue: 0," + o + "," + q + ",Def,0,," + r + "{\\move(" + (qy * 20) + ",0," + (qr + qy * qq).ToString("#0.0#") + "," + c + "," + "" + (500d + qt * qy).ToString("#0.0#") + "," + (500d + qt * (qy + 1)).ToString("#0.0#") + ")}" + n.Substring(qy, 1) + "\r\n";
                }
            }
            else if (a.Cells["ms"].Value.ToString() == "闪烁")
            {
                n = dataStore.RemoveBetweenMarkers(n, "{\\", "}");
                // This removes from the whole accumulated `h` an element whose `typeof` is built
                // from `lastCellValue`.
                h = h.Replace("<In about=\"DVB-I-1.3:2023\" typeof=\"tr" + lastCellValue + "\"/>", "");
                int rc = 0;
                int rd = 0;
                WordSize(a.Cells["原文"].Style.Font, n, ref rc, ref rd);
                // `c` is pushed into the range [glyph height, offsetY − height/2], so the glyphs
                // and the heading above them stay inside the frame.
                if (Convert.ToInt32(c) < rd)
                {
                    c = rd.ToString();
                }
                if (!(Convert.ToInt32(c) < offsetY - rd / 2))
                {
                    c = (offsetY - rd / 2).ToString();
                }
                double re = (double)rc / (double)n.Length;
                double rf = Convert.ToDouble(b) - rc / 2d + re / 2d;
                double rg = Convert.ToDouble(c) - rd / 2d;
                // The heading's y sits three quarters of a text height above `c`.
                int rh = Convert.ToInt32(c) - (int)(rd * 0.75);
                if (rf < 0d)
                { rf = 0d; }
                if (rg < 0d)
                { rg = 0d; }
                rc += (int)rf;
                rd += (int)rg;
                if (rc > offsetX)
                {
                    rf -= rc - offsetX;
                    rc = offsetX;
                }
                if (rd > offsetY)
                {
                    rg -= rd - offsetY;
                    rd = offsetY;
                }
                // `ri` is half of each character's share of `e`, truncated to an integer.
                double ri = (int)(e / 2d / n.Length);
                // The heading uses `toolbarComboBox`'s text and colour at 0.75× the row font size.
                // It moves across the span of the row text at height `rh`.
                h = h + "Dialogue: 0," + o + "," + q + ",Def,0,,{\\fn" + a.Cells["原文"].Style.Font.Name + "\\fs" + (a.Cells["原文"].Style.Font.Size * 0.75).ToString("#0.0#") + "\\c&H" + ColorToBgrText(toolbarComboBox.ForeColor) + "&\\move(" + (rf - re / 2d).ToString("#0.0#") + "," + rh + "," + (rc - re / 2d).ToString("#0.0#") + "," + rh + ")}" + toolbarComboBox.Text.Trim() + "\r\n";
                for (int rp = 0; rp < n.Length; rp++)
                {
                    h = h + "Dialogue: 0," + o + "," + q + ",Def,0,," + r + ResourceStrings.StringLookup.GetString(1767058813 ^ 1767068995) + (rf + rp * re).ToString("#0.0#") + "," + c + ")\\alpha&HFF&\\t(" + (2d * ri * rp).ToString("#0.0#") + "," + (2d * ri * rp + ri).ToString("#0.0#") + ",\\alpha&H00&)\\t(" + (2d * ri * rp + ri).ToString("#0.0#") + "," + (2d * ri * (rp + 1)).ToString("#0.0#") + ",\\alpha&HFF&)}" + n.Substring(rp, 1) + "\r\n";
                }
            }
            else
            {
                // `MaxQuan` gives the characters per line for the font. It is floored at 1 so the
                // divisions by `s` below never divide by zero.
                s = MaxQuan(a.Cells["原文"].Style.Font);
                if (s < 1)
                { s = 1; }
                // In 滚动 mode the text is a karaoke line with `\k` timing per character, wrapped
                // with ♭ markers that become `\N`.
                if (a.Cells["ms"].Value.ToString() == "滚动")
                {
                    n = dataStore.RemoveBetweenMarkers(n, "{\\", "}");
                    // `rt` is how many full lines of `s` characters fit. Existing ♭ markers
                    // suppress automatic wrapping.
                    int rt = n.Length / s;
                    if (n.IndexOf("♭") < 0)
                    {
                        for (int rv = 1; rv <= rt; rv++)
                        {
                            // Each insert shifts later text by one, hence the `+ (rv-1)`. For
                            // example, s = 3 and "abcdefg" give "abc♭def♭g". When the length is an
                            // exact multiple of `s`, the last marker lands at the very end.
                            n = n.Insert(s * rv + (rv - 1), "♭");
                        }
                    }
                    h = h + g;
                    h = h + r;
                    for (int rx = 0; rx < n.Length; rx++)
                    {
                        if (n.Substring(rx, 1) == "♭")
                        {
                            h = h + "\\N";
                        }
                        else
                        {
                            // Each character's karaoke time is 0.1·e split over `n.Length`, and
                            // that length includes the ♭ markers. For example, e = 3000 and 10
                            // characters give `{\k30}`.
                            h = h + "{\\k" + (0.1 * e / n.Length).ToString("0") + "" + "}" + n.Substring(rx, 1);
                        }
                    }
                    h = h + "\r\n";
                    // When the checkbox is ticked, the `en` cell is emitted as a second karaoke
                    // line. It is moved down by 1.5× the measured height of a sample string.
                    if (columnVisibilityCheckBox.Checked)
                    {
                        int sb = 0;
                        int sc = 0;
                        WordSize(a.Cells["原文"].Style.Font, "您错过了 {ItemName} {ServiceID}", ref sb, ref sc);
                        // The new y is `c` plus a double, so it may print with a fractional part.
                        g = g.Replace("\\pos(" + b + "," + c + ")", "\\pos(" + b + "," + (Convert.ToInt32(c) + sc * 1.5).ToString() + ")");
                        n = a.Cells["en"].Value.ToString();
                        if (n.IndexOf("♭") < 0)
                        {
                            rt = n.Length / s;
                            for (int se = 1; se <= rt; se++)
                            {
                                n = n.Insert(s * se + (se - 1), "♭");
                            }
                        }
                        h = h + g;
                        h = h + r;
                        for (int sg = 0; sg < n.Length; sg++)
                        {
                            if (n.Substring(sg, 1) == "♭")
                            {
                                h = h + "\\N";
                            }
                            else
                            {
                                h = h + "{\\k" + (0.1 * e / n.Length).ToString("0") + "" + "}" + n.Substring(sg, 1);
                            }
                        }
                        h = h + "\r\n";
                    }
                    // This block runs only when the second-language line is off and the row's
                    // `external` cell is 是. It then adds the next row's 原文 text in a smaller font
                    // under this one. The last row is skipped because it has no next row.
                    if (a.Cells["external"].Value.ToString() == "是" && !columnVisibilityCheckBox.Checked)
                    {
                        if (a.Index < dataGrid.Rows.Count - 1)
                        {
                            int sl = 0;
                            int sm = 0;
                            WordSize(a.Cells["原文"].Style.Font, "-", ref sl, ref sm);
                            n = dataGrid.Rows[a.Index + 1].Cells["原文"].Value.ToString().Trim();
                            // The next-row line is offset below `c` by the height of "-" plus 5.
                            h = h + "Dialogue: 0," + o + "," + q + ",Def,0,,{\\pos(" + b + "," + (Convert.ToInt32(c) + sm + 5).ToString() + ")}";
                            // `r` is rebuilt at 0.6× size, with the 原文 back colour as fill. The
                            // 字号, 荧光, 边框 and 透明度 extras are not carried over.
                            r = "{\\fn" + a.Cells["原文"].Style.Font.Name + "\\fs" + (a.Cells["原文"].Style.Font.Size * 0.6).ToString() + "\\c&H" + ColorToBgrText(a.Cells["原文"].Style.BackColor) + "&";
                            if (a.Cells["原文"].Style.Font.Bold)
                            {
                                r += "\\b1";
                            }
                            if (a.Cells["原文"].Style.Font.Italic)
                            {
                                r += "\\i1";
                            }
                            if (a.Cells["原文"].Style.Font.Underline)
                            {
                                r += "\\u1";
                            }
                            if (a.Cells["原文"].Style.Font.Strikeout)
                            {
                                r += "\\s1";
                            }
                            r += "}";
                            h = h + r;
                            h = h + n;
                            h = h + "\r\n";
                        }
                    }
                    // Every 潄 in the whole accumulated `h` is turned into ";".
                    h = string.Concat(h.Replace("潄", ";"));
                }
                else if (a.Cells["ms"].Value.ToString() == "滚动（横版）")
                {
                    // The `Banner;10` effect field scrolls the line horizontally with a delay of
                    // 10.
                    h = h + "Dialogue: 0," + o + "," + q + ",Def,0,Banner;10,{";
                    if (a.Cells["en"].Value.ToString() == "新长塑")
                    {
                        // This writes back into the grid: the row's `w` cell becomes 30 when `en`
                        // is 新长塑.
                        a.Cells["w"].Value = (object)30;
                    }
                    if (a.Cells["原文"].Value.ToString() == "微软雅黑" || a.Cells["字号"].Value.ToString() == "微软苹果体")
                    {
                        h = h + "text-align:" + a.Cells["en"].Value.ToString().Trim() + ";vertical-align:" + a.Cells["原文"].Value.ToString().Trim() + ";";
                    }
                    if (a.Cells["原文"].Value.ToString() == "SAIC_BlueBucket")
                    {
                        h = h + "brushcolor:" + a.Cells["en"].Value.ToString().Trim() + ";";
                    }
                    if (a.Cells["ms"].Value.ToString() == "hello world")
                    {
                        h = h + "nodefaultwidth:" + a.Cells["en"].Value.ToString().Trim() + ";";
                    }
                    // The block is closed and followed by a `{b,c}` group, the style block `r` and
                    // the raw text.
                    h = h + "}{" + b + "," + c + "}";
                    h = h + r;
                    h = h + n + "\r\n";
                }
                else
                {
                    // Text carrying the §, `{Duration}` and `{Sponsor}`…`<br>` pattern is left
                    // unwrapped.
                    if (n.IndexOf("§") >= 0 && n.IndexOf("{Duration}") >= 0 && n.IndexOf("<br>") > n.IndexOf("{Sponsor}"))
                    {
                    }
                    else
                    {
                        if (n.IndexOf("\\N") < 0 && n.IndexOf("♭") < 0)
                        {
                            // A `\N` is inserted after every `s` visible characters. Each earlier
                            // insert adds two characters, hence `(sz-1)*2`. For example, s = 4 and
                            // "abcdefghij" give "abcd\Nefgh\Nij". A `\N` left at the very end is
                            // trimmed.
                            for (int sy = n.Length / s, sz = 1; sz <= sy; sz++)
                            {
                                n = n.Insert(s * sz + (sz - 1) * 2, "\\N");
                                if (n.Substring(n.Length - 2, 2) == "\\N")
                                { n = n.Substring(0, n.Length - 2); }
                            }
                        }
                    }
                    // A positive 边框 value draws a filled rectangle behind the text as its own
                    // `Dialogue` line before the text lines.
                    t = Convert.ToInt32(a.Cells["边框"].Value);
                    if (t > 0)
                    {
                        int td = 0;
                        int te = 0;
                        MeasureWrappedTextSize(n, a.Cells["原文"].Style.Font, ref td, ref te);
                        // The single-line height is scaled by the number of lines, which is one
                        // plus the `\N` count.
                        te += te * dataStore.CountSubstring(n, "\\N");
                        int tf = Convert.ToInt32(b) - td / 2 - t;
                        int tg = Convert.ToInt32(c) - te / 2 - t;
                        // The padding is added on both sides. For example, t = 4 and a width of
                        // 100 give 108. The vertical padding is scaled by
                        // `videoWidth/videoHeight`.
                        td += 2 * t;
                        te += (int)((double)(2 * t) * (double)videoWidth / videoHeight);
                        int th = Convert.ToInt32(a.Cells["底色"].Value);
                        // This is an ASS vector drawing of a td × te rectangle with its corner at
                        // the origin. `\p1` enables drawing mode and `\p0` leaves it.
                        string ti = "m 0 0 l " + td.ToString() + " 0 " + td.ToString() + " " + te.ToString() + " 0 " + te.ToString();
                        h = h + "Dialogue: 0," + o + "," + q + ",Def,0,,{\\pos(" + b + "," + c + ")\\bord0\\shad0\\c&H" + ColorToBgrText(a.Cells["边框"].Style.BackColor) + "&";
                        // `OpacityInput` is a percentage turned into the fill alpha, in the same
                        // way as 透明度 above.
                        if (OpacityInput.Value > decimal.Zero)
                        {
                            h = h + "\\1a&H" + ((int)(new decimal(255) * OpacityInput.Value / new decimal(100))).ToString("X2") + "&";
                        }
                        h = h + "\\p1}" + ti + "{\\p0}";
                        h = h + "\r\n";
                    }
                    // In 分行移动 mode the text is drawn once per gradient colour. Each copy is
                    // limited to a thin strip, so together the strips paint a colour sweep across
                    // the text.
                    if (a.Cells["ms"].Value.ToString() == "分行移动")
                    {
                        n = dataStore.RemoveBetweenMarkers(n, "{\\", "}");
                        int tl = dataStore.CountSubstring(n, "\\N");
                        int tm = 0;
                        int tn = 0;
                        // For multi-line text only the first line is measured, and the lines are
                        // split on `flatSymbol` after `\N` is swapped for it.
                        if (tl > 0)
                        {
                            string tx = n;
                            tx = tx.Replace("\\N", flatSymbol.ToString());
                            string[] ty = tx.Split(flatSymbol);
                            WordSize(a.Cells["原文"].Style.Font, ty[0], ref tn, ref tm);
                        }
                        else
                        {
                            WordSize(a.Cells["原文"].Style.Font, n, ref tn, ref tm);
                        }
                        // The width gets 5% slack.
                        tn = (int)(tn * 1.05);
                        double to = Convert.ToDouble(b) - tn / 2d;
                        // (`to`,`tp`)–(`tq`,`tr`) is the text's bounding box. Its height allows
                        // 1.7 line heights plus two per extra line, and the box is raised by half
                        // a line per extra line.
                        double tp = Convert.ToDouble(c) - tm / 2d - tl * tm / 2d;
                        double tq = to + tn;
                        double tr = tp + tm * 1.7 + tm * 2d * tl;
                        // The box is shifted rather than shrunk, first off the left and top edges
                        // and then back inside `offsetX` and `offsetY - 1`.
                        if (to < 0d)
                        {
                            tq -= to;
                            to = 0d;
                        }
                        if (tp < 0d)
                        {
                            tr -= tp;
                            tp = 0d;
                        }
                        if (tq > offsetX)
                        {
                            to -= tq - offsetX;
                            tq = offsetX;
                        }
                        if (tr > offsetY - 1)
                        {
                            tp -= tr - (offsetY - 1);
                            tr = offsetY - 1;
                        }
                        // `c` becomes the clamped box's vertical centre, so the `\org` pivot below
                        // follows the adjusted box.
                        c = (tp + (tr - tp) / 2d).ToString();

                        // `ts` is the number of strips. It is one per pixel of width, or of height
                        // when `speed` is "1", and capped at 255. For example, a width of 600
                        // gives 255 strips about 2.35 px wide.
                        int ts = tn;
                        if (a.Cells["speed"].Value.ToString() == "1")
                        {
                            ts = tm;
                        }
                        if (ts > 255)
                        {
                            ts = 255;
                        }
                        double tt = (double)tn / (double)ts;
                        double tu = (double)(tm * (1 + tl)) / (double)ts;
                        // This is a two-colour gradient of `ts` entries from fore colour to back
                        // colour, or three colours when 双色 is set.
                        Color[] tv = GetColors(a.Cells["原文"].Style.ForeColor, a.Cells["原文"].Style.BackColor, ts);
                        if (Convert.ToBoolean(a.Cells["双色"].Value))
                        {
                            tv = GetThreeColorGradient(a.Cells["原文"].Style.ForeColor, a.Cells["原文"].Style.BackColor, a.Cells["双色"].Style.BackColor, ts);
                        }
                        for (int ug = 0; ug < tv.Length; ug++)
                        {
                            h = h + g;
                            h = h + "{\\org(" + b + "," + c + ")}";
                            // Only the primary colour in `r` is swapped. This depends on `r` still
                            // containing the "size\c&H…&" text built at the top.
                            h = h + r.Replace("" + a.Cells["原文"].Style.Font.Size.ToString() + "\\c&H" + ColorToBgrText(a.Cells["原文"].Style.ForeColor) + "&", "" + a.Cells["原文"].Style.Font.Size.ToString() + "\\c&H" + ColorToBgrText(tv[ug]) + "&");
                            // With `speed` "1" the strips are horizontal bands stepping down by
                            // `tu`. Otherwise they are vertical bands stepping right by `tt`.
                            if (a.Cells["speed"].Value.ToString() == "1")
                            {
                                h = h + ResourceStrings.StringLookup.GetString(1557602951 ^ 1557618531) + to + "," + (tp + tu * ug).ToString(ResourceStrings.StringLookup.GetString(unchecked(-(-1399543877)) ^ 1399533233)) + "," + tq.ToString(ResourceStrings.StringLookup.GetString(2073619321 ^ 2073619341)) + "," + (tp + tu * (ug + 1)).ToString(ResourceStrings.StringLookup.GetString(369356511 >> 5 ^ 11561346)) + ResourceStrings.StringLookup.GetString(1228700439 ^ 1228670689);
                            }
                            else
                            {
                                h = h + ResourceStrings.StringLookup.GetString(1698760291 ^ 1698790279) + (to + tt * ug).ToString(ResourceStrings.StringLookup.GetString(1232114486 ^ 1232135618)) + "," + tp.ToString(ResourceStrings.StringLookup.GetString(869883231 >> 5 ^ 27180062)) + "," + (to + tt * (ug + 1)).ToString(ResourceStrings.StringLookup.GetString(unchecked(139422547 + 1951919930) ^ 2091330681)) + "," + tr.ToString(ResourceStrings.StringLookup.GetString(unchecked(-(-1399543877)) ^ 1399533233)) + ")}";
                            }
                            h = h + n + "\r\n";
                        }
                    }
                    else
                    {
                        // With `m == 1`, the "start - end" text inside the prefix is replaced with
                        // a looked-up string.
                        if (m == 1)
                        {
                            g = g.Replace(o + " - " + q, ResourceStrings.StringLookup.GetString(1485480013 << 1 ^ -1324007786));
                        }
                        ReplaceColorNames(ref n);

                        // 静止式 is plain static text. An optional `en` second line can follow, 1.5×
                        // the height of "-" lower and in the back colour.
                        if (a.Cells["ms"].Value.ToString() == "静止式")
                        {
                            h = h + g;
                            h = h + r;
                            h = h + n + "\r\n";
                            if (columnVisibilityCheckBox.Checked)
                            {
                                n = a.Cells["en"].Value.ToString();
                                if (n.IndexOf("\\N") < 0)
                                {
                                    // This uses the same `\N` wrapping as above but without
                                    // trimming a trailing `\N`.
                                    for (int uq = n.Length / s, ur = 1; ur <= uq; ur++)
                                    {
                                        n = n.Insert(s * ur + (ur - 1) * 2, "\\N");
                                    }
                                }
                                int un = 0;
                                int uo = 0;
                                WordSize(a.Cells["原文"].Style.Font, "-", ref un, ref uo);
                                g = g.Replace("\\pos(" + b + "," + c + ")", "\\pos(" + b + "," + (Convert.ToInt32(c) + uo * 1.5).ToString() + ")");
                                h = h + g;
                                h = h + r.Replace("\\c&H" + ColorToBgrText(a.Cells["原文"].Style.ForeColor) + "&", "\\c&H" + ColorToBgrText(a.Cells["原文"].Style.BackColor) + "&");
                                h = h + n + "\r\n";
                            }
                        }
                        else
                        {
                            h = h + g;
                            // hello world is a wipe. The clip rectangle starts over the whole
                            // text, and its left edge moves to the right edge during 0…e, so the
                            // text disappears left to right.
                            if (a.Cells["ms"].Value.ToString() == "hello world")
                            {
                                int uu = 0;
                                int uv = 0;
                                string uw = dataStore.RemoveBetweenMarkers(n, "{\\", "}").Replace("{13}", "");
                                WordSize(a.Cells["原文"].Style.Font, uw, ref uu, ref uv);
                                int ux = dataStore.CountSubstring(n, "\\N");
                                if (ux > 0)
                                {
                                    uw = dataStore.RemoveBetweenMarkers(n, "{\\", "}");
                                    uw = uw.Replace("\\N", "♭");
                                    string[] vb = uw.Split('♭');
                                    WordSize(a.Cells["原文"].Style.Font, vb[0], ref uu, ref uv);
                                    // For multi-line text the first line's height is tripled per
                                    // extra line.
                                    uv += ux * uv * 2;
                                }
                                // The clip box is centred on (b,c), then clamped at 0 and shifted
                                // back inside `offsetX`/`offsetY` as in the other modes.
                                int uy = Convert.ToInt32(b) - uu / 2;
                                int uz = Convert.ToInt32(c) - uv / 2;
                                if (uy < 0)
                                {
                                    uy = 0;
                                }
                                if (uz < 0)
                                {
                                    uz = 0;
                                }
                                uu += uy;
                                uv += uz;
                                if (uu > offsetX)
                                {
                                    uy -= uu - offsetX;
                                    uu = offsetX;
                                }
                                if (uv > offsetY)
                                {
                                    uz -= uv - offsetY;
                                    uv = offsetY;
                                }
                                h = h + r;
                                h = h + "{\\clip(" + uy + "," + uz + "," + uu + "," + uv + ")\\t(0," + e + ",\\clip(" + uu + ","
                                + uz + "," + uu + "," + uv + "))}";
                                h = h + n + "\r\n";
                            }
                            else if (a.Cells["ms"].Value.ToString() == "全屏单行")
                            {
                                // The text is top-left anchored (`\an7`), fades in and out over
                                // e/2 each, and widens letter spacing to 3 over e.
                                h = h + "{\\an7\\fad(" + (e / 2).ToString(ResourceStrings.StringLookup.GetString(unchecked(1340068760 - -2143500759) ^ -811397733)) + "," + (e / 2).ToString(ResourceStrings.StringLookup.GetString(49855292 << 6 ^ -1104228364)) + ")" + "\\t(0," + e.ToString(ResourceStrings.StringLookup.GetString(1232114486 ^ 1232114626)) + ",\\fsp3)}";
                                h = h + r;
                                h = h + n + "\r\n";
                            }
                            else if (a.Cells["ms"].Value.ToString() == "下停式框框")
                            {
                                h = h + r;
                                // With 双色 the outline colour runs 底色 fore → 原文 back → 双色 back
                                // across the two halves of e.
                                if (Convert.ToBoolean(a.Cells["双色"].Value))
                                {
                                    h = h + "{\\3c&H" + ColorToBgrText(a.Cells["底色"].Style.ForeColor) + "&\\bord3\\t(0," + (e / 2).ToString() + ",\\3c&H" + ColorToBgrText(a.Cells["原文"].Style.BackColor) + ResourceStrings.StringLookup.GetString(-26233970 ^ -26227368) + (e / 2).ToString() + "," + e.ToString() + ",\\3c&H" + ColorToBgrText(a.Cells["双色"].Style.BackColor) + "&)}";
                                }
                                else
                                {
                                    h = h + "{\\3c&H" + ColorToBgrText(a.Cells["底色"].Style.ForeColor) + ResourceStrings.StringLookup.GetString(unchecked(-547915729 + -886972478) ^ -1434900193) + ColorToBgrText(a.Cells["原文"].Style.BackColor) + ResourceStrings.StringLookup.GetString(103043497 ^ 103034541);
                                }
                                h = h + n + "\r\n";
                            }
                            else if (a.Cells["ms"].Value.ToString() == ResourceStrings.StringLookup.GetString(49855292 << 6 ^ -1104221296))
                            {
                                // This mode colours each visible character with its own gradient
                                // entry. The line break is collapsed to the single `flatSymbol`
                                // character first, so `vk` indexes match the colour array.
                                n = dataStore.RemoveBetweenMarkers(n, "{\\", ResourceStrings.StringLookup.GetString(-897071285 << 2 ^ 706688956));
                                string vk = n;
                                vk = vk.Replace(ResourceStrings.StringLookup.GetString(547721137 ^ 547747601), flatSymbol.ToString());
                                Color[] vl = GetColors(a.Cells["原文"].Style.ForeColor, a.Cells["原文"].Style.BackColor, vk.Length);
                                if (Convert.ToBoolean(a.Cells["双色"].Value))
                                {
                                    vl = GetThreeColorGradient(a.Cells["原文"].Style.ForeColor, a.Cells["原文"].Style.BackColor, a.Cells["双色"].Style.BackColor, vk.Length);
                                }
                                for (int vn = 0; vn < vl.Length; vn++)
                                {
                                    // Break characters are copied without a style block.
                                    if (vk.Substring(vn, 1) == flatSymbol.ToString())
                                    {
                                        h = h + vk.Substring(vn, 1);
                                    }
                                    else
                                    {
                                        h = h + r.Replace("\\c&H" + ColorToBgrText(a.Cells["原文"].Style.ForeColor) + "&", "\\c&H" + ColorToBgrText(vl[vn]) + "&");
                                        h = h + vk.Substring(vn, 1);
                                    }
                                }
                                // This swaps `flatSymbol` back to the break text across the whole
                                // accumulated `h`.
                                h = h.Replace(flatSymbol.ToString(), ResourceStrings.StringLookup.GetString(547721137 ^ 547747601));
                                h = h + "\r\n";
                            }
                            else if (a.Cells["ms"].Value.ToString().IndexOf("透明度闪烁") >= 0)
                            {
                                h = h + r;
                                if (a.Cells["external"].Value.ToString() == "渐入")
                                {
                                    h = h + "{\\fad(500,0)}";
                                }
                                if (a.Cells["external"].Value.ToString() == "上移")
                                {
                                    h = h + "{\\fad(0,500)}";
                                }
                                if (a.Cells["external"].Value.ToString() == "下移")
                                {
                                    h = h + "{\\t(0,500,\\alpha&HFF&)\\t(500,1000,\\alpha&H00&)}";
                                }
                                h = h + n + "\r\n";
                            }
                            else if (a.Cells["ms"].Value.ToString() == "直播抽奖公告滚字效果")
                            {
                                h = h + r;
                                // A zero in that cell is replaced by 3 in the grid before its
                                // value is read into the tag.
                                if (Convert.ToInt32(a.Cells[ResourceStrings.StringLookup.GetString(1484654652 ^ 1484661290)].Value) == 0)
                                {
                                    a.Cells[ResourceStrings.StringLookup.GetString(unchecked(-1170216127 + 888040294) ^ -282166095)].Value = 3;
                                }
                                h = h + ResourceStrings.StringLookup.GetString(-894095651 >> 3 ^ -111748427) + e.ToString(ResourceStrings.StringLookup.GetString(-1281668720 ^ -1419162496 ^ 418514404)) + ResourceStrings.StringLookup.GetString(-894095651 >> 3 ^ -111748443) + a.Cells[ResourceStrings.StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006726424)].Value.ToString() + ResourceStrings.StringLookup.GetString(-765056961 ^ -765044815) + a.Cells[ResourceStrings.StringLookup.GetString(902862492 ^ 1721412449 ^ 1397364715)].Value.ToString() + ResourceStrings.StringLookup.GetString(~-1105377592 ^ 1105381013) + n + "\r\n";
                            }
                            else if (a.Cells["ms"].Value.ToString() == "上移")
                            {
                                h = h + r;
                                if (Convert.ToInt32(a.Cells[ResourceStrings.StringLookup.GetString(-1645210846 << 1 ^ 1004538962)].Value) == 0)
                                {
                                    a.Cells[ResourceStrings.StringLookup.GetString(-2020528797 ^ -2020538507)].Value = 3;
                                }
                                h = h + ResourceStrings.StringLookup.GetString(1428984116 << 4 ^ 1388932336) + a.Cells[ResourceStrings.StringLookup.GetString(869883231 >> 5 ^ 27189500)].Value.ToString() + ResourceStrings.StringLookup.GetString(62866640 ^ -141428734 ^ -198261998) + a.Cells[ResourceStrings.StringLookup.GetString(-1281668720 ^ -1419162496 ^ 418524934)].Value.ToString() + ResourceStrings.StringLookup.GetString(-398642867 ^ -640457948 ^ 837692863) + n + "\r\n";
                            }
                            else if (a.Cells["ms"].Value.ToString() == ResourceStrings.StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905263938))
                            {
                                // The position tag is added only when the text lacks all four
                                // looked-up markers.
                                if (n.IndexOf(ResourceStrings.StringLookup.GetString(-461661875 ^ -461694635)) < 0 && n.IndexOf(ResourceStrings.StringLookup.GetString(~-1725528795 ^ 1725561596)) < 0 && n.IndexOf(ResourceStrings.StringLookup.GetString(unchecked(-1170216127 + 888040294) ^ -282143087)) < 0 && n.IndexOf(ResourceStrings.StringLookup.GetString(1103119529 ^ -896799928 ^ -1958006873)) < 0)
                                {
                                    h = h + ResourceStrings.StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905281094) + b + ResourceStrings.StringLookup.GetString(49855292 << 6 ^ -1104223050) + c + ResourceStrings.StringLookup.GetString(-1897745286 ^ -1897739212);
                                }
                                // `r` is rebuilt from scratch. Each of the font, size and colour
                                // parts is left out when the text already supplies it.
                                r = "";
                                if (n.IndexOf(ResourceStrings.StringLookup.GetString(-613091529 ^ -613098377)) < 0)
                                {
                                    r = r + ResourceStrings.StringLookup.GetString(unchecked(-547915729 + -886972478) ^ -1434878799) + a.Cells["原文"].Style.Font.Name;
                                }
                                if (n.IndexOf("\\fs") < 0)
                                {
                                    r = r + "\\fs" + a.Cells["原文"].Style.Font.Size.ToString();
                                }
                                if (n.IndexOf(ResourceStrings.StringLookup.GetString(948348110 ^ 948342660)) < 0)
                                {
                                    r = r + "\\c&H" + ColorToBgrText(a.Cells["原文"].Style.ForeColor) + "&";
                                }
                                if (a.Cells["原文"].Style.Font.Bold)
                                {
                                    r += "\\b1";
                                }
                                if (a.Cells["原文"].Style.Font.Italic)
                                {
                                    r += "\\i1";
                                }
                                if (a.Cells["原文"].Style.Font.Underline)
                                {
                                    r += "\\u1";
                                }
                                if (a.Cells["原文"].Style.Font.Strikeout)
                                {
                                    r += "\\s1";
                                }
                                // Unlike the block at the top, the outline and shadow colours here
                                // come from the 字号 and 荧光 cells' own back colours.
                                if (Convert.ToInt32(a.Cells["字号"].Value) > 0)
                                {
                                    r = r + "\\fs" + a.Cells["字号"].Value.ToString() + "\\3c&H" + ColorToBgrText(a.Cells["字号"].Style.BackColor) + "&";
                                }
                                if (Convert.ToInt32(a.Cells["荧光"].Value) > 0)
                                {
                                    r = r + "\\shad" + a.Cells["荧光"].Value.ToString() + "\\4c&H" + ColorToBgrText(a.Cells["荧光"].Style.BackColor) + "&";
                                }
                                // Wrappers are added only when there is at least one tag, so an
                                // empty `r` adds nothing.
                                if (r != "")
                                {
                                    r = ResourceStrings.StringLookup.GetString(unchecked(-(-1399543877)) ^ 1399550739) + r + ResourceStrings.StringLookup.GetString(unchecked(-(1717301458)) ^ -1717295682);
                                }
                                h = h + r;
                                // When the text contains the looked-up marker, every matching
                                // primary-colour run in the whole accumulated `h` is extended with
                                // the 原文 back colour.
                                if (n.IndexOf(ResourceStrings.StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817784904)) >= 0)
                                {
                                    h = h.Replace(ResourceStrings.StringLookup.GetString(-1642167773 ^ -1642138135) + ColorToBgrText(a.Cells["原文"].Style.ForeColor) + ResourceStrings.StringLookup.GetString(472286411 ^ 472297341), ResourceStrings.StringLookup.GetString(1957266983 ^ 1957294573) + ColorToBgrText(a.Cells["原文"].Style.ForeColor) + ResourceStrings.StringLookup.GetString(~1727085830 ^ -1727089357) + ColorToBgrText(a.Cells["原文"].Style.BackColor));
                                }
                                // Colour names are substituted again just before the text is
                                // appended.
                                ReplaceColorNames(ref n);
                                h = h + n + "\r\n";
                            }
                        }
                    }
                }
            }
        }
    }
}
