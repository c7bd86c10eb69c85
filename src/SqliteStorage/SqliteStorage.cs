using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;

namespace SqliteStorage
{
	internal class SqliteDatabase
	{
		private string databasePath = Application.StartupPath + ResourceStrings.StringLookup.GetString(-1941087447 ^ -1941073737);

		public string DatabasePath()
		{
			return databasePath;
		}

		public void SetDatabasePath(string a)
		{
			databasePath = a;
		}

		public void CreateDatabaseIfMissing()
		{
			Gradients.DataHelper dataHelper = new Gradients.DataHelper();
			SpeechTranslationConfig.ServiceSettings settings = new SpeechTranslationConfig.ServiceSettings();
			if (!File.Exists(databasePath))
			{
				try
				{
					HostInfo.SystemInventory inventory = new HostInfo.SystemInventory();
					Persistence.SqlDataAccess dataAccess = new Persistence.SqlDataAccess();
					string cpuidParam = inventory.GetFirstInstanceProperty().Trim() + ResourceStrings.StringLookup.GetString(1888676943 ^ 1888676369) + inventory.GetFirstQueryValue().Trim();
					SQLiteConnection.CreateFile(databasePath);
					string ConnectionString = ResourceStrings.StringLookup.GetString(unchecked(-(-894236914)) ^ 894188602) + databasePath;
					SQLiteConnection sQLiteConnection = new SQLiteConnection(ConnectionString);
					sQLiteConnection.Open();
					string SQL = ResourceStrings.StringLookup.GetString(1659815195 ^ 1659765247);
					ExecuteCommand(SQL, null);
					string text = dataHelper.EncryptText(DateTime.Now.ToString(ResourceStrings.StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817785342)), settings.GetTranslationTimeoutSeconds());
					DataTable registry_table = dataAccess.QueryDataTable(ResourceStrings.StringLookup.GetString(902862492 ^ 1721412449 ^ 1397422771));
					if (registry_table.Rows.Count == 0)
					{
						ExecuteCommand(ResourceStrings.StringLookup.GetString(1859282575 ^ 1859297561) + text + ResourceStrings.StringLookup.GetString(-1645210846 << 1 ^ 1004596970), null);
					}
					else if (registry_table.Rows.Count == 1)
					{
						ExecuteCommand(ResourceStrings.StringLookup.GetString(-119060340 ^ -1935830797 ^ 1954160617) + text + ResourceStrings.StringLookup.GetString(-1255225231 ^ -1255276403) + registry_table.Rows[0][ResourceStrings.StringLookup.GetString(49855292 << 6 ^ -1104280028)].ToString() + ResourceStrings.StringLookup.GetString(-(-1399543877) ^ 1399558519) + registry_table.Rows[0][ResourceStrings.StringLookup.GetString(139422547 + 1951919930 ^ 2091357105)].ToString() + ResourceStrings.StringLookup.GetString(842144418 ^ 842191760) + registry_table.Rows[0][ResourceStrings.StringLookup.GetString(-894095651 >> 3 ^ -111776623)].ToString() + ResourceStrings.StringLookup.GetString(576929367 >> 4 ^ 36109015) + registry_table.Rows[0][ResourceStrings.StringLookup.GetString(2013967417 ^ 2013953309)].ToString() + ResourceStrings.StringLookup.GetString(~-1231043404 ^ 1231090297) + registry_table.Rows[0][ResourceStrings.StringLookup.GetString(~650945206 ^ -650931083)].ToString() + ResourceStrings.StringLookup.GetString(1484654652 ^ 1484701966) + registry_table.Rows[0][ResourceStrings.StringLookup.GetString(-873864238 ^ 1030908785 ^ -157597207)].ToString() + ResourceStrings.StringLookup.GetString(1144559951 ^ 1144541231), null);
					}
					else
					{
						ExecuteCommand(ResourceStrings.StringLookup.GetString(1144559951 ^ 1144544985) + text + ResourceStrings.StringLookup.GetString(-807359981 ^ -807378193) + registry_table.Rows[0][ResourceStrings.StringLookup.GetString(1228700439 ^ 1228714547)].ToString() + ResourceStrings.StringLookup.GetString(-1329663125 ^ -1329710503) + registry_table.Rows[0][ResourceStrings.StringLookup.GetString(-1376731581 ^ 574979287 ^ -1883960408)].ToString() + ResourceStrings.StringLookup.GetString(-873864238 ^ 1030908785 ^ -157597295) + registry_table.Rows[0][ResourceStrings.StringLookup.GetString(1453936581 << 6 ^ -1437386742)].ToString() + ResourceStrings.StringLookup.GetString(-1329663125 ^ -1329710503) + registry_table.Rows[1][ResourceStrings.StringLookup.GetString(~181498274 ^ -181516423)].ToString() + ResourceStrings.StringLookup.GetString(-(1323542429) ^ -1323527855) + registry_table.Rows[1][ResourceStrings.StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905326408)].ToString() + ResourceStrings.StringLookup.GetString(-1350060118 ^ -1350074728) + registry_table.Rows[1][ResourceStrings.StringLookup.GetString(-(255210411) ^ -255261409)].ToString() + ResourceStrings.StringLookup.GetString(-1491417251 >> 2 ^ -372868937), null);
					}
					sQLiteConnection.Close();
					DataTable cpuid_table = dataAccess.QueryDataTable(ResourceStrings.StringLookup.GetString(unchecked(2070619872 + 1216930986) ^ -1007369498) + settings.GetSpeechKey() + ResourceStrings.StringLookup.GetString(-398642867 ^ -640457948 ^ 837721019) + cpuidParam + ResourceStrings.StringLookup.GetString(1372612501 + -946830584 ^ 425775477));
					if (cpuid_table.Rows.Count == 0)
					{
						dataAccess.ExecuteCommand(ResourceStrings.StringLookup.GetString(537208697 + 1051527463 ^ 1588787538) + settings.GetSpeechKey() + ResourceStrings.StringLookup.GetString(811053438 ^ 811038796) + cpuidParam + ResourceStrings.StringLookup.GetString(-(1631185164) ^ -1631133804));
						return;
					}
					text = dataHelper.EncryptText(Convert.ToDateTime(cpuid_table.Rows[0][ResourceStrings.StringLookup.GetString(unchecked(-(-327853146)) ^ 327815166)]).ToString(ResourceStrings.StringLookup.GetString(unchecked(-(255210411)) ^ -255242825)), settings.GetTranslationTimeoutSeconds());
					ExecuteCommand(ResourceStrings.StringLookup.GetString(1659815195 ^ 1659768677) + text + ResourceStrings.StringLookup.GetString(-660824440 ^ -660843484) + cpuid_table.Rows[0][ResourceStrings.StringLookup.GetString(unchecked(-727666884 - -1387466982) ^ 659813040)].ToString(), null);
				}
				catch (Exception)
				{
				}
			}
		}

		public SQLiteConnection OpenConnection()
		{
			string text = databasePath;
			if (text == Path.GetFileName(text))
			{
				text = Application.StartupPath + ResourceStrings.StringLookup.GetString(1859282575 ^ 1859283733) + databasePath;
			}
			if (!File.Exists(text))
			{
				return null;
			}
			string connectionString = ResourceStrings.StringLookup.GetString(unchecked(1901393228 + 159111818) ^ 2060454686) + text + ResourceStrings.StringLookup.GetString(1376627474 >> 4 ^ 85987445);
			SQLiteConnection sQLiteConnection = null;
			try
			{
				sQLiteConnection = new SQLiteConnection(connectionString);
				sQLiteConnection.Open();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString(), ResourceStrings.StringLookup.GetString(-659009556 ^ -658995994));
				sQLiteConnection = new SQLiteConnection(connectionString);
				sQLiteConnection.Open();
			}
			return sQLiteConnection;
		}

		public static void CloseReaderAndConnection(SQLiteDataReader reader, SQLiteConnection mycon)
		{
			if (reader != null)
			{
				reader.Close();
			}
			if (mycon != null && mycon.State != ConnectionState.Closed)
			{
				mycon.Close();
			}
		}

		public int InsertRows(DataTable dt, string sjb)
		{
			if (dt.Rows.Count == 0)
			{
				return 0;
			}
			SQLiteConnection sQLiteConnection = OpenConnection();
			if (sQLiteConnection == null || sQLiteConnection.State == ConnectionState.Closed)
			{
				return 0;
			}
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			string text = ResourceStrings.StringLookup.GetString(948348110 ^ 948330716) + sjb + ResourceStrings.StringLookup.GetString(-1208871852 >> 6 ^ -18879533);
			string text2 = "";
			foreach (DataColumn column in dt.Columns)
			{
				if (column.ColumnName.Trim().ToUpper() != ResourceStrings.StringLookup.GetString(-119060340 ^ -1935830797 ^ 1954170875))
				{
					text = text + ResourceStrings.StringLookup.GetString(-119060340 ^ -1935830797 ^ 1954205223) + column.ColumnName.Trim() + ResourceStrings.StringLookup.GetString(-657633544 ^ -657639006);
					text2 = text2 + ResourceStrings.StringLookup.GetString(2057026309 >> 1 ^ 1028488852) + column.ColumnName.Trim() + ResourceStrings.StringLookup.GetString(-1091400286 << 6 ^ -1130151114);
				}
			}
			text = text.Substring(0, text.Length - 1) + ResourceStrings.StringLookup.GetString(95330035 ^ 95312605) + text2.Substring(0, text2.Length - 1) + ResourceStrings.StringLookup.GetString(948348110 ^ 948347936);
			try
			{
				foreach (DataRow row in dt.Rows)
				{
					sQLiteCommand.CommandText = text;
					sQLiteCommand.Parameters.Clear();
					foreach (DataColumn item in dt.Columns)
					{
						if (item.ColumnName.Trim().ToUpper() == ResourceStrings.StringLookup.GetString(unchecked(-(-1399543877)) ^ 1399572417))
						{
							continue;
						}
						string text3 = item.DataType.Name;
						if (text3 == ResourceStrings.StringLookup.GetString(2105582126 ^ 245213292 ^ 1931323676))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(-1256194691 ^ -1256235413) + item.ColumnName.Trim(), row[item.ColumnName].ToString());
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(-894095651 >> 3 ^ -111762099))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(-765056961 ^ -765031639) + item.ColumnName.Trim(), Convert.ToDecimal(row[item.ColumnName]));
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(-613091529 ^ -613091425))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(1659815195 ^ 1659790861) + item.ColumnName.Trim(), Convert.ToDouble(row[item.ColumnName]));
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(1698760291 ^ 1698800909))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(-765056961 ^ -765031639) + item.ColumnName.Trim(), Convert.ToDateTime(row[item.ColumnName]));
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(unchecked(537208697 + 1051527463) ^ 1588736024))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(902862492 ^ 1721412449 ^ 1397399275) + item.ColumnName.Trim(), Convert.ToInt32(row[item.ColumnName]));
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(unchecked(-(1631185164)) ^ -1631145484))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(-613091529 ^ -613133279) + item.ColumnName.Trim(), Convert.ToInt16(row[item.ColumnName]));
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(1144559951 ^ 1144536641))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817777418) + item.ColumnName.Trim(), Convert.ToInt32(row[item.ColumnName]));
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(unchecked(-(869891733)) ^ -869907137))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(1996421492 ^ 1996380770) + item.ColumnName.Trim(), row[item.ColumnName]);
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(1898400519 ^ 1898440837))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(~-1231043404 ^ 1231067229) + item.ColumnName.Trim(), Convert.ToBoolean(row[item.ColumnName]));
						}
						else
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(1005827558 ^ 1005786864) + item.ColumnName.Trim(), row[item.ColumnName].ToString());
						}
					}
					int num2 = sQLiteCommand.ExecuteNonQuery();
					if (num2 < 0)
					{
						MessageBox.Show(ResourceStrings.StringLookup.GetString(1859282575 ^ 1859260705), sjb);
					}
				}
			}
			catch
			{
				MessageBox.Show(ResourceStrings.StringLookup.GetString(unchecked(139422547 + 1951919930) ^ 2091330851), sjb);
				sQLiteConnection.Close();
				return 0;
			}
			sQLiteConnection.Close();
			return 1;
		}

		public int InsertRowsInTransaction(DataTable dt, string sjb)
		{
			if (dt.Rows.Count == 0)
			{
				return 0;
			}
			SQLiteConnection sQLiteConnection = OpenConnection();
			if (sQLiteConnection == null || sQLiteConnection.State == ConnectionState.Closed)
			{
				return 0;
			}
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			DbTransaction dbTransaction = sQLiteConnection.BeginTransaction();
			string text = ResourceStrings.StringLookup.GetString(1888676943 ^ 1888626781) + sjb + ResourceStrings.StringLookup.GetString(-461661875 ^ -461653297);
			string text2 = "";
			foreach (DataColumn column in dt.Columns)
			{
				text = unchecked(text + ResourceStrings.StringLookup.GetString(-(-1399543877) ^ 1399541277) + column.ColumnName.Trim() + ResourceStrings.StringLookup.GetString(1372612501 + -946830584 ^ 425762247));
				text2 = unchecked(text2 + ResourceStrings.StringLookup.GetString(1901393228 + 159111818 ^ 2060479680) + column.ColumnName.Trim() + ResourceStrings.StringLookup.GetString(1892787074 + -815267202 ^ 1077513654));
			}
			text = text.Substring(0, text.Length - 1) + ResourceStrings.StringLookup.GetString(~-591761676 ^ 591746341) + text2.Substring(0, text2.Length - 1) + ResourceStrings.StringLookup.GetString(1659815195 ^ 1659815413);
			try
			{
				foreach (DataRow row in dt.Rows)
				{
					sQLiteCommand.CommandText = text;
					sQLiteCommand.Parameters.Clear();
					foreach (DataColumn item in dt.Columns)
					{
						string text3 = item.DataType.Name;
						if (text3 == ResourceStrings.StringLookup.GetString(unchecked(-159671270 - 1025345620) ^ -1184976744))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(1982243965 << 5 ^ -992727882) + item.ColumnName.Trim(), row[item.ColumnName].ToString());
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(1958951015 ^ 584654481 ^ 1444554336))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(unchecked(-1357926158 + -778216377) ^ -2136101329) + item.ColumnName.Trim(), Convert.ToDecimal(row[item.ColumnName]));
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905275092))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(-659009556 ^ -658969350) + item.ColumnName.Trim(), Convert.ToDouble(row[item.ColumnName]));
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(95330035 ^ 95305117))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(1560120181 ^ 1560094819) + item.ColumnName.Trim(), Convert.ToDateTime(row[item.ColumnName]));
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(-461661875 ^ -461661707))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(49855292 << 6 ^ -1104253930) + item.ColumnName.Trim(), Convert.ToInt32(row[item.ColumnName]));
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(unchecked(2070619872 + 1216930986) ^ -1007375222))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(unchecked(1372612501 + -946830584) ^ 425740683) + item.ColumnName.Trim(), Convert.ToInt16(row[item.ColumnName]));
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(~-760027744 ^ 760069457))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(-26233970 ^ -26275688) + item.ColumnName.Trim(), Convert.ToInt32(row[item.ColumnName]));
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(1381588040 ^ 1381603356))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(-1281668720 ^ -1419162496 ^ 418555398) + item.ColumnName.Trim(), row[item.ColumnName]);
						}
						else if (text3 == ResourceStrings.StringLookup.GetString(2105582126 ^ 245213292 ^ 1931323840))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(-1491417251 >> 2 ^ -372895039) + item.ColumnName.Trim(), Convert.ToBoolean(row[item.ColumnName]));
						}
						else
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(-2126386106 ^ -2126426288) + item.ColumnName.Trim(), row[item.ColumnName].ToString());
						}
					}
					sQLiteCommand.ExecuteNonQuery();
				}
				dbTransaction.Commit();
			}
			catch
			{
				dbTransaction.Rollback();
				sQLiteConnection.Close();
				return 0;
			}
			dbTransaction.Dispose();
			sQLiteConnection.Close();
			return 1;
		}

		public int UpdateRows(DataTable dt, string sjb, string bsz)
		{
			if (dt.Rows.Count == 0)
			{
				return 0;
			}
			SQLiteConnection sQLiteConnection = OpenConnection();
			if (sQLiteConnection == null || sQLiteConnection.State == ConnectionState.Closed)
			{
				return 0;
			}
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			SQLiteTransaction sQLiteTransaction = sQLiteConnection.BeginTransaction();
			string text = ResourceStrings.StringLookup.GetString(-1329663125 ^ -1329711015) + sjb + ResourceStrings.StringLookup.GetString(1833002233 ^ 1833021375);
			foreach (DataColumn column in dt.Columns)
			{
				if (column.ColumnName.Trim().ToUpper() != bsz.ToUpper())
				{
					text = text + ResourceStrings.StringLookup.GetString(-1642167773 ^ -1642163077) + column.ColumnName.Trim() + ResourceStrings.StringLookup.GetString(-1256194691 ^ -1256244761) + column.ColumnName.Trim() + ResourceStrings.StringLookup.GetString(2073619321 ^ 2073608399);
				}
			}
			text = text.Substring(0, text.Length - 1);
			if (dt.Columns[bsz].DataType.Name.Trim() == ResourceStrings.StringLookup.GetString(842144418 ^ 842185212))
			{
				text = text + ResourceStrings.StringLookup.GetString(-558377065 ^ -558424895) + bsz + ResourceStrings.StringLookup.GetString(1005827558 ^ 1005813394) + bsz + ResourceStrings.StringLookup.GetString(1898400519 ^ 1898400745);
			}
			else
			{
				text = text + ResourceStrings.StringLookup.GetString(842144418 ^ 842194438) + bsz + ResourceStrings.StringLookup.GetString(unchecked(1901393228 + 159111818) ^ 2060452956) + bsz;
			}
			try
			{
				foreach (DataRow row in dt.Rows)
				{
					sQLiteCommand.CommandText = text;
					sQLiteCommand.Parameters.Clear();
					foreach (DataColumn item in dt.Columns)
					{
						string text2 = item.DataType.Name.Trim();
						if (text2 == ResourceStrings.StringLookup.GetString(-1329663125 ^ -1329704907))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(unchecked(-(-894236914)) ^ 894196708) + item.ColumnName.Trim(), row[item.ColumnName].ToString());
						}
						else if (text2 == ResourceStrings.StringLookup.GetString(-461661875 ^ -461661733))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(-1376731581 ^ 574979287 ^ -1883938430) + item.ColumnName.Trim(), Convert.ToDecimal(row[item.ColumnName]));
						}
						else if (text2 == ResourceStrings.StringLookup.GetString(unchecked(-727666884 - -1387466982) ^ 659800202))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(~-202139236 ^ 202163573) + item.ColumnName.Trim(), Convert.ToDouble(row[item.ColumnName]));
						}
						else if (text2 == ResourceStrings.StringLookup.GetString(-1256194691 ^ -1256235501))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(1112318318 << 3 ^ 308652134) + item.ColumnName.Trim(), Convert.ToDateTime(row[item.ColumnName]));
						}
						else if (text2 == ResourceStrings.StringLookup.GetString(1511974463 >> 1 ^ 755987367))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(-1256194691 ^ -1256235413) + item.ColumnName.Trim(), Convert.ToInt16(row[item.ColumnName]));
						}
						else if (text2 == ResourceStrings.StringLookup.GetString(436705053 << 1 ^ 873433402))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(-2020528797 ^ -2020503947) + item.ColumnName.Trim(), Convert.ToInt16(row[item.ColumnName]));
						}
						else if (text2 == ResourceStrings.StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006759952))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(~650945206 ^ -650903969) + item.ColumnName.Trim(), Convert.ToInt32(row[item.ColumnName]));
						}
						else if (text2 == ResourceStrings.StringLookup.GetString(1228700439 ^ 1228725259))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(2073619321 ^ 2073577583) + item.ColumnName.Trim(), Convert.ToInt64(row[item.ColumnName]));
						}
						else if (text2 == ResourceStrings.StringLookup.GetString(-660824440 ^ -660841764))
						{
						}
						else if (text2 == ResourceStrings.StringLookup.GetString(unchecked(-(-327853146)) ^ 327813080))
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(unchecked(-(-327853146)) ^ 327812940) + item.ColumnName.Trim(), Convert.ToBoolean(row[item.ColumnName]));
						}
						else
						{
							sQLiteCommand.Parameters.AddWithValue(ResourceStrings.StringLookup.GetString(436705053 << 1 ^ 873434412) + item.ColumnName.Trim(), row[item.ColumnName].ToString());
						}
					}
					int num2 = sQLiteCommand.ExecuteNonQuery();
					if (num2 < 0)
					{
						MessageBox.Show(ResourceStrings.StringLookup.GetString(~-760027744 ^ 760049137));
					}
				}
				sQLiteTransaction.Commit();
			}
			catch
			{
				sQLiteTransaction.Rollback();
				sQLiteConnection.Close();
				return 0;
			}
			sQLiteTransaction.Dispose();
			sQLiteConnection.Close();
			return 1;
		}

		public int ExecuteCommand(string SQL, SQLiteParameter[] cmdParams)
		{
			SQL = PrepareSql(SQL);
			SQLiteConnection sQLiteConnection = OpenConnection();
			if (sQLiteConnection == null || sQLiteConnection.State == ConnectionState.Closed)
			{
				return 0;
			}
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			try
			{
				sQLiteCommand.CommandText = SQL;
				if (cmdParams != null)
				{
					sQLiteCommand.Parameters.AddRange(cmdParams);
				}
				sQLiteCommand.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				sQLiteConnection.Close();
				MessageBox.Show(ex.ToString(), ResourceStrings.StringLookup.GetString(~-591761676 ^ 591747737));
				return 0;
			}
			sQLiteConnection.Close();
			return 1;
		}

		public bool ExecuteCommandBatch(List<string> SQLStringList)
		{
			SQLiteConnection sQLiteConnection = OpenConnection();
			if (sQLiteConnection == null || sQLiteConnection.State == ConnectionState.Closed)
			{
				return false;
			}
			DbTransaction dbTransaction = sQLiteConnection.BeginTransaction();
			SQLiteCommand sQLiteCommand = sQLiteConnection.CreateCommand();
			try
			{
				foreach (string sQLString in SQLStringList)
				{
					string cmdText = PrepareSql(sQLString);
					sQLiteCommand.CommandText = cmdText;
					sQLiteCommand.ExecuteNonQuery();
				}
				dbTransaction.Commit();
				sQLiteConnection.Close();
			}
			catch
			{
				dbTransaction.Rollback();
				return false;
			}
			return true;
		}

		public string GetStringScalar(string SQL)
		{
			string result = "";
			DataTable dataTable = GetDataTable(SQL, null);
			if (dataTable.Rows.Count > 0)
			{
				try
				{
					result = dataTable.Rows[0][0].ToString();
				}
				catch
				{
				}
			}
			dataTable.Dispose();
			return result;
		}

		public decimal GetDecimalScalar(string SQL)
		{
			decimal result = 0m;
			DataTable dataTable = GetDataTable(SQL, null);
			if (dataTable.Rows.Count > 0)
			{
				try
				{
					result = Convert.ToDecimal(dataTable.Rows[0][0]);
				}
				catch
				{
				}
			}
			dataTable.Dispose();
			return result;
		}

		public int GetIntScalar(string SQL)
		{
			int result = 0;
			DataTable dataTable = GetDataTable(SQL, null);
			if (dataTable.Rows.Count > 0)
			{
				try
				{
					result = Convert.ToInt32(dataTable.Rows[0][0]);
				}
				catch
				{
				}
			}
			dataTable.Dispose();
			return result;
		}

		public DataTable GetDataTable(string SQL, SQLiteParameter[] cmdParams)
		{
			SQL = PrepareSql(SQL);
			SQLiteConnection sQLiteConnection = OpenConnection();
			SQLiteCommand sQLiteCommand;
			if (sQLiteConnection == null || sQLiteConnection.State == ConnectionState.Closed)
			{
				DataTable dataTable = new DataTable();
				return dataTable;
			}
			sQLiteCommand = sQLiteConnection.CreateCommand();
			try
			{
				sQLiteCommand.CommandText = SQL;
				if (cmdParams != null)
				{
					sQLiteCommand.Parameters.AddRange(cmdParams);
				}
				SQLiteDataAdapter sQLiteDataAdapter = new SQLiteDataAdapter(sQLiteCommand);
				DataTable dataTable2 = new DataTable();
				sQLiteDataAdapter.Fill(dataTable2);
				sQLiteConnection.Close();
				return dataTable2;
			}
			catch (Exception)
			{
				sQLiteConnection.Close();
				MessageBox.Show(ResourceStrings.StringLookup.GetString(-286603341 ^ -286653333));
				DataTable dataTable3 = new DataTable();
				return dataTable3;
			}
		}

		public int CountRows(string SQL)
		{
			return GetDataTable(SQL, null).Rows.Count;
		}

		public string PrepareSql(string SQL)
		{
			return SQL;
		}
	}
}
