using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calrafen;
using zkemkeeper;

namespace BioMetrixCore
{
    /// <summary>
    /// One time clock, reached through its vendor's SDK at the address of its machine grid row.
    /// The downloaded punches are stored under the row's machine id.
    /// </summary>
    public class DeviceController
    {
        /// <summary>
        /// The SDK's number of the clock itself; each clock is reached at its own address.
        /// </summary>
        private const int machineNumber = 1;

        private readonly CZKEMClass device = new CZKEMClass();
        private readonly LocalDatabase localDatabase;
        private readonly string apiKey;
        private readonly string ip;
        private readonly int port;
        private readonly int password;
        private readonly string machineId;
        private readonly string machineCode;

        public bool IsDeviceConnected { get; private set; }
        public bool IsDeviceConnecting { get; private set; }

        public DeviceController(LocalDatabase localDatabase, string apiKey, DataGridViewRow row)
        {
            this.localDatabase = localDatabase;
            this.apiKey = apiKey;
            this.ip = row.Cells[mainForm.ipCellIndex].Value.ToString();
            this.port = Convert.ToInt32(row.Cells[mainForm.portCellIndex].Value);
            this.password = Convert.ToInt32(row.Cells[mainForm.passwordCellIndex].Value);
            this.machineId = row.Cells[mainForm.machineIdCellIndex].Value.ToString();
            this.machineCode = row.Cells[mainForm.machineCodeCellIndex].Value.ToString();
        }

        /// <summary>
        /// Returns 0 once connected, at once when already connected. A clock that does not answer
        /// within timeout seconds, or refuses, throws with the SDK's error code.
        /// </summary>
        public int ConnectToDevice(int timeout)
        {
            if (this.IsDeviceConnected)
            {
                return 0;
            }
            this.IsDeviceConnecting = true;
            try
            {
                this.device.SetCommPassword(this.password);
                Task<bool> connect = Task.Run(() => this.device.Connect_Net(this.ip, this.port));
                if (!connect.Wait(timeout * 1000) || !connect.Result)
                {
                    throw new Exception("Không kết nối được máy chấm công " + this.ip + ":" + this.port + ", mã lỗi " + this.GetLastError());
                }
                this.IsDeviceConnected = true;
                return 0;
            }
            finally
            {
                this.IsDeviceConnecting = false;
            }
        }

        /// <summary>
        /// Reads every punch of the clock into logs, oldest first, and stores them. With
        /// lastLogOnly only the newest punch is kept. removeDeviceData clears the clock's log
        /// afterwards. Returns 0, or the error code of a read or clear the clock refused.
        /// </summary>
        public int GetDeviceAttendenceLogs(ref List<MachineInfo> logs, int timeout, bool removeDeviceData, bool lastLogOnly)
        {
            this.ConnectToDevice(timeout);
            if (!this.device.ReadGeneralLogData(machineNumber))
            {
                return this.GetLastError();
            }

            string userId;
            int verifyMode, inOutMode, year, month, day, hour, minute, second, workCode = 0;
            while (this.device.SSR_GetGeneralLogData(machineNumber, out userId, out verifyMode, out inOutMode,
                out year, out month, out day, out hour, out minute, out second, ref workCode))
            {
                logs.Add(new MachineInfo
                {
                    IndRegID = Convert.ToInt32(userId),
                    DateTimeRecord = new DateTime(year, month, day, hour, minute, second).ToString("yyyy-MM-dd HH:mm:ss"),
                    Status = inOutMode,
                    WorkCode = workCode,
                    IP = this.ip,
                    MachineCode = this.machineCode
                });
            }
            if (lastLogOnly && logs.Count > 1)
            {
                logs.RemoveRange(0, logs.Count - 1);
            }

            this.localDatabase.BulkInsertSystemLog(logs, this.machineId, this.apiKey);
            if (removeDeviceData && !this.device.ClearGLog(machineNumber))
            {
                return this.GetLastError();
            }
            return 0;
        }

        public void DisconnectDevice()
        {
            if (this.IsDeviceConnected)
            {
                this.device.Disconnect();
            }
            this.IsDeviceConnected = false;
            this.IsDeviceConnecting = false;
        }

        private int GetLastError()
        {
            int errorCode = 0;
            this.device.GetLastError(ref errorCode);
            return errorCode;
        }
    }
}
