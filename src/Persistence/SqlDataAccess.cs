/*
 * Wraps database access for the rest of the program: each public method takes SQL text or a
 * DataTable. When the static backend switch equals 1 it hands the call to the SqliteDatabase
 * field; otherwise it opens a new SqlConnection per call, using the string returned by the
 * settings object as the connection string. Reads fill a DataTable through SqlDataAdapter and
 * reduce it to the requested shape, while writes build statement text from looked-up fragments and
 * column names, then run one parameterised command per row. Most failures are caught, shown in a
 * message box and turned into a default result such as an empty table, 0 or an empty string.
 * BulkCopyTable and SaveFileToDatabase never check the switch and always use SQL Server.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.IO;
using StringLookup = ResourceStrings.StringLookup;

namespace Persistence
{
	internal class SqlDataAccess
	{
		/// <summary>
		/// Seconds copied to SqlCommand.CommandTimeout only when greater than 0, so 0 or a negative
		/// value leaves the ADO.NET default. ExecuteCommand, ExecuteTransaction, InsertRows and
		/// UpdateRows honour it; the query, scalar and InsertRecords paths do not.
		/// </summary>
		private int commandTimeout = 0;

		/// <summary>
		/// Static, so one value is shared by every instance; 1 routes calls to sqliteDatabase, and
		/// any other value, including the default 0, uses SQL Server.
		/// </summary>
		private static int useAlternateBackend;

		/// <summary>
		/// Only its GetSpeechLocale result is used here, as the connection string for every
		/// SqlConnection this class creates.
		/// </summary>
		private SpeechTranslationConfig.ServiceSettings settings = new SpeechTranslationConfig.ServiceSettings();

		private SqliteStorage.SqliteDatabase sqliteDatabase = new SqliteStorage.SqliteDatabase();

		public int CommandTimeout
		{
			get
			{
				return this.commandTimeout;
			}
			set
			{
				this.commandTimeout = value;
			}
		}

		/// <summary>
		/// Instance property over a static field: assigning it through any one instance switches
		/// the backend for all instances at once.
		/// </summary>
		public int UseAlternateBackend
		{
			get
			{
				return SqlDataAccess.useAlternateBackend;
			}
			set
			{
				SqlDataAccess.useAlternateBackend = value;
			}
		}

		//数据库操作
		public DataTable QueryDataTable(string sql)	//读取数据
		{
			// On the alternate backend the SQL text goes to sqliteDatabase unchanged, with null as
			// the second argument.
			if (UseAlternateBackend == 1)
			{
				return sqliteDatabase.GetDataTable(sql, null);
			}
			// A fresh connection per call; the finally block closes it whether Fill succeeds or
			// throws, and SqlConnection.Close may be called again on a closed connection, so the
			// extra Close calls in try and catch change nothing.
			SqlConnection connection = new SqlConnection(settings.GetSpeechLocale());
			try
			{
				connection.Open();
				using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connection))
				{
					DataTable table = new DataTable();
					adapter.Fill(table);
					connection.Close();
					return table;
				}
			}
			catch (Exception)
			{
				connection.Close();
				// On any failure the user sees a looked-up message. If a looked-up file path
				// exists on disk, the failing SQL text is also shown in an InputText dialog. An
				// empty table is then returned, so callers see zero rows rather than an exception.
				MessageBox.Show(StringLookup.GetString(1225226297 ^ 1225243617));
				if (File.Exists(StringLookup.GetString(unchecked(-727666884 - -1387466982) ^ 659751876)))
				{
					Talranor.UI.InputText inputForm = new Talranor.UI.InputText();
					inputForm.Message_ = sql;
					inputForm.Text = StringLookup.GetString(-1589125145 << 4 ^ 343751284);
					inputForm.ShowDialog();
				}
				DataTable table = new DataTable();
				return table;
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Returns 1 on success and 0 after a caught failure, not the affected row count, which
		/// ExecuteNonQuery reports but is discarded. The alternate branch instead returns whatever
		/// sqliteDatabase.ExecuteCommand gives.
		/// </summary>
		public int ExecuteCommand(string sql)	//执行SQL，返回成功真，失败假
		{
			if (UseAlternateBackend == 1)
			{
				int result = sqliteDatabase.ExecuteCommand(sql, null);
				return result;
			}
			SqlConnection connection = new SqlConnection(settings.GetSpeechLocale());
			try
			{
				connection.Open();
				using (SqlCommand command = new SqlCommand(sql, connection))
				{
					if (commandTimeout > 0)
						command.CommandTimeout = commandTimeout;

					command.ExecuteNonQuery();
				}
				connection.Close();
			}
			catch (Exception ex)
			{
				// The message appends ex.ToString(), so the user sees the full exception text and
				// stack trace; the SQL dialog appears only when the looked-up file exists.
				MessageBox.Show(StringLookup.GetString(-1350060118 ^ -1350057980) + ex.ToString());
				if (File.Exists(StringLookup.GetString(1767058813 ^ 1767108251)))
				{
					Talranor.UI.InputText inputForm = new Talranor.UI.InputText();
					inputForm.Message_ = sql;
					inputForm.ShowDialog();
				}
				return 0;
			}
			finally
			{
				connection.Close();
			}

			return 1;
		}

		/// <summary>
		/// Runs each string in list order on one connection inside one SqlTransaction. All
		/// statements commit together, or the first exception rolls every one back and false is
		/// returned. The finally block clears the caller's list on both outcomes; the alternate
		/// branch returns before that and leaves the list untouched. An empty list commits an empty
		/// transaction and returns true.
		/// </summary>
		public bool ExecuteTransaction(List<string> sqlList) //执行SQL，返回成功真，失败假，SQL传参列表
		{
			if (UseAlternateBackend == 1)
			{
				bool result = sqliteDatabase.ExecuteCommandBatch(sqlList);
				return result;
			}

			SqlConnection connection = new SqlConnection(settings.GetSpeechLocale());
			if (connection.State == ConnectionState.Closed)
			{
				// Open and BeginTransaction run before the try, so an exception from either
				// reaches the caller instead of producing false.
				connection.Open();
			}

			// One command object is reused for every statement and only CommandText changes; it
			// must carry the transaction, because SqlClient refuses to execute a command on a
			// connection with a pending local transaction unless the command is enlisted in it.
			SqlCommand command = new SqlCommand();
			if (commandTimeout > 0)
				command.CommandTimeout = commandTimeout;

			SqlTransaction transaction = connection.BeginTransaction();
			try
			{
				command.Connection = connection;
				command.Transaction = transaction;
				foreach (string sql in sqlList)
				{
					command.CommandType = CommandType.Text;
					command.CommandText = sql;
					command.ExecuteNonQuery();
				}

				transaction.Commit();
				return true;
			}
			catch
			{
				transaction.Rollback();
				return false;
			}
			finally
			{
				connection.Close();
				sqlList.Clear();
			}
		}

		/// <summary>
		/// Loads the whole result and returns the first column of the first row via ToString and
		/// Trim; a database NULL becomes an empty string through DBNull.ToString. No rows and a
		/// caught exception both give an empty string.
		/// </summary>
		public string GetScalarString(string sql) //返回首行第一列字符串
		{
			string result = "";
			if (UseAlternateBackend == 1)
			{
				return sqliteDatabase.GetStringScalar(sql);
			}

			SqlConnection connection = new SqlConnection(settings.GetSpeechLocale());
			try
			{
				connection.Open();
				using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connection))
				{
					DataTable table = new DataTable();
					adapter.Fill(table);
					if (table.Rows.Count > 0)
					{
						result = table.Rows[0][0].ToString().Trim();
					}

					table.Clear();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(StringLookup.GetString(unchecked(1547394971 + 319222046) ^ 1866606359) + ex.ToString());
				if (File.Exists(StringLookup.GetString(1511974463 >> 1 ^ 756003065)))
				{
					Talranor.UI.InputText inputForm = new Talranor.UI.InputText();
					inputForm.Message_ = sql;
					inputForm.ShowDialog();
				}
			}
			finally
			{
				connection.Close();
			}

			return result;
		}

		/// <summary>
		/// Convert.ToInt32 rounds fractional values to the nearest even integer, so 2.5 gives 2 and
		/// 3.5 gives 4. A NULL first value makes it throw InvalidCastException, which the catch
		/// reports before returning 0. No rows also returns 0, silently.
		/// </summary>
		public int GetScalarInt(string sql) //返回首行第一列整数
		{
			int result = 0;
			if (UseAlternateBackend == 1)
			{
				return sqliteDatabase.GetIntScalar(sql);
			}

			SqlConnection connection = new SqlConnection(settings.GetSpeechLocale());
			try
			{
				connection.Open();
				using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connection))
				{
					DataTable table = new DataTable();
					adapter.Fill(table);
					if (table.Rows.Count > 0)
					{
						result = Convert.ToInt32(table.Rows[0][0]);
					}

					table.Clear();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(StringLookup.GetString(~-591761676 ^ 591783589) + ex.ToString());
			}
			finally
			{
				connection.Close();
			}

			return result;
		}

		/// <summary>
		/// Returns the first column of the first row as decimal, or 0 when there are no rows or the
		/// query fails.
		/// </summary>
		public decimal GetScalarDecimal(string sql) //返回首行第一列decimal
		{
			decimal result;
			result = 0;
			if (UseAlternateBackend == 1)
			{
				return sqliteDatabase.GetDecimalScalar(sql);
			}

			SqlConnection connection = new SqlConnection(settings.GetSpeechLocale());
			try
			{
				connection.Open();
				using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connection))
				{
					DataTable table = new DataTable();
					adapter.Fill(table);
					if (table.Rows.Count > 0)
					{
						// This inner try makes a NULL or unconvertible first value return 0
						// silently, whereas GetScalarInt reports the same case as an error.
						try
						{
							result = Convert.ToDecimal(table.Rows[0][0]);
						}
						catch
						{
							result = 0;
						}
					}

					table.Clear();
				}
			}
			catch (Exception ex)
			{
				// In this catch the SQL dialog comes before the error message, the reverse of the
				// order used in QueryDataTable.
				if (File.Exists(StringLookup.GetString(-143862685 ^ -143911035)))
				{
					Talranor.UI.InputText inputForm = new Talranor.UI.InputText();
					inputForm.Message_ = sql;
					inputForm.ShowDialog();
				}
				MessageBox.Show(StringLookup.GetString(-119060340 ^ -1935830797 ^ 1954197457) + ex.ToString());
			}
			finally
			{
				connection.Close();
			}

			return result;
		}

		/// <summary>
		/// Counts the rows the query returns after loading them all into memory. A query returning
		/// 3 rows gives 3, while a query that selects a single aggregate count gives 1, not the
		/// count it holds.
		/// </summary>
		public int CountRows(string sql) //返回行数
		{
			int result = 0;
			if (UseAlternateBackend == 1)
			{
				return sqliteDatabase.CountRows(sql);
			}

			SqlConnection connection = new SqlConnection(settings.GetSpeechLocale());
			try
			{
				connection.Open();
				using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connection))
				{
					DataTable table = new DataTable();
					adapter.Fill(table);
					result = table.Rows.Count;
					table.Clear();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(StringLookup.GetString(~1485116132 ^ -1485137227) + ex.ToString());
			}
			finally
			{
				connection.Close();
			}

			return result;
		}

		/// <summary>
		/// Note the alternate backend takes the table before the table name, the reverse of this
		/// method's parameters.
		/// </summary>
		public void InsertRows(string tableName, DataTable table) //写入表
		{
			if (UseAlternateBackend == 1)
			{
				sqliteDatabase.InsertRows(table, tableName);
			}
			else
			{
				SqlConnection connection = new SqlConnection(settings.GetSpeechLocale());
				try
				{
					//添加SQL语句
					string sql = StringLookup.GetString(-2126386106 ^ -2126436268) + tableName + StringLookup.GetString(~650945206 ^ -650936629);
					// The column list and the value list are built in one pass, each entry ending
					// in a trailing character that the Substring calls below remove.
					string values = "";
					foreach (DataColumn column in table.Columns)
					{
						// A column whose trimmed, upper-cased name equals a looked-up string is
						// left out of both lists, so no value is sent for it.
						if (column.ColumnName.Trim().ToUpper() != StringLookup.GetString(1511974463 >> 1 ^ 756018331))
						{
							sql = sql + StringLookup.GetString(-251943439 ^ -251939927) + column.ColumnName.Trim() + StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006739548);
							values = values + StringLookup.GetString(unchecked(-(-1130661606)) ^ 1130636784) + column.ColumnName.Trim() + StringLookup.GetString(-1645210846 << 1 ^ 1004539378);
						}
					}
					// Each list loses its last character. If no column survives the skip, values
					// is empty and values.Substring(0, -1) throws ArgumentOutOfRangeException,
					// which the catch below handles.
					sql = sql.Substring(0, sql.Length - 1) + StringLookup.GetString(unchecked(-(-1399543877)) ^ 1399561323) + values.Substring(0, values.Length - 1) + StringLookup.GetString(-461661875 ^ -461661789);

					//打开数据库连接
					connection.Open();
					using (SqlDataAdapter adapter = new SqlDataAdapter())
					{
						// The same statement text serves every row, but each row gets a new
						// SqlCommand with fresh parameters. Rows run one at a time with no
						// transaction, so an exception on row k leaves rows before k inserted and
						// skips the rest.
						foreach (DataRow row in table.Rows)
						{
							SqlCommand command = new SqlCommand(sql, connection);
							if (commandTimeout > 0)
								command.CommandTimeout = commandTimeout;

							foreach (DataColumn column in table.Columns)
							{
								// This binding loop has its own skip check, separate from the one
								// that built the text. Each parameter name in the text needs a
								// matching bound parameter for the command to run, so keep the two
								// checks in step.
								if (column.ColumnName.Trim().ToUpper() == StringLookup.GetString(-1941087447 ^ -1941060435))
									continue;

								// Type.Name is the short CLR type name. It is matched against
								// looked-up names to pick the SqlDbType, with two names mapping to
								// Float and four to Int. Strings are sent trimmed, so a NULL
								// becomes an empty string; for Bit, Equals(true) turns false or
								// DBNull into false. An unmatched type only shows its name and
								// binds nothing for that column.
								string typeName = column.DataType.Name.ToString();
								if (typeName == StringLookup.GetString(1376627474 >> 4 ^ 86014447))
									command.Parameters.Add(StringLookup.GetString(unchecked(-1357926158 + -778216377) ^ -2136101329) + column.ColumnName.Trim(), SqlDbType.VarChar, column.MaxLength).Value = row[column.ColumnName].ToString().Trim();
								else if (typeName == StringLookup.GetString(1820043763 ^ -2121545372 ^ -302988295))
									command.Parameters.Add(StringLookup.GetString(-1376731581 ^ 574979287 ^ -1883938430) + column.ColumnName.Trim(), SqlDbType.DateTime, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(~650945206 ^ -650945057))
									command.Parameters.Add(StringLookup.GetString(1453936581 << 6 ^ -1437380010) + column.ColumnName.Trim(), SqlDbType.Decimal, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(1144559951 ^ 1144560103))
									command.Parameters.Add(StringLookup.GetString(unchecked(1892787074 + -815267202) ^ 1077478678) + column.ColumnName.Trim(), SqlDbType.Float, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(1428984116 << 4 ^ 1388959494))
									command.Parameters.Add(StringLookup.GetString(661944070 ^ 661967888) + column.ColumnName.Trim(), SqlDbType.Float, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(-1964128796 ^ -1964128932))
									command.Parameters.Add(StringLookup.GetString(2013967417 ^ 2013927215) + column.ColumnName.Trim(), SqlDbType.Int, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(-659009556 ^ -658970388))
									command.Parameters.Add(StringLookup.GetString(582600105 ^ 582575807) + column.ColumnName.Trim(), SqlDbType.Int, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(unchecked(537208697 + 1051527463) ^ 1588762542))
									command.Parameters.Add(StringLookup.GetString(-894095651 >> 3 ^ -111802675) + column.ColumnName.Trim(), SqlDbType.Int, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(49855292 << 6 ^ -1104254948))
									command.Parameters.Add(StringLookup.GetString(547721137 ^ 547695783) + column.ColumnName.Trim(), SqlDbType.Int, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(-1037144480 ^ -1037129164))
									command.Parameters.Add(StringLookup.GetString(-415644140 ^ -415668990) + column.ColumnName.Trim(), SqlDbType.Image, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(1996421492 ^ 1996380918))
									command.Parameters.Add(StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905300334) + column.ColumnName.Trim(), SqlDbType.Bit, column.MaxLength).Value = row[column.ColumnName].Equals(true);
								else
									MessageBox.Show(column.DataType.Name.ToString());
							}
							int affected = command.ExecuteNonQuery();
							// ExecuteNonQuery returns -1 when no row count is available; that case
							// shows a message, and the loop still continues with the next row.
							if (affected < 0)
							{
								MessageBox.Show(StringLookup.GetString(1232114486 ^ 1232135320));
							}
						}
					}
					connection.Close();
				}
				catch (Exception ex)
				{
					// The failure message is suppressed when the table name equals one looked-up
					// string; for every other table the exception text is shown.
					if (tableName != StringLookup.GetString(-807359981 ^ -807375247))
					{
						MessageBox.Show(StringLookup.GetString(-389299027 ^ -389303549) + ex.ToString());
					}
				}
				finally
				{
					connection.Close();
				}
			}
		}

		/// <summary>
		/// Same row-by-row insert as InsertRows, with these differences: every column is included
		/// with no skip check, CommandTimeout is not applied, the affected count is not checked,
		/// and one type name maps to Float rather than two. The alternate backend calls
		/// InsertRowsInTransaction instead.
		/// </summary>
		public void InsertRecords(string tableName, DataTable table) //插入表数据
		{
			if (UseAlternateBackend == 1)
			{
				sqliteDatabase.InsertRowsInTransaction(table, tableName);
			}
			else
			{
				SqlConnection connection = new SqlConnection(settings.GetSpeechLocale());
				try
				{
					string sql = StringLookup.GetString(1996421492 ^ 1996373350) + tableName + StringLookup.GetString(-657633544 ^ -657625734);
					string values = "";
					for (int i = 0; i < table.Columns.Count; i++)
					{
						sql = sql + StringLookup.GetString(1228700439 ^ 1228696911) + table.Columns[i].ColumnName.ToString().Trim() + StringLookup.GetString(472286411 ^ 472314769);
						values = values + StringLookup.GetString(-1091400286 << 6 ^ -1130116202) + table.Columns[i].ColumnName.ToString().Trim() + StringLookup.GetString(-1589125145 << 4 ^ 343791046);
					}
					// With a table that has no columns, values stays empty and Substring(0, -1)
					// throws, which the catch reports.
					sql = sql.Substring(0, sql.Length - 1) + StringLookup.GetString(unchecked(-547915729 + -886972478) ^ -1434872865) + values.Substring(0, values.Length - 1) + StringLookup.GetString(1103119529 ^ -896799928 ^ -1957974257);

					connection.Open();
					using (SqlDataAdapter adapter = new SqlDataAdapter())
					{
						foreach (DataRow row in table.Rows)
						{
							SqlCommand command = new SqlCommand(sql, connection);
							foreach (DataColumn column in table.Columns)
							{
								string typeName = column.DataType.Name.ToString();
								if (typeName == StringLookup.GetString(1376627474 >> 4 ^ 86014447))
									command.Parameters.Add(StringLookup.GetString(1718612772 ^ 1718571058) + column.ColumnName.Trim(), SqlDbType.VarChar, column.MaxLength).Value = row[column.ColumnName].ToString().Trim();
								else if (typeName == StringLookup.GetString(-2020528797 ^ -2020504051))
									command.Parameters.Add(StringLookup.GetString(~1485116132 ^ -1485156851) + column.ColumnName.Trim(), SqlDbType.DateTime, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(-286603341 ^ -286603483))
									command.Parameters.Add(StringLookup.GetString(unchecked(-(869891733)) ^ -869916035) + column.ColumnName.Trim(), SqlDbType.Decimal, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(1112318318 << 3 ^ 308612056))
									command.Parameters.Add(StringLookup.GetString(-1589125145 << 4 ^ 343760230) + column.ColumnName.Trim(), SqlDbType.Float, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(-1256194691 ^ -1256194619))
									command.Parameters.Add(StringLookup.GetString(unchecked(-(-894236914)) ^ 894196708) + column.ColumnName.Trim(), SqlDbType.Int, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(1859282575 ^ 1859305871))
									command.Parameters.Add(StringLookup.GetString(unchecked(-(-866381218)) ^ 866340532) + column.ColumnName.Trim(), SqlDbType.Int, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(-26233970 ^ -26274688))
									command.Parameters.Add(StringLookup.GetString(-538573206 ^ -538532484) + column.ColumnName.Trim(), SqlDbType.Int, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(547721137 ^ 547694765))
									command.Parameters.Add(StringLookup.GetString(1563438798 ^ 1563463128) + column.ColumnName.Trim(), SqlDbType.Int, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(-1376731581 ^ 574979287 ^ -1883961664))
									command.Parameters.Add(StringLookup.GetString(62866640 ^ -141428734 ^ -198303804) + column.ColumnName.Trim(), SqlDbType.Image, column.MaxLength).Value = row[column.ColumnName];
								else if (typeName == StringLookup.GetString(576929367 >> 4 ^ 36081767))
									command.Parameters.Add(StringLookup.GetString(826729175 ^ 826687937) + column.ColumnName.Trim(), SqlDbType.Bit, column.MaxLength).Value = row[column.ColumnName].Equals(true);
								else
									MessageBox.Show(column.DataType.Name.ToString());
							}
							command.ExecuteNonQuery();
						}
					}
					connection.Close();
				}
				catch (Exception ex)
				{
					MessageBox.Show(StringLookup.GetString(unchecked(1340068760 - -2143500759) ^ -811369791) + ex.ToString());
				}
				finally
				{
					connection.Close();
				}
			}
		}

		/// <summary>
		/// Ignores the backend switch. The SqlConnection is never opened: SqlBulkCopy receives only
		/// its connection string and opens its own connection.
		/// </summary>
		public void BulkCopyTable(DataTable table, string tableName)	//大量数据插入 数据表，表名
		{
			using (SqlConnection connection = new SqlConnection(settings.GetSpeechLocale()))
			{
				// UseInternalTransaction commits each batch in its own transaction. With 250,000
				// rows and the batch size below, the copy runs as batches of 100,000, 100,000 and
				// 50,000, and a failure in the third leaves the first two committed.
				// CheckConstraints makes the server enforce check constraints during the load.
				using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connection.ConnectionString, SqlBulkCopyOptions.UseInternalTransaction | SqlBulkCopyOptions.CheckConstraints))
				{
					try
					{
						bulkCopy.DestinationTableName = tableName; //表名   
						bulkCopy.BatchSize = 100000; //一次更新的量  
						bulkCopy.BulkCopyTimeout = 3600; //超时时间，单位：秒，此时为1小时  
						// Columns are mapped by name, so every source column needs a same-named
						// destination column; otherwise WriteToServer throws and the catch reports
						// it.
						for (int i = 0; i < table.Columns.Count; i++)
						{
							bulkCopy.ColumnMappings.Add(table.Columns[i].ColumnName, table.Columns[i].ColumnName); //一一对应，将dataTable中的列映射到数据库表中的列   
						}
						bulkCopy.WriteToServer(table);
					}
					catch (Exception ex)
					{
						MessageBox.Show(StringLookup.GetString(unchecked(1340068760 - -2143500759) ^ -811369791) + ex.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Sends one command per row that sets every non-key column. The alternate backend receives
		/// the table, the table name and the key field.
		/// </summary>
		public void UpdateRows(string tableName, DataTable table, string keyField)  //更新数据表数据，只更新非Key字段
		{
			if (UseAlternateBackend == 1)
			{
				sqliteDatabase.UpdateRows(table, tableName, keyField);
			}
			else
			{
				SqlConnection connection = new SqlConnection(settings.GetSpeechLocale());
				try
				{
					string sql = StringLookup.GetString(unchecked(-(1323542429)) ^ -1323525095) + tableName + StringLookup.GetString(~-591761676 ^ 591746439);
					foreach (DataColumn column in table.Columns)
					{
						// The key match is trimmed and case-insensitive: a keyField of " id "
						// excludes a column named "ID" from the set list.
						if (column.ColumnName.Trim().ToUpper() != keyField.Trim().ToUpper())
						{
							sql = sql + StringLookup.GetString(unchecked(-727666884 - -1387466982) ^ 659805818) + column.ColumnName.Trim() + StringLookup.GetString(unchecked(-970840571 + 265416676) ^ -705375885) + column.ColumnName.Trim() + StringLookup.GetString(unchecked(-727666884 - -1387466982) ^ 659811220);	 //添加字段
						}
					}
					sql = sql.Substring(0, sql.Length - 1);
					// The set list is kept so each row can rebuild its statement from it;
					// appending the key clause to sql itself would stack one more clause per row.
					string initialSql = sql;  //记录语句初始值

					//打开数据库连接
					connection.Open();
					using (SqlDataAdapter adapter = new SqlDataAdapter())
					{
						foreach (DataRow row in table.Rows)
						{
							sql = initialSql + StringLookup.GetString(unchecked(-(1717301458)) ^ -1717253238) + keyField + StringLookup.GetString(-2014577752 ^ -2014578014) + StringLookup.GetString(1453936581 << 6 ^ -1437380010) + keyField;

							SqlCommand command = new SqlCommand(sql, connection);
							if (commandTimeout > 0)
								command.CommandTimeout = commandTimeout;

							// AddWithValue infers the parameter type from the value. If the table
							// has no column named keyField, the row indexer throws
							// ArgumentException, and the outer catch reports it.
							command.Parameters.AddWithValue(StringLookup.GetString(1453936581 << 6 ^ -1437380010) + keyField, row[keyField]);

							foreach (DataColumn column in table.Columns)
							{
								if (column.ColumnName.Trim().ToUpper() != keyField.Trim().ToUpper())
								{
									// Unlike the insert methods, strings are not trimmed here and
									// no type maps to Image, so a byte-array column falls to the
									// last branch. That branch shows the type name and the
									// upper-cased column name.
									string typeName = column.DataType.Name.ToString();
									if (typeName == StringLookup.GetString(unchecked(2070619872 + 1216930986) ^ -1007376172))
										command.Parameters.Add(StringLookup.GetString(1453936581 << 6 ^ -1437380010) + column.ColumnName.Trim(), SqlDbType.VarChar, column.MaxLength).Value = row[column.ColumnName].ToString();
									else if (typeName == StringLookup.GetString(1484654652 ^ 1484654762))
										command.Parameters.Add(StringLookup.GetString(1005827558 ^ 1005786864) + column.ColumnName.Trim(), SqlDbType.Decimal, column.MaxLength).Value = row[column.ColumnName];
									else if (typeName == StringLookup.GetString(-2014577752 ^ -2014577920))
										command.Parameters.Add(StringLookup.GetString(135369021 ^ 135344683) + column.ColumnName.Trim(), SqlDbType.Float, column.MaxLength).Value = row[column.ColumnName];
									else if (typeName == StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006767944))
										command.Parameters.Add(StringLookup.GetString(unchecked(-1170216127 + 888040294) ^ -282135119) + column.ColumnName.Trim(), SqlDbType.Float, column.MaxLength).Value = row[column.ColumnName];
									else if (typeName == StringLookup.GetString(1485480013 << 1 ^ -1323965452))
										command.Parameters.Add(StringLookup.GetString(unchecked(-(255210411)) ^ -255234237) + column.ColumnName.Trim(), SqlDbType.DateTime, column.MaxLength).Value = row[column.ColumnName];
									else if (typeName == StringLookup.GetString(811053438 ^ 811012860))
										command.Parameters.Add(StringLookup.GetString(-873864238 ^ 1030908785 ^ -157602891) + column.ColumnName.Trim(), SqlDbType.Bit, column.MaxLength).Value = row[column.ColumnName].Equals(true);
									else if (typeName == StringLookup.GetString(unchecked(-970840571 + 265416676) ^ -705424047))
										command.Parameters.Add(StringLookup.GetString(1957266983 ^ 1957242161) + column.ColumnName.Trim(), SqlDbType.Int, column.MaxLength).Value = row[column.ColumnName];
									else if (typeName == StringLookup.GetString(unchecked(-(869891733)) ^ -869915029))
										command.Parameters.Add(StringLookup.GetString(-251943439 ^ -251984153) + column.ColumnName.Trim(), SqlDbType.Int, column.MaxLength).Value = row[column.ColumnName];
									else if (typeName == StringLookup.GetString(-1292912344 >> 3 ^ -161656789))
										command.Parameters.Add(StringLookup.GetString(948348110 ^ 948307928) + column.ColumnName.Trim(), SqlDbType.Int, column.MaxLength).Value = row[column.ColumnName];
									else if (typeName == StringLookup.GetString(-873864238 ^ 1030908785 ^ -157601857))
										command.Parameters.Add(StringLookup.GetString(1493286819 ^ 1493245109) + column.ColumnName.Trim(), SqlDbType.Int, column.MaxLength).Value = row[column.ColumnName];
									else
										MessageBox.Show(column.DataType.Name.ToString() + StringLookup.GetString(1112318318 << 3 ^ 308616494) + column.ColumnName.ToString().Trim().ToUpper());
								}
							}
							// The affected count is not used, so a key that matches no row updates
							// nothing and nothing is reported.
							int affected = command.ExecuteNonQuery();
						}
					}
					connection.Close();
				}
				catch (Exception ex)
				{
					MessageBox.Show(StringLookup.GetString(1859282575 ^ 1859260705) + ex.ToString());
				}
				finally
				{
					connection.Close();
				}
			}
		}

		/// <summary>
		/// Reads the whole file into a byte array and binds it as an Image parameter whose name is
		/// a looked-up prefix plus fieldName, so sql must contain that name. Nothing here is
		/// caught: a missing file or a failed Open or ExecuteNonQuery throws to the caller. It
		/// always uses SQL Server.
		/// </summary>
		public void SaveFileToDatabase(string filePath, string fieldName, string sql)   //文件路径、字段名、SQL
		{
			FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
			BinaryReader reader = new BinaryReader(fileStream);
			byte[] data = reader.ReadBytes((int)fileStream.Length);
			SqlConnection connection = new SqlConnection(settings.GetSpeechLocale());

			connection.Open();
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				command.Parameters.Add(StringLookup.GetString(-1687297609 ^ -1687338335) + fieldName, SqlDbType.Image).Value = data;  	//关联参数名和变量值
				if (command.ExecuteNonQuery() < 0)
				{
					// ExecuteNonQuery returns -1 when no row count is available, for example when
					// the statement reports none; only that negative case brings up a captioned
					// message box.
					MessageBox.Show(StringLookup.GetString(1112318318 << 3 ^ 308662214), StringLookup.GetString(902862492 ^ 1721412449 ^ 1397374741));
				}
			}
			connection.Close(); //关闭数据库连接
		}

		/// <summary>
		/// Goes through QueryDataTable, so unlike SaveFileToDatabase it follows the backend switch.
		/// A failed query yields an empty table, and nothing is written.
		/// </summary>
		public void ExportFileFromDatabase(string filePath, string fieldName, string sql)  //文件路径、字段名、SQL
		{
			DataTable table = QueryDataTable(sql);
			if (table.Rows.Count > 0)
			{
				try
				{
					// Only the first row is read. A NULL or non-binary value fails the byte-array
					// cast before anything is written, and that or any File.WriteAllBytes error is
					// swallowed silently.
					byte[] data = (byte[])table.Rows[0][fieldName];
					File.WriteAllBytes(filePath, data);
				}
				catch
				{
				}
			}
			table.Clear();
		}
	}
}
