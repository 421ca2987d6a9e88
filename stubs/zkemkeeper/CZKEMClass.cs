// Stand-in for the time clocks' vendor SDK (the COM library zkemkeeper, class CZKEMClass), which
// can't be had here. It has only the members that BioMetrixCore.DeviceController calls, and
// talks to the stand-in clocks of stubs/CloudService over TCP, one text line a request:
// "CONNECT <comm password>", "READ" (answered by one "user id,yyyy-MM-dd HH:mm:ss,in/out,work
// code" line a punch and "END") and "CLEAR". A refusal is answered "ERR <error code>".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;

namespace zkemkeeper
{
    public class CZKEMClass
    {
        /// <summary>
        /// Error code of a clock that can't be reached.
        /// </summary>
        private const int unreachable = -1;

        /// <summary>
        /// Verify mode of every punch: the stand-in clocks read fingerprints only.
        /// </summary>
        private const int fingerprint = 1;

        private TcpClient client;
        private StreamReader reader;
        private StreamWriter writer;
        private int commPassword;
        private int lastError;
        private readonly Queue<string[]> records = new Queue<string[]>();

        public bool SetCommPassword(int commKey)
        {
            this.commPassword = commKey;
            return true;
        }

        public bool Connect_Net(string IPAdd, int Port)
        {
            try
            {
                this.client = new TcpClient(IPAdd, Port);
            }
            catch (SocketException)
            {
                this.lastError = unreachable;
                return false;
            }
            this.reader = new StreamReader(this.client.GetStream());
            this.writer = new StreamWriter(this.client.GetStream()) { AutoFlush = true };
            return this.Ask("CONNECT " + this.commPassword);
        }

        public void Disconnect()
        {
            this.client.Close();
        }

        /// <summary>
        /// Reads all the clock's punches, to be taken one by one with SSR_GetGeneralLogData.
        /// </summary>
        public bool ReadGeneralLogData(int dwMachineNumber)
        {
            this.records.Clear();
            this.writer.WriteLine("READ");
            for (string line = this.reader.ReadLine(); line != "END"; line = this.reader.ReadLine())
            {
                this.records.Enqueue(line.Split(','));
            }
            return true;
        }

        /// <summary>
        /// Takes the next punch read by ReadGeneralLogData; false when none is left.
        /// </summary>
        public bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode, out int dwInOutMode,
            out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond, ref int dwWorkCode)
        {
            if (this.records.Count == 0)
            {
                dwEnrollNumber = "";
                dwVerifyMode = dwInOutMode = dwYear = dwMonth = dwDay = dwHour = dwMinute = dwSecond = 0;
                return false;
            }
            string[] record = this.records.Dequeue();
            DateTime time = DateTime.ParseExact(record[1], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            dwEnrollNumber = record[0];
            dwVerifyMode = fingerprint;
            dwInOutMode = int.Parse(record[2]);
            dwWorkCode = int.Parse(record[3]);
            dwYear = time.Year;
            dwMonth = time.Month;
            dwDay = time.Day;
            dwHour = time.Hour;
            dwMinute = time.Minute;
            dwSecond = time.Second;
            return true;
        }

        public bool ClearGLog(int dwMachineNumber)
        {
            return this.Ask("CLEAR");
        }

        public void GetLastError(ref int dwErrorCode)
        {
            dwErrorCode = this.lastError;
        }

        private bool Ask(string request)
        {
            this.writer.WriteLine(request);
            string answer = this.reader.ReadLine();
            if (answer == "OK")
            {
                return true;
            }
            this.lastError = int.Parse(answer.Substring("ERR ".Length));
            return false;
        }
    }
}
