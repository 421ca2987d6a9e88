/*
 * Keeps a local SQLite store of attendance punches read from devices, a short history of
 * operations, and named settings, and hands unsent punches to a sender in batches. InitNewDatabase
 * creates the file, its four tables and twelve seeded settings once. After that, each instance
 * call opens a new pooled connection from the instance's connection string. Punches enter fulllog
 * through BulkInsertSystemLog with issent = 0, leave in oldest-first batches through GetUnsentLog,
 * are flagged by MarkSentLog and are purged by DeleteSentLog, while the counting queries read the
 * same table. Most methods pass failures to API.SendLog with the given key and return an empty or
 * zero result; UpdateParameters rethrows, and GetStringParameter and InsertOpsLog's object
 * overload can let some exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using Calrafen.Info;

namespace BioMetrixCore
{
    /// <summary>
    /// Each instance holds one pooled connection string that every instance method uses. The static
    /// connection fields are shared by all instances, and every constructor call overwrites them.
    /// </summary>
    public class LocalDatabase
    {
        /// <summary>
        /// The constructor assigns all eight of these static connections a non-pooled connection
        /// string to the same file and does not open them. Because they are static, building a
        /// second LocalDatabase replaces the connections the first one set.
        /// </summary>
        private static SQLiteConnection applicationConnection;
        private static SQLiteConnection enrollLogConnection;
        private static SQLiteConnection enrollLogViewConnection;
        private static SQLiteConnection opsLogConnection;
        private static SQLiteConnection opsLogViewConnection;
        private static SQLiteConnection getLogsConnection;
        private static SQLiteConnection writeLogsConnection;
        private static SQLiteConnection deleteLogsConnection;
        /// <summary>
        /// Directory and file name are joined with no separator, so the directory must end with
        /// one, for example "C:\data\" plus "local.db". The method is static and needs no instance,
        /// so it can run before the constructor for a new file.
        /// </summary>
        public static void InitNewDatabase(string databaseDirectoryPath, string databaseFileName)
        {
            // CreateFile receives the untrimmed directory, while the connection string on the next
            // lines trims it, so both point to the same file only when the directory has no
            // surrounding spaces.
            SQLiteConnection.CreateFile(databaseDirectoryPath + databaseFileName);
            SQLiteConnection sqliteConnection = new SQLiteConnection();
            sqliteConnection.ConnectionString = "Data Source=" + databaseDirectoryPath.Trim() + databaseFileName + ";Version=3;Pooling=true;";
            // The open happens outside the try, so a failed open throws to the caller and the
            // finally block below is not reached.
            sqliteConnection.Open();
            try
            {
                // All CREATE and INSERT statements share this transaction. If any one throws, the
                // using block disposes the transaction without a commit, which rolls back every
                // table and seed row together.
                using (SQLiteTransaction sqliteTransaction = sqliteConnection.BeginTransaction())
                {
                    // Each command must have Transaction set to the open transaction, because it
                    // runs on the same connection that holds that transaction.
                    new SQLiteCommand("CREATE TABLE IF NOT EXISTS machine ( [id] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, name nvarchar(50), idm int, ip varchar(30) , port int , type int , vrstatus int, password int, hang int , key varchar(50), workindex int , machinecode varchar(50), date date , lastload datetime )", sqliteConnection)
                    {
                        Transaction = sqliteTransaction
                    }.ExecuteNonQuery();

                    // UNIQUE(iduser, timecheck) is what lets BulkInsertSystemLog's INSERT OR
                    // IGNORE drop a repeated punch. The key does not include code, so the same
                    // user and second read from a second machine is also dropped. The code column
                    // holds the machine id that the read methods filter on, and issent is 0 until
                    // MarkSentLog sets it to 1.
                    new SQLiteCommand("CREATE TABLE IF NOT EXISTS fulllog ( [id] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, code nvarchar(150) NOT NULL, iduser int NOT NULL, timecheck datetime, status int, issent int, recordkey varchar(50), IP varchar(20), UNIQUE(iduser, timecheck) )", sqliteConnection)
                    {
                        Transaction = sqliteTransaction
                    }.ExecuteNonQuery();
                    // getStatusLastTimeConnectSuccess reads this table by column position: id 0,
                    // machine_id 1, allLogCount 2, unsentLogCount 3, isSentLogCount 4, reason 5,
                    // time 6, name 7, content 8, result 9, IP 10. Reordering these columns changes
                    // what that method returns. machine_id, name and type are NOT NULL, so every
                    // insert must supply them.
                    new SQLiteCommand("CREATE TABLE IF NOT EXISTS loghistory ( [id] INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT,machine_id nvarchar(200) not null, allLogCount int,unsentLogCount int,isSentLogCount int,reason nvarchar(200) ,time datetime, name varchar(200) NOT NULL, content varchar(200), result varchar(200), IP varchar(20), is_success int,type nvarchar(200) not null )", sqliteConnection)
                    {
                        Transaction = sqliteTransaction
                    }.ExecuteNonQuery();
                    // name is the primary key, so each setting exists once and every UPDATE in
                    // UpdateParameters touches at most one row. Seeding the same name twice would
                    // fail the insert and roll back the whole initialisation.
                    new SQLiteCommand("CREATE TABLE IF NOT EXISTS parameters ( [name] varchar(100) NOT NULL PRIMARY KEY, string varchar(100), value int )", sqliteConnection)
                    {
                        Transaction = sqliteTransaction
                    }.ExecuteNonQuery();

                    // These three locals are reused for every seed row below. Each row is inserted
                    // through parameters, so a setting can be added by setting the three values
                    // and repeating the insert.
                    string name = "";
                    string string_value = "";
                    int value = 0;

                    // api_key starts empty. UpdateParameters later writes only its string column.
                    name = "api_key";
                    string_value = "";
                    value = 0;
                    new SQLiteCommand("INSERT INTO parameters(name ,string, value) VALUES (@name, @string, @value)", sqliteConnection)
                    {
                        Transaction = sqliteTransaction,
                        Parameters = { new SQLiteParameter("@name", name), new SQLiteParameter("@string", string_value), new SQLiteParameter("@value", value) }
                    }.ExecuteNonQuery();

                    // MaxLogSent starts at 100 in the numeric column, the same number as
                    // GetUnsentLog's default batch size.
                    name = "MaxLogSent";
                    string_value = "";
                    value = 100;
                    new SQLiteCommand("INSERT INTO parameters(name ,string, value) VALUES (@name, @string, @value)", sqliteConnection)
                    {
                        Transaction = sqliteTransaction,
                        Parameters = { new SQLiteParameter("@name", name), new SQLiteParameter("@string", string_value), new SQLiteParameter("@value", value) }
                    }.ExecuteNonQuery();

                    // CycleDownload and CyclePush both start at 20 in the numeric column, and
                    // UpdateParameters rewrites only that column for them.
                    name = "CycleDownload";
                    string_value = "";
                    value = 20;
                    new SQLiteCommand("INSERT INTO parameters(name ,string, value) VALUES (@name, @string, @value)", sqliteConnection)
                    {
                        Transaction = sqliteTransaction,
                        Parameters = { new SQLiteParameter("@name", name), new SQLiteParameter("@string", string_value), new SQLiteParameter("@value", value) }
                    }.ExecuteNonQuery();

                    name = "CyclePush";
                    string_value = "";
                    value = 20;
                    new SQLiteCommand("INSERT INTO parameters(name ,string, value) VALUES (@name, @string, @value)", sqliteConnection)
                    {
                        Transaction = sqliteTransaction,
                        Parameters = { new SQLiteParameter("@name", name), new SQLiteParameter("@string", string_value), new SQLiteParameter("@value", value) }
                    }.ExecuteNonQuery();

                    // MaxThread starts at 5. UpdateParameters writes it from its maxThread
                    // argument under the exact name "MaxThread".
                    name = "MaxThread";
                    string_value = "";
                    value = 5;
                    new SQLiteCommand("INSERT INTO parameters(name ,string, value) VALUES (@name, @string, @value)", sqliteConnection)
                    {
                        Transaction = sqliteTransaction,
                        Parameters = { new SQLiteParameter("@name", name), new SQLiteParameter("@string", string_value), new SQLiteParameter("@value", value) }
                    }.ExecuteNonQuery();

                    // PathBackup stores the database directory in its string column and 60 in its
                    // numeric column. UpdateParameters rewrites only the string, so the 60 stays
                    // as seeded.
                    name = "PathBackup";
                    string_value = databaseDirectoryPath;
                    value = 60;
                    new SQLiteCommand("INSERT INTO parameters(name ,string, value) VALUES (@name, @string, @value)", sqliteConnection)
                    {
                        Transaction = sqliteTransaction,
                        Parameters = { new SQLiteParameter("@name", name), new SQLiteParameter("@string", string_value ?? ""), new SQLiteParameter("@value", value) }
                    }.ExecuteNonQuery();


                    // UpdateParameters writes neither PassConnect nor RtVerify, so the string
                    // seeded here and on the RtVerify row below is what GetStringParameter returns
                    // for them.
                    name = "PassConnect";
                    string_value = "changeme";
                    value = 0;
                    new SQLiteCommand("INSERT INTO parameters(name ,string, value) VALUES (@name, @string, @value)", sqliteConnection)
                    {
                        Transaction = sqliteTransaction,
                        Parameters = { new SQLiteParameter("@name", name), new SQLiteParameter("@string", string_value), new SQLiteParameter("@value", value) }
                    }.ExecuteNonQuery();

                    name = "RtVerify";
                    string_value = "changeme";
                    value = 0;
                    new SQLiteCommand("INSERT INTO parameters(name ,string, value) VALUES (@name, @string, @value)", sqliteConnection)
                    {
                        Transaction = sqliteTransaction,
                        Parameters = { new SQLiteParameter("@name", name), new SQLiteParameter("@string", string_value), new SQLiteParameter("@value", value) }
                    }.ExecuteNonQuery();

                    // IsRemoveDeviceData is kept as a number, starting at 0, and UpdateParameters
                    // writes it to the numeric column.
                    name = "IsRemoveDeviceData";
                    string_value = "";
                    value = 0;
                    new SQLiteCommand("INSERT INTO parameters(name ,string, value) VALUES (@name, @string, @value)", sqliteConnection)
                    {
                        Transaction = sqliteTransaction,
                        Parameters = { new SQLiteParameter("@name", name), new SQLiteParameter("@string", string_value), new SQLiteParameter("@value", value) }
                    }.ExecuteNonQuery();

                    // SchedulerTimesStr, GroupKey and Domain start as empty strings. getDomain
                    // later reads the Domain row directly.
                    name = "SchedulerTimesStr";
                    string_value = "";
                    value = 0;
                    new SQLiteCommand("INSERT INTO parameters(name ,string, value) VALUES (@name, @string, @value)", sqliteConnection)
                    {
                        Transaction = sqliteTransaction,
                        Parameters = { new SQLiteParameter("@name", name), new SQLiteParameter("@string", string_value), new SQLiteParameter("@value", value) }
                    }.ExecuteNonQuery();

                    name = "GroupKey";
                    string_value = "";
                    value = 0;
                    new SQLiteCommand("INSERT INTO parameters(name ,string, value) VALUES (@name, @string, @value)", sqliteConnection)
                    {
                        Transaction = sqliteTransaction,
                        Parameters = { new SQLiteParameter("@name", name), new SQLiteParameter("@string", string_value), new SQLiteParameter("@value", value) }
                    }.ExecuteNonQuery();

                    name = "Domain";
                    string_value = "";
                    value = 0;
                    new SQLiteCommand("INSERT INTO parameters(name ,string, value) VALUES (@name, @string, @value)", sqliteConnection)
                    {
                        Transaction = sqliteTransaction,
                        Parameters = { new SQLiteParameter("@name", name), new SQLiteParameter("@string", string_value), new SQLiteParameter("@value", value) }
                    }.ExecuteNonQuery();

                    // A single commit makes the four tables and all twelve seed rows appear at
                    // once. A partly built file therefore never holds settings without tables.
                    sqliteTransaction.Commit();
                }
            }
            finally
            {
                // Closing in finally releases the file even when a statement throws. The
                // transaction is already disposed by then, so any uncommitted work has been rolled
                // back.
                sqliteConnection.Close();
            }
        }

        /// <summary>
        /// Pooled connection string built once in the constructor. Every instance method opens its
        /// own short-lived connection from it.
        /// </summary>
        private string connectionString;

        /// <summary>
        /// The path is joined the same way as in InitNewDatabase. Nothing here opens the file, so a
        /// wrong path shows up only when a method first opens a connection.
        /// </summary>
        public LocalDatabase(string databaseDirectoryPath, string databaseFileName)
        {
            connectionString = "Data Source=" + databaseDirectoryPath.Trim() + databaseFileName
                + ";Version=3;Pooling=true;";

            // These shared connections get the same file as connectionString but without
            // Pooling=true.
            applicationConnection = new SQLiteConnection();
            applicationConnection.ConnectionString = "Data Source=" + databaseDirectoryPath.Trim() + databaseFileName
                + ";Version=3;";
            enrollLogConnection = new SQLiteConnection();
            enrollLogConnection.ConnectionString = "Data Source=" + databaseDirectoryPath.Trim() + databaseFileName
                + ";Version=3;";
            enrollLogViewConnection = new SQLiteConnection();
            enrollLogViewConnection.ConnectionString = "Data Source=" + databaseDirectoryPath.Trim() + databaseFileName
                + ";Version=3;";
            opsLogConnection = new SQLiteConnection();
            opsLogConnection.ConnectionString = "Data Source=" + databaseDirectoryPath.Trim() + databaseFileName
                + ";Version=3;";
            opsLogViewConnection = new SQLiteConnection();
            opsLogViewConnection.ConnectionString = "Data Source=" + databaseDirectoryPath.Trim() + databaseFileName
                + ";Version=3;";
            getLogsConnection = new SQLiteConnection();
            getLogsConnection.ConnectionString = "Data Source=" + databaseDirectoryPath.Trim() + databaseFileName
                + ";Version=3;";
            writeLogsConnection = new SQLiteConnection();
            writeLogsConnection.ConnectionString = "Data Source=" + databaseDirectoryPath.Trim() + databaseFileName
                + ";Version=3;";
            deleteLogsConnection = new SQLiteConnection();
            deleteLogsConnection.ConnectionString = "Data Source=" + databaseDirectoryPath.Trim() + databaseFileName
                + ";Version=3;";
        }

        /// <summary>
        /// Closes only the shared static application connection. Calling it when that connection is
        /// already closed has no effect.
        /// </summary>
        public void CloseApplicationConnection()
        {
            if (applicationConnection != null)
            {
                applicationConnection.Close();
            }
        }

        /// <summary>
        /// Null-safe close used by GetStringParameter and by getTotalLog's failure path. Closing a
        /// connection that a using block disposes later is harmless.
        /// </summary>
        public void CloseConnection(SQLiteConnection connection)
        {
            if (connection != null)
            {
                connection.Close();
            }
        }

        /* PARAM */
        public void UpdateParameters(string apiKey, int MaxLogSent, int CycleDownload, int CyclePush, string PathBackup, int maxThread, int IsRemoveDeviceData, string SchedulerTimesStr, string GroupKey, string Domain)
        {
            // Writes all ten settings in one transaction. String settings go to the string column
            // and numeric ones to the value column, and null strings are stored as "". If a
            // setting's row does not exist, its UPDATE changes nothing and raises no error, so the
            // row must have been seeded by InitNewDatabase.
            using (var connection = new SQLiteConnection(connectionString))
            {
                // Unlike most methods here, a failed open is not caught and reaches the caller.
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        new SQLiteCommand("UPDATE parameters set string=@value where name=@name", connection)
                        {
                            Transaction = transaction,
                            Parameters = { new SQLiteParameter("@value", apiKey ?? ""), new SQLiteParameter("@name", "api_key") }
                        }.ExecuteNonQuery();

                        // Numeric settings write only the value column, leaving each row's string
                        // column unchanged.
                        new SQLiteCommand("UPDATE parameters set value=@value where name=@name", connection)
                        {
                            Transaction = transaction,
                            Parameters = { new SQLiteParameter("@value", MaxLogSent), new SQLiteParameter("@name", "MaxLogSent") }
                        }.ExecuteNonQuery();

                        new SQLiteCommand("UPDATE parameters set value=@value where name=@name", connection)
                        {
                            Transaction = transaction,
                            Parameters = { new SQLiteParameter("@value", CycleDownload), new SQLiteParameter("@name", "CycleDownload") }
                        }.ExecuteNonQuery();

                        new SQLiteCommand("UPDATE parameters set value=@value where name=@name", connection)
                        {
                            Transaction = transaction,
                            Parameters = { new SQLiteParameter("@value", CyclePush), new SQLiteParameter("@name", "CyclePush") }
                        }.ExecuteNonQuery();

                        new SQLiteCommand("UPDATE parameters set value=@value where name=@name", connection)
                        {
                            Transaction = transaction,
                            Parameters = { new SQLiteParameter("@value", maxThread), new SQLiteParameter("@name", "MaxThread") }
                        }.ExecuteNonQuery();

                        // Only the string part of PathBackup is replaced here, so its seeded
                        // number stays.
                        new SQLiteCommand("UPDATE parameters set string=@value where name=@name", connection)
                        {
                            Transaction = transaction,
                            Parameters = { new SQLiteParameter("@value", PathBackup ?? ""), new SQLiteParameter("@name", "PathBackup") }
                        }.ExecuteNonQuery();

                        new SQLiteCommand("UPDATE parameters set value=@value where name=@name", connection)
                        {
                            Transaction = transaction,
                            Parameters = { new SQLiteParameter("@value", IsRemoveDeviceData), new SQLiteParameter("@name", "IsRemoveDeviceData") }
                        }.ExecuteNonQuery();

                        new SQLiteCommand("UPDATE parameters set string=@value where name=@name", connection)
                        {
                            Transaction = transaction,
                            Parameters = { new SQLiteParameter("@value", SchedulerTimesStr ?? ""), new SQLiteParameter("@name", "SchedulerTimesStr") }
                        }.ExecuteNonQuery();

                        new SQLiteCommand("UPDATE parameters set string=@value where name=@name", connection)
                        {
                            Transaction = transaction,
                            Parameters = { new SQLiteParameter("@value", GroupKey ?? ""), new SQLiteParameter("@name", "GroupKey") }
                        }.ExecuteNonQuery();

                        new SQLiteCommand("UPDATE parameters set string=@value where name=@name", connection)
                        {
                            Transaction = transaction,
                            Parameters = { new SQLiteParameter("@value", Domain ?? ""), new SQLiteParameter("@name", "Domain") }
                        }.ExecuteNonQuery();

                        transaction.Commit();
                    }
                    catch (Exception e)
                    {
                        // Rollback undoes every update already run in this call, so the settings
                        // never end up half-written. The exception is then rethrown, so the caller
                        // must handle it.
                        transaction.Rollback();
                        throw e;
                    }
                }
            }
        }

        /// <summary>
        /// Returns every settings row as a single table. If the open or the query fails, the
        /// DataSet is returned with no tables and no report is sent, so callers should check
        /// Tables.Count before reading Tables[0].
        /// </summary>
        public DataSet GetAllParameters()
        {
            DataSet dataSet = new DataSet();

            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception)
                {
                    return dataSet;
                }

                try
                {
                    using (var da = new SQLiteDataAdapter("SELECT * FROM parameters", connection))
                    {
                        da.Fill(dataSet);
                    }
                }
                catch (Exception)
                {
                }

                return dataSet;
            }
        }

        /// <summary>
        /// Returns "" when the connection cannot be opened. A row whose string column is NULL also
        /// gives "", because DBNull converts to an empty string. A name with no row makes
        /// ExecuteScalar return null, and the ToString call then throws. That exception is not
        /// caught here, although the finally block still closes the connection.
        /// </summary>
        public string GetStringParameter(string parameterName)
        {
            string value = "";
            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception)
                {
                    return value;
                }

                using (SQLiteCommand cmd = new SQLiteCommand("SELECT string FROM parameters WHERE name = @name", connection))
                {
                    cmd.Parameters.AddWithValue("@name", parameterName);
                    try
                    {
                        value = cmd.ExecuteScalar().ToString();
                    }
                    finally
                    {
                        // Closes the connection explicitly before the using block disposes it.
                        // Disposing a closed connection is harmless.
                        CloseConnection(connection);
                    }

                    return value;
                }
            }
        }

        /// <summary>
        /// Writes one history row and then trims the table. The time is stored exactly as the
        /// string given. Because the trim below orders by time, strings in a sortable form such as
        /// yyyy-MM-dd HH:mm:ss keep the newest rows. The insert and the delete each run as their
        /// own statement with no shared transaction.
        /// </summary>
        public void InsertOpsLog(string datetime_str, string name, string content, string result, string data, string ip, string apiKey = "")
        {
            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    // A failed open is reported with the given key, and nothing is written.
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return;
                }
                try
                {
                    // data goes to reason, stored as "" rather than NULL. name is the machine
                    // code, which also fills the NOT NULL machine_id; type is left "".
                    if (data == null)
                    {
                        data = "";
                    }

                    using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO loghistory(time, name, machine_id, content, result, reason, ip, type) VALUES(@datetime, @name, @name, @content, @result, @data, @ip, '')", connection))
                    {
                        cmd.Parameters.AddWithValue("@datetime", datetime_str);
                        cmd.Parameters.AddWithValue("@name", name);
                        cmd.Parameters.AddWithValue("@content", content);
                        cmd.Parameters.AddWithValue("@result", result);
                        cmd.Parameters.AddWithValue("@data", data);
                        cmd.Parameters.AddWithValue("@ip", ip);
                        cmd.ExecuteNonQuery();
                    }

                    // Keeps the 20 rows with the latest time and deletes the rest. For example,
                    // the 21st insert removes the single oldest row. SQLite sorts NULL times last
                    // in DESC order, so rows without a time are among the first to go.
                    using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM loghistory WHERE id NOT IN (SELECT id FROM loghistory ORDER BY time DESC LIMIT 20)", connection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are reported and not rethrown. If the insert succeeded and only the
                    // trim failed, the new row stays.
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                }
            }
        }

        /// <summary>
        /// Turns any object into a loghistory row. Its properties are serialized to JSON and read
        /// back as a string-to-string map. Each '[' and ']' is wrapped in single quotes first, so
        /// an array value such as [1,2] is read as the string "[1,2]". That conversion runs before
        /// any try block, so an object that cannot be mapped to strings throws to the caller.
        /// </summary>
        public void InsertOpsLog(object param, string apiKey, string name, string ip)
        {
            string colValue = "";
            string valValue = "";
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            
            Dictionary<string, string> paramConvert = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>
                (Newtonsoft.Json.JsonConvert.SerializeObject(param).Replace("[", "'[").Replace("]", "]'"));

            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return;
                }
                try
                {
                    // Property names become column names in the SQL text, while values are bound
                    // as parameters. Keys with a null or empty value are skipped, so those columns
                    // keep their defaults.
                    foreach (KeyValuePair<string, string> p in paramConvert)
                    {
                        if (!string.IsNullOrEmpty(p.Key) && !string.IsNullOrEmpty(p.Value)) {
                            if (string.IsNullOrEmpty(colValue))
                            {
                                colValue = p.Key;
                            }
                            else
                            {
                                colValue = colValue + "," + p.Key;
                            }
                            // Numbering by the current list size keeps parameter names unique, for
                            // example @p0, @p1, @p2. Skipped properties leave no gaps in the
                            // numbering.
                            string parameterName = "@p" + parameters.Count;
                            parameters.Add(new SQLiteParameter(parameterName, p.Value));
                            if (string.IsNullOrEmpty(valValue))
                            {
                                valValue = parameterName;
                            }
                            else
                            {
                                valValue = valValue + "," + parameterName;
                            }
                        }
                    }
                    // name and IP are always appended last. For an object with content "x" and an
                    // empty result, the SQL becomes INSERT INTO loghistory(content,name,IP)
                    // VALUES(@p0,@name,@ip). machine_id and type are NOT NULL and are not added
                    // here, so the object must carry them or the insert fails and is reported.
                    colValue = colValue + ",name";
                    valValue = valValue + ",@name";
                    parameters.Add(new SQLiteParameter("@name", name ?? ""));
                    colValue = colValue + ",IP";
                    valValue = valValue + ",@ip";
                    parameters.Add(new SQLiteParameter("@ip", ip ?? ""));

                    using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO loghistory(" + colValue + ") VALUES(" + valValue + ")", connection))
                    {
                        cmd.Parameters.AddRange(parameters.ToArray());
                        cmd.ExecuteNonQuery();
                    }

                    // Same trim to the 20 most recent rows as the other overload, so rows written
                    // by either overload compete for the same 20 places.
                    using (SQLiteCommand cmd = new SQLiteCommand("DELETE FROM loghistory WHERE id NOT IN (SELECT id FROM loghistory ORDER BY time DESC LIMIT 20)", connection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                }
            }
        }

        /// <summary>
        /// Stores one batch of device punches under machineId, all with issent = 0. The whole batch
        /// is one transaction: the first failure in any row is reported and the transaction is
        /// disposed uncommitted, so none of the batch is stored.
        /// </summary>
        public void BulkInsertSystemLog(ICollection<MachineInfo> lstEnrollData, string machineId, string apiKey = "")
        {
            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return;
                }

                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        foreach (MachineInfo data in lstEnrollData)
                        {
                            int id = data.IndRegID;
                            // ParseExact rejects any DateTimeRecord not in the stated pattern, and
                            // that failure cancels the whole batch. Formatting the parsed value
                            // back gives timecheck the same sortable text that the range queries
                            // compare against.
                            DateTime dt = DateTime.ParseExact(data.DateTimeRecord, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
                            string timecheck = dt.ToString("yyyy-MM-dd HH:mm:ss");
                            int status = data.Status;
                            int issent = 0;
                            int workcode = data.WorkCode;
                            string ip = data.IP;

                            // OR IGNORE turns a clash on (iduser, timecheck) into a silent skip.
                            // Reloading punches the device already gave is therefore harmless
                            // while the earlier rows still exist.
                            using (SQLiteCommand cmd = new SQLiteCommand(
                                "INSERT OR IGNORE INTO fulllog(code ,iduser, timecheck, status, issent, recordkey, ip) VALUES(@code, @iduser, @timecheck, @status, @issent, @recordkey, @ip)",
                                connection))
                            {
                                // Without this assignment the command would not run inside the
                                // open transaction on this connection.
                                cmd.Transaction = transaction;
                                cmd.Parameters.AddWithValue("@code", machineId ?? "");
                                cmd.Parameters.AddWithValue("@iduser", id);
                                cmd.Parameters.AddWithValue("@timecheck", timecheck);
                                cmd.Parameters.AddWithValue("@status", status);
                                cmd.Parameters.AddWithValue("@issent", issent);
                                // WorkCode is stored in the recordkey column.
                                cmd.Parameters.AddWithValue("@recordkey", workcode);
                                cmd.Parameters.AddWithValue("@ip", ip ?? "");
                                cmd.ExecuteNonQuery();
                            }
                        }
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Returns up to maxOfSent unsent punches for this machine, oldest first, with timecheck at
        /// or after machine.start_working. For example, with 250 unsent rows and the default 100,
        /// three rounds of this call followed by MarkSentLog return 100, 100 and then 50. Returns
        /// an empty list if the open or the query fails.
        /// </summary>
        public List<DataLog> GetUnsentLog(Machine machine, int maxOfSent = 100, string apiKey = "")
        {
            DataSet dataSet = new DataSet();
            List<DataLog> res = new List<DataLog>();
            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return res;
                }

                try
                {
                    using (var da = new SQLiteDataAdapter(string.Format(
                    "SELECT iduser, timecheck, id FROM fulllog WHERE timecheck >= @start AND code = @code AND issent = 0 ORDER BY timecheck ASC LIMIT {0}",
                   maxOfSent), connection))
                    {
                        // Both filters are formatted to strings, so start_working is compared as
                        // text with the stored timecheck, and machine.id must match the code value
                        // written by BulkInsertSystemLog.
                        da.SelectCommand.Parameters.AddWithValue("@start", string.Format("{0}", machine.start_working));
                        da.SelectCommand.Parameters.AddWithValue("@code", string.Format("{0}", machine.id));
                        da.Fill(dataSet);
                    }
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return res;
                }

                // Columns are read by position in SELECT order: 0 iduser becomes code, 1 timecheck
                // becomes time, and 2 id becomes a double id. Because timecheck is declared
                // datetime, the provider returns it as a DateTime, and it is formatted back to
                // yyyy-MM-dd HH:mm:ss. This loop is outside any try.
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    var row = dataSet.Tables[0].Rows[i];
                    DataLog dataLog = new DataLog
                    {
                        id = Convert.ToDouble(row[2]),
                        code = row[0].ToString(),
                        time = ((DateTime)row[1]).ToString("yyyy-MM-dd HH:mm:ss"),
                        machine_code = machine.code.ToString(),
                        machine_ip = machine.ip.ToString()
                    };

                    res.Add(dataLog);
                }


                return res;
            }
        }

        /// <summary>
        /// Flags the given punches as sent. An empty list returns before any connection is opened.
        /// </summary>
        public void MarkSentLog(List<DataLog> logs, string apiKey = "")
        {
            if (logs.Count <= 0)
            {
                return;
            }

            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return;
                }
                // Ids are updated in chunks of 500 per statement, all within one transaction. For
                // example, 1,203 logs give chunks of 500, 500 and 203. A failure in any chunk is
                // reported, and the uncommitted transaction rolls back all of them.
                int chunkSize = 500;
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        for (int start = 0; start < logs.Count; start += chunkSize)
                        {
                            List<DataLog> chunk = logs.GetRange(start, Math.Min(chunkSize, logs.Count - start));
                            // Each chunk becomes one IN list of quoted ids. Ids 17 and 18 give IN
                            // ('17', '18'), which matches the integer id column.
                            string ids = string.Join("', '", chunk.Select(x => x.id).ToArray());

                            using (SQLiteCommand cmd = new SQLiteCommand(string.Format
                                ("UPDATE fulllog SET issent = 1 WHERE id IN ('{0}')", ids), connection))
                            {
                                cmd.Transaction = transaction;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every sent punch for all machines in one transaction. A failure is reported, and
        /// the delete is rolled back when the transaction is disposed.
        /// </summary>
        public void DeleteSentLog(string apiKey = "")
        {
            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return;
                }

                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // Once a sent row is deleted, the unique key no longer covers it. Reading
                        // the same punch from the device again stores it anew with issent = 0.
                        // Deleting also lowers the counts returned by GetIsSentLog and
                        // getTotalLog.
                        using (SQLiteCommand cmd = new SQLiteCommand(
                            "DELETE FROM fulllog WHERE issent = 1", connection))
                        {
                            cmd.Transaction = transaction;
                            cmd.ExecuteNonQuery();
                        }

                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Returns every fulllog column for one user across all machines within a whole-day range.
        /// For example, a fromDate in yyyy-MM-dd form becomes that day at 00:00:00, and toDate
        /// becomes its day at 23:59:59. The bounds are compared as text with the stored timecheck.
        /// Returns a DataSet with no tables if the open fails.
        /// </summary>
        public DataSet SearchEnrollLogs(int userId, string fromDate, string toDate, string apiKey = "")
        {
            DataSet dataSet = new DataSet();

            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return dataSet;
                }

                try
                {
                    fromDate += " 00:00:00";
                    toDate += " 23:59:59";
                    using (var da = new SQLiteDataAdapter(string.Format("SELECT * FROM fulllog WHERE iduser = '{0}' AND timecheck >= @fromDate AND  timecheck <= @toDate", userId), connection))
                    {
                        da.SelectCommand.Parameters.AddWithValue("@fromDate", fromDate);
                        da.SelectCommand.Parameters.AddWithValue("@toDate", toDate);
                        da.Fill(dataSet);
                    }
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                }

                return dataSet;
            }
        }

        /// <summary>
        /// Counts all history rows. Each successful InsertOpsLog call trims the table to at most 20
        /// rows. Returns 0 if the open or the count fails, after reporting the error.
        /// </summary>
        public int CountOpsLogs(string apiKey = "")
        {
            int result = 0;
            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return result;
                }
                try
                {
                    using (SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(*) FROM loghistory", connection))
                    {
                        result = int.Parse(cmd.ExecuteScalar().ToString());
                    }
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a page of up to 100 history rows, newest id first, starting after offset rows.
        /// For example, offset 100 gives rows 101 to 200. A query failure is swallowed without any
        /// report, which leaves the DataSet with no tables.
        /// </summary>
        public DataSet QueryOpsLogs(int offset = 0, string apiKey = "")
        {
            DataSet dataSet = new DataSet();
            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return dataSet;
                }

                try
                {
                    using (var da = new SQLiteDataAdapter(
                    string.Format("SELECT name,unsentlogcount, alllogcount, issentlogcount, content, time, result,type, ip, is_success, reason FROM loghistory ORDER BY id DESC LIMIT 100 OFFSET '{0}'", offset), connection))
                    {
                        da.Fill(dataSet);
                    }
                }
                catch (Exception)
                {
                }
                return dataSet;
            }
        }

        /// <summary>
        /// Same filter as GetUnsentLog, but with no LIMIT and no ORDER BY, so it returns every
        /// unsent punch for the machine since start_working, in whatever order SQLite yields.
        /// Returns an empty list on failure.
        /// </summary>
        public List<DataLog> GetTotalUnsentLog(Machine machine, string apiKey = "")
        {
            DataSet dataSet = new DataSet();
            List<DataLog> res = new List<DataLog>();
            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return res;
                }

                try
                {
                    using (var da = new SQLiteDataAdapter(
                    "SELECT iduser, timecheck, id FROM fulllog WHERE timecheck >= @start AND code = @code AND issent = 0 ",
                   connection))
                    {
                        da.SelectCommand.Parameters.AddWithValue("@start", string.Format("{0}", machine.start_working));
                        da.SelectCommand.Parameters.AddWithValue("@code", string.Format("{0}", machine.id));
                        da.Fill(dataSet);
                    }
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return res;
                }

                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    var row = dataSet.Tables[0].Rows[i];
                    DataLog dataLog = new DataLog
                    {
                        id = Convert.ToDouble(row[2]),
                        code = row[0].ToString(),
                        time = ((DateTime)row[1]).ToString("yyyy-MM-dd HH:mm:ss"),
                        machine_code = machine.code.ToString(),
                        machine_ip = machine.ip.ToString()
                    };

                    res.Add(dataLog);
                }


                return res;
            }
        }

        /// <summary>
        /// Counts sent punches for the machine since start_working by loading them and counting the
        /// rows, so the result is capped at 700000. Returns 0 if the open or the query fails.
        /// </summary>
        public int GetIsSentLog(Machine machine, string apiKey = "")
        {
            DataSet dataSet = new DataSet();
            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return 0;
                }

                try
                {
                    using (var da = new SQLiteDataAdapter(string.Format(
                    "SELECT iduser, timecheck, id FROM fulllog WHERE timecheck >= @start AND code = @code AND issent = 1 ORDER BY timecheck ASC LIMIT {0}",
                   700000), connection))
                    {
                        da.SelectCommand.Parameters.AddWithValue("@start", string.Format("{0}", machine.start_working));
                        da.SelectCommand.Parameters.AddWithValue("@code", string.Format("{0}", machine.id));
                        da.Fill(dataSet);
                    }
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return 0;
                }

                return dataSet.Tables[0].Rows.Count;
            }
        }

        /// <summary>
        /// Looks up the latest history row for this machine that has is_success = 1 and type
        /// 'push_log'. Among the inserts here, only the object overload of InsertOpsLog can set
        /// is_success, or a type other than "". When nothing matches, a fresh HistoryLog is
        /// returned and the failure is reported.
        /// </summary>
        public HistoryLog getStatusLastTimeConnectSuccess(Machine machine,string apiKey)
        {
            HistoryLog historyLog = new HistoryLog();
            DataSet ds = new DataSet();
            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return historyLog;
                }
                try
                {
                    using (var da = new SQLiteDataAdapter(
                        "SELECT * from loghistory where machine_id=@machine_id and is_success=1 and type='push_log' order by time DESC LIMIT 1", connection))
                    {
                        da.SelectCommand.Parameters.AddWithValue("@machine_id", string.Format("{0}", machine.id));
                        da.Fill(ds);
                    }
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                }
                
                try
                {
                    // With no matching row, or no table because the query failed, this line throws
                    // and historyLog stays a fresh HistoryLog.
                    var rows = ds.Tables[0].Rows;

                    // Fields are filled in order, and a failure stops the block, so earlier fields
                    // keep their values. For example, a NULL allLogCount converts to "",
                    // Convert.ToInt32 throws, and only id is set. Positions follow the table
                    // definition in InitNewDatabase.
                    historyLog.id = Convert.ToDouble(rows[0][0].ToString());
                    historyLog.AllLogCount = Convert.ToInt32(rows[0][2].ToString());
                    historyLog.UnsentLogCount = Convert.ToInt32(rows[0][3].ToString());
                    historyLog.IsSentLog = Convert.ToInt32(rows[0][4].ToString());

                    // Time uses the value's default string form, not the yyyy-MM-dd HH:mm:ss form
                    // used for punches.
                    historyLog.Time = rows[0][6].ToString();

                    // A direct string cast throws on a NULL column. name is NOT NULL, but a NULL
                    // IP stops the block after Name has already been set.
                    historyLog.Name = (string)rows[0][7];
                    historyLog.IP = (string)rows[0][10];
                    historyLog.Machine_id = (string)rows[0][1];
                }catch(Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                }
                

                return historyLog;
            }
        }

        // GET TOTAL LOG UPLOAD
        public int getTotalLog(Machine machine, string apiKey = "")
        {
            // Counts all punches for the machine since start_working, sent or not, capped at
            // 700000. Under the same filter this equals GetIsSentLog plus the length of
            // GetTotalUnsentLog. Returns 0 on failure.
            DataSet dataSet = new DataSet();

            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    // On a failed open this also closes the shared static getLogsConnection, not
                    // only the local one.
                    CloseConnection(getLogsConnection);
                    return 0;
                }

                try
                {
                    using (var da = new SQLiteDataAdapter(string.Format(
                    "SELECT iduser, timecheck, id FROM fulllog WHERE timecheck >= @start AND code = @code ORDER BY timecheck ASC LIMIT {0}",
                   700000), connection))
                    {
                        da.SelectCommand.Parameters.AddWithValue("@start", string.Format("{0}", machine.start_working));
                        da.SelectCommand.Parameters.AddWithValue("@code", string.Format("{0}", machine.id));
                        da.Fill(dataSet);
                    }
                }
                catch (Exception ex)
                {
                    API.SendLog(new Info<string, string>(apiKey, ex.Message));
                    return 0;
                }

                return dataSet.Tables[0].Rows.Count;
            }
        }

        // GET DOMAIN
        public string getDomain() {
            // Reads the Domain setting. Unlike GetStringParameter, any failure returns null,
            // including a failed open or a missing Domain row, while a NULL string column gives
            // "".
            using (var connection = new SQLiteConnection(connectionString))
            {
                try
                {
                    DataSet ds = new DataSet();
                    connection.Open();
                    using (var da = new SQLiteDataAdapter(
                   "SELECT string from parameters where name='Domain'", connection))
                    {
                        da.Fill(ds);
                        return ds.Tables[0].Rows[0][0].ToString();
                    }
                }
                catch(Exception) { return null; }
                
            }
        }
    }
}
