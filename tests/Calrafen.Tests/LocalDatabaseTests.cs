/*
 * Checks the database rules that the form's jobs rest on. Each test makes a fresh database in a
 * harness's temp folder and never starts the form. Punches go in through BulkInsertSystemLog with
 * a machine id. Results are read back through LocalDatabase's own queries and through raw SQL on
 * the same file.
 */
using System;
using System.Linq;
using BioMetrixCore;
using Calrafen.Info;
using Xunit;

namespace Calrafen.Tests
{
    /// <summary>
    /// The rules of the local database that the jobs rest on.
    /// </summary>
    public class LocalDatabaseTests
    {
        /// <summary>
        /// Machine 11 starts working on 2026-01-01; the tests expect earlier punches to be left out
        /// of its counts and batches.
        /// </summary>
        private static readonly Machine gate = new Machine { id = "11", code = "MCC01", ip = "127.0.0.1", start_working = "2026-01-01 00:00:00" };

        private static LocalDatabase NewDatabase(Harness h)
        {
            LocalDatabase.InitNewDatabase(h.AppData, Program.DBFileName);
            return new LocalDatabase(h.AppData, Program.DBFileName);
        }

        private static MachineInfo Punch(int user, DateTime time)
        {
            // The machine id is not set here; it is passed to BulkInsertSystemLog along with the
            // punches.
            return new MachineInfo { IndRegID = user, DateTimeRecord = time.ToString("yyyy-MM-dd HH:mm:ss"), IP = "127.0.0.1", MachineCode = "MCC01" };
        }

        [Fact]
        public void ADuplicatePunchIsIgnoredAndOneMalformedPunchDropsItsBatch()
        {
            using (var h = new Harness())
            {
                LocalDatabase database = NewDatabase(h);
                DateTime time = new DateTime(2026, 12, 1, 8, 0, 0);
                // Two punches with the same user and time yield one row: three in, two stored.
                database.BulkInsertSystemLog(new[] { Punch(1, time), Punch(1, time), Punch(2, time) }, "11");
                Assert.Equal(2, h.Query("SELECT * FROM fulllog").Rows.Count);

                MachineInfo malformed = Punch(4, time);
                // A date not in yyyy-MM-dd HH:mm:ss form makes the whole batch fail, so the valid
                // punch of user 3 is not stored either and the count stays at 2.
                malformed.DateTimeRecord = "01/12/2026 08:00";
                database.BulkInsertSystemLog(new[] { Punch(3, time), malformed }, "11");
                Assert.Equal(2, h.Query("SELECT * FROM fulllog").Rows.Count);
            }
        }

        [Fact]
        public void UnsentPunchesGoOldestFirstInLimitedBatchesAndAreMarkedAndDeletedOnceSent()
        {
            using (var h = new Harness())
            {
                LocalDatabase database = NewDatabase(h);
                DateTime start = new DateTime(2026, 2, 1);
                // Inserted newest first, so getting minutes 0 to 99 back shows that batches are
                // ordered by time, not by insertion.
                database.BulkInsertSystemLog(Enumerable.Range(0, 1200).Reverse().Select(i => Punch(i, start.AddMinutes(i))).ToList(), "11");
                // This punch is dated before the gate's start_working and the next belongs to
                // machine 12; neither shows in the counts below, and both outlive DeleteSentLog as
                // unsent.
                database.BulkInsertSystemLog(new[] { Punch(5000, new DateTime(2025, 12, 31)) }, "11");
                database.BulkInsertSystemLog(new[] { Punch(6000, start) }, "12");

                var batch = database.GetUnsentLog(gate, 100);
                Assert.Equal(100, batch.Count);
                Assert.Equal(Enumerable.Range(0, 100).Select(i => start.AddMinutes(i).ToString("yyyy-MM-dd HH:mm:ss")), batch.Select(log => log.time));
                Assert.All(batch, log => Assert.Equal("MCC01", log.machine_code));
                Assert.Equal(1200, database.GetTotalUnsentLog(gate).Count);

                // Marks all 1200 at once, since the limit equals the count, so nothing is left
                // unsent.
                database.MarkSentLog(database.GetUnsentLog(gate, 1200));
                Assert.Empty(database.GetTotalUnsentLog(gate));
                Assert.Equal(1200, database.GetIsSentLog(gate));
                Assert.Equal(1200, database.getTotalLog(gate));

                database.DeleteSentLog();
                Assert.Equal(new[] { 5000L, 6000L }, h.Query("SELECT iduser FROM fulllog ORDER BY iduser").Rows.Cast<System.Data.DataRow>().Select(row => Convert.ToInt64(row[0])));
            }
        }

        [Fact]
        public void SearchFindsOneUsersPunchesFromTheFirstDayStartToTheLastDayEnd()
        {
            using (var h = new Harness())
            {
                LocalDatabase database = NewDatabase(h);
                DateTime first = new DateTime(2026, 12, 1);
                // One minute before the first day, midnight of the first day, 23:00 on the last
                // day, midnight of the day after, and another user on the first day: only the
                // second and third match.
                database.BulkInsertSystemLog(new[]
                {
                    Punch(5, first.AddMinutes(-1)), Punch(5, first), Punch(5, first.AddDays(1).AddHours(23)), Punch(5, first.AddDays(2)), Punch(6, first.AddHours(8))
                }, "11");

                var found = database.SearchEnrollLogs(5, "2026-12-01", "2026-12-02").Tables[0].Rows.Cast<System.Data.DataRow>().Select(row => (DateTime)row["timecheck"]);
                Assert.Equal(new[] { first, first.AddDays(1).AddHours(23) }, found);
            }
        }

        [Fact]
        public void HistoryKeepsTheTwentyNewestEntries()
        {
            using (var h = new Harness())
            {
                LocalDatabase database = NewDatabase(h);
                // 25 entries at minutes 0 to 24; keeping the newest 20 drops minutes 0 to 4, so
                // the oldest left is 00:05.
                for (int i = 0; i < 25; i++)
                {
                    database.InsertOpsLog(new { machine_id = "11", time = new DateTime(2026, 12, 1).AddMinutes(i).ToString("yyyy-MM-dd HH:mm:ss"), is_success = 1, type = "push_log" }, "", "MCC01", "127.0.0.1");
                }
                Assert.Equal(20, database.CountOpsLogs());
                Assert.Equal("2026-12-01 00:05:00", h.Query("SELECT MIN(time) FROM loghistory").Rows[0][0]);

                // The six-argument overload stores the machine code in machine_id, and this extra
                // entry pushes 00:05 out.
                database.InsertOpsLog("2026-12-01 00:30:00", "MCC01", "Kết nối thành công", "1", null, "127.0.0.1");
                Assert.Equal("MCC01", h.Query("SELECT machine_id FROM loghistory WHERE time = '2026-12-01 00:30:00'").Rows[0][0]);
                Assert.Equal("2026-12-01 00:06:00", h.Query("SELECT MIN(time) FROM loghistory").Rows[0][0]);
            }
        }

        [Fact]
        public void SavedParametersAreReadBackInTheRowOrderThatReloadParamReads()
        {
            using (var h = new Harness())
            {
                LocalDatabase database = NewDatabase(h);
                database.UpdateParameters("khoa", 11, 12, 13, "/srv/sao-luu/", 4, 1, "07:30 12:00", "NHOM", "http://127.0.0.1:5999/");
                var rows = database.GetAllParameters().Tables[0].Rows;
                // Rows are read by position: rows 1 to 4 and 8 hold the numbers in their value
                // column, and rows 9 and 10 hold the scheduler times and group key in their string
                // column, so inserting a parameter row shifts them.
                Assert.Equal(new[] { 11, 12, 13, 4, 1 }, new[] { 1, 2, 3, 4, 8 }.Select(i => Convert.ToInt32(rows[i][2])));
                Assert.Equal("07:30 12:00", rows[9][1]);
                Assert.Equal("NHOM", rows[10][1]);
                Assert.Equal("khoa", database.GetStringParameter("api_key"));
                Assert.Equal("/srv/sao-luu/", database.GetStringParameter("PathBackup"));
                Assert.Equal("http://127.0.0.1:5999/", database.getDomain());
            }
        }
    }
}
