/*
 * Forwards WAV paths to the form's recognition routines and then aligns the recognized sentences
 * with a timeline. AdjustRowTimings takes the table for one audio segment, which holds text,
 * start, end and flag columns. It shifts every time by the segment's offset and matches each
 * sentence against the last row's reference text. It then keeps the unmatched sentences, chains
 * their times end to start, and splits the leftover text by full-width commas into rows timed in
 * proportion to their length. The table is replaced through the ref parameter, so the caller's
 * variable ends up holding the new table.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Talranor.UI
{
	public partial class Media : Form
	{
		public void MicroWav2Time(string wavfile)
		{
			this.RecognizeWavInChunks(wavfile);
		}

		public Task<bool> TencentWav2Time(string wavfile)
		{
			return this.AutoDiscering(wavfile);
		}

		/// <summary>
		/// Returns at once on an empty table. Each time is moved forward by segmentIndex *
		/// segmentLength seconds; for example, segment 3 of 10 seconds adds 30000 ms.
		/// </summary>
		private void AdjustRowTimings(ref DataTable table, int segmentIndex, int segmentLength)
		{
			if (table.Rows.Count == 0)
			{
				return;
			}
			// The last row's text is the reference that every other sentence is searched for.
			// Year, month and day are read here, before the loop shifts the times, and are reused
			// later to rebuild the split rows.
			string fullText = table.Rows[table.Rows.Count - 1]["原文"].ToString();
			string dateText = Convert.ToDateTime(table.Rows[table.Rows.Count - 1]["开始时间"]).ToString("yyyy-MM-dd");
			int year  = Convert.ToDateTime(table.Rows[table.Rows.Count - 1]["开始时间"]).Year;
			int month = Convert.ToDateTime(table.Rows[table.Rows.Count - 1]["开始时间"]).Month;
			int day   = Convert.ToDateTime(table.Rows[table.Rows.Count - 1]["开始时间"]).Day;
			//主要进行时间轴匹配，获取语音文件的每句话开始时间和结束时间
			foreach (DataRow dataRow in table.Rows)
			{
				//默认该句话没有被处理过
				dataRow["词条索引"] = 0;
				//计算该句话开始时间，为该时间加上语音文件的开始时间
				dataRow["开始时间"] = Convert.ToDateTime(dataRow["开始时间"]).AddMilliseconds((double)(segmentIndex * segmentLength * 1000));
				//计算该句话结束时间，为该时间加上语音文件的开始时间
				dataRow["结束时间"]   = Convert.ToDateTime(dataRow["结束时间"]).AddMilliseconds((double)(segmentIndex * segmentLength * 1000));
				// When a row repeats the previous row's text, the earlier copy's flag is cleared,
				// so only the later one can stay matched.
				if (dataRow.Table.Rows.IndexOf(dataRow) > 0)
				{
					//判断该句话是否之前处理过
					if (dataRow["原文"].ToString().Trim() == table.Rows[dataRow.Table.Rows.IndexOf(dataRow) - 1]["原文"].ToString().Trim())
					{
						//如果当前句子和上一句子一样，则不进行比对
						table.Rows[dataRow.Table.Rows.IndexOf(dataRow) - 1]["词条索引"] = 0;
					}
				}
				// The last row is shifted and flagged before the loop stops, so it is kept by the
				// first filter.
				if (dataRow.Table.Rows.IndexOf(dataRow) == dataRow.Table.Rows.Count - 1)
				{
					//最后一句话很特殊，因为实际文稿和合成的话不太一样，所以必须进行匹配
					//最后一句话先不处理
					dataRow["词条索引"] = 1;
					break;
				}
				string sentence = dataRow["原文"].ToString().Trim();
				for (int j = 0; j < this.formatNames.Length; j++)
				{
					// Trailing marks are stripped one at a time across the formatNames loop.
					// Containment is rechecked after each strip, so the first hit flags the row.
					if (sentence.Length > 0 && sentence.LastIndexOf(this.formatNames[j]) == sentence.Length - 1)
					{
						//去掉最后一个标点符号
						sentence = sentence.Substring(0, sentence.Length - 1);
					}
					//文稿中间出现两个相连的标点符号，可能导致无法比对，所以强行断开
					if (fullText.IndexOf(sentence) >= 0)
					{
						dataRow["词条索引"] = 1;
						break;
					}
				}
			}
			//过滤掉一些匹配的话
			table = this.dataStore.SelectRowsToTable(table, "词条索引=1", "");
			//初始化所有的句子都为未匹配
			foreach (DataRow checkedRow in table.Rows)
			{
				checkedRow["词条索引"] = 0;
			}
			string remaining = fullText;
			string marked = fullText;
			for (int k = 0; k < this.formatNames.Length; k++)
			{
				//替换标点符号，用于进行分割句子
				marked = marked.Replace(this.formatNames[k], "▲");
			}
			//分割句子
			string[] parts = marked.Split(new char[]
			{
				'▲'
			});
			// When the reference text has no usable split or is 24 characters or fewer, only the
			// last row survives, copied into a clone that keeps the schema.
			if (parts.Length < 2 || fullText.Length <= 24)
			{
				if (table.Rows.Count > 0)
				{
					DataRow lastRow = table.Rows[table.Rows.Count - 1];
					DataTable singleRowTable = table.Clone();
					singleRowTable.Rows.Add(lastRow.ItemArray);
					table = singleRowTable;
				}
			}
			else
			{
				for (int l = 0; l < parts.Length; l++)
				{
					if (!(parts[l] == ""))
					{
						foreach (DataRow matchRow in table.Rows)
						{
							// Reaching the last row flags it and ends the scan for this part.
							if (matchRow.Table.Rows.IndexOf(matchRow) == table.Rows.Count - 1)
							{
								matchRow["词条索引"] = 1;
								break;
							}
							if (Convert.ToInt32(matchRow["词条索引"]) != 1)
							{
								string plainText = matchRow["原文"].ToString().Trim();
								for (int m = 0; m < this.formatNames.Length; m++)
								{
									plainText = plainText.Replace(this.formatNames[m], "");
								}
								// Replace removes every occurrence of the matched text from the
								// leftover string, not just the first.
								if (plainText == parts[l])
								{
									matchRow["词条索引"] = 1;
									remaining            = remaining.Replace(plainText, "");
								}
								else
								{
									matchRow["词条索引"] = 0;
								}
							}
						}
					}
				}
				// This filter selects rows still flagged 0, which leaves out both the exact
				// matches and the flagged last row.
				table = this.dataStore.SelectRowsToTable(table, "词条索引=0", "");
				// Five passes, each stripping leading marks in formatNames order. Only
				// single-character entries can equal Substring(0, 1).
				for (int n = 0; n < 5; n++)
				{
					for (int i = 0; i < this.formatNames.Length; i++)
					{
						if (remaining.Length <= 0) break;
						if (remaining.Substring(0, 1) == this.formatNames[i])
						{
							remaining = remaining.Substring(1);
						}
					}
				}
				if (table.Rows.Count > 0)
				{
					table.Rows[table.Rows.Count - 1]["原文"] = remaining;
				}
				foreach (DataRow timedRow in table.Rows)
				{
					if (timedRow.Table.Rows.IndexOf(timedRow) > 0)
					{
						// Each row starts where the previous one ends, which closes any gaps
						// between them.
						timedRow["开始时间"] = table.Rows[timedRow.Table.Rows.IndexOf(timedRow) - 1]["结束时间"];
					}
					if (timedRow.Table.Rows.IndexOf(timedRow) < table.Rows.Count - 1)
					{
						timedRow["原文"] = timedRow["原文"].ToString().Replace("[MSG]", "");
						timedRow["原文"] = timedRow["原文"].ToString().Replace("[MSG]", "");
					}
				}
				// Example: leftover "ab，cde" over 1.000–6.000 gives pieces "ab" and "cde", total
				// length 5. "ab" gets 2000 ms (1.000–3.000) and "cde" gets 3000 ms (3.000–6.000).
				if (remaining.IndexOf("，") >= 0 && table.Rows.Count > 0)
				{
					string pieceText = remaining;
					pieceText = pieceText.Replace("，", "△");
					if (pieceText.LastIndexOf("△") == pieceText.Length - 1)
					{
						pieceText = pieceText.Substring(0, pieceText.Length - 1);
					}
					string[] pieces = pieceText.Split(new char[]
					{
						'△'
					});
					if (pieces.Length > 1)
					{
						double totalMilliseconds = (Convert.ToDateTime(table.Rows[table.Rows.Count - 1]["结束时间"])   - Convert.ToDateTime(table.Rows[table.Rows.Count - 1]["开始时间"])).TotalMilliseconds;
						int    totalLength       = 0;
						for (int i = 0; i < pieces.Length; i++)
						{
							totalLength += pieces[i].Trim().Length;
						}
						double startMilliseconds = TimeSpan.Parse(Convert.ToDateTime(table.Rows[table.Rows.Count - 1]["开始时间"]).ToString("HH:mm:ss.fff")).TotalMilliseconds;
						table.Rows[table.Rows.Count - 1].Delete();
						for (int i = 0; i < pieces.Length; i++)
						{
							if (!(pieces[i] == ""))
							{
								// The share uses the untrimmed piece length over the trimmed
								// total, so pieces with spaces can add up to slightly more than
								// the original span.
								double duration = (double)pieces[i].Length / (double)totalLength * totalMilliseconds;
								DataRow newRow = table.NewRow();
								// New rows use the date saved at the start plus the time of day in
								// milliseconds.
								newRow["开始时间"]      = new DateTime(year, month, day, 0, 0, 0, 0).AddMilliseconds(startMilliseconds);
								newRow["结束时间"]        = new DateTime(year, month, day, 0, 0, 0, 0).AddMilliseconds(startMilliseconds + duration);
								newRow["原文"] = pieces[i] + ((i == pieces.Length - 1) ? "△" : "，");
								table.Rows.Add(newRow);
								startMilliseconds += duration;
							}
						}
					}
				}
			}
			// After trimming, at most one leading mark is removed from each row. Rows without a
			// leading mark keep their untrimmed text.
			foreach (DataRow resultRow in table.Rows)
			{
				string text    = resultRow["原文"].ToString().Trim();
				for (int i = 0; i < this.formatNames.Length; i++)
				{
					if (text.Length <= 0) break;
					if (text.Substring(0, 1) == this.formatNames[i])
					{
						resultRow["原文"] = text.Substring(1);
						break;
					}
				}
			}
		}
	}
}
