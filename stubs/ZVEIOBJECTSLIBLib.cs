// Stand-in for the ZVEIOBJECTSLIBLib COM meter library. A meter is a device and is not rebuilt:
// each file PORT.meter in the meters folder is one meter on serial port PORT, holding one line
// "ADDRESS HEX" per stored value. The folder is named by the ZVEI_METERS environment variable,
// else it is "meters" under the working directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZVEIOBJECTSLIBLib
{
    public enum enErrCode
    {
        ec_noError,
        ec_ReadSucceeded,
        ec_challengedSetCalibrationWriteFileSucceeded,
        ec_Failed
    }

    public enum enCeInternalDevice
    {
        idNicLayer,
        idWirelessNL,
        idWirelessDH960
    }

    public enum enAuthenticationMode
    {
        smNone
    }

    public enum enDeviceType
    {
        dhMeter
    }

    public interface ZveiDeviceManager
    {
        int DeviceCount { get; }

        /// <summary>
        /// An int gives the device of one of the meter files; a port name gives the device for
        /// that port, whether or not a meter is there.
        /// </summary>
        ZveiGenericDevice get_device(object index);
    }

    public class ZveiDeviceManagerClass : ZveiDeviceManager
    {
        private static string Folder
        {
            get { return Environment.GetEnvironmentVariable("ZVEI_METERS") ?? "meters"; }
        }

        private static string[] MeterFiles()
        {
            return Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.meter").OrderBy(f => f).ToArray() : new string[0];
        }

        public int DeviceCount
        {
            get { return MeterFiles().Length; }
        }

        public ZveiGenericDevice get_device(object index)
        {
            string port = index is int ? Path.GetFileNameWithoutExtension(MeterFiles()[(int)index]) : (string)index;
            return new ZveiGenericDevice(port, Path.Combine(Folder, port + ".meter"));
        }
    }

    public class ZveiGenericDevice
    {
        internal ZveiGenericDevice(string port, string file)
        {
            SerialPortName = port;
            Meter = new ZveiMeter(file);
        }

        public string SerialPortName { get; private set; }

        public bool SerialNumberValidation { get; set; }

        public enAuthenticationMode AuthenticationMode { get; set; }

        public enDeviceType DeviceType { get; set; }

        public ZveiMeter Meter { get; private set; }

        public void SetLogManager(object logManager)
        {
        }
    }

    public interface IDh960
    {
        void CloseSession();
    }

    public interface INL
    {
        bool NL_SessionIsOpen { get; }

        void NL_OpenSession(int channel, int mode, int timeout);

        enErrCode NL_Read(string address, out string hex, int length, enCeInternalDevice device);

        enErrCode NL_Write(string address, string hex, int length, enCeInternalDevice device);
    }

    /// <summary>
    /// One address space per meter: the internal device argument does not split it.
    /// </summary>
    public class ZveiMeter : IDh960, INL
    {
        private readonly string file_;

        internal ZveiMeter(string file)
        {
            file_ = file;
        }

        public bool NL_SessionIsOpen { get; private set; }

        public void NL_OpenSession(int channel, int mode, int timeout)
        {
            NL_SessionIsOpen = File.Exists(file_);
        }

        public void CloseSession()
        {
            NL_SessionIsOpen = false;
        }

        private Dictionary<string, string> Values()
        {
            return File.ReadAllLines(file_).Where(l => l.Trim() != "").Select(l => l.Trim().Split(new[] { ' ' }, 2))
                .ToDictionary(p => p[0].ToUpperInvariant(), p => p.Length > 1 ? p[1] : "");
        }

        public enErrCode NL_Read(string address, out string hex, int length, enCeInternalDevice device)
        {
            if (!NL_SessionIsOpen || !Values().TryGetValue(address.ToUpperInvariant(), out hex))
            {
                hex = "";
                return enErrCode.ec_Failed;
            }
            return enErrCode.ec_ReadSucceeded;
        }

        public enErrCode NL_Write(string address, string hex, int length, enCeInternalDevice device)
        {
            if (!NL_SessionIsOpen)
            {
                return enErrCode.ec_Failed;
            }
            Dictionary<string, string> values = Values();
            values[address.ToUpperInvariant()] = hex;
            File.WriteAllLines(file_, values.Select(v => v.Key + " " + v.Value));
            return enErrCode.ec_challengedSetCalibrationWriteFileSucceeded;
        }
    }
}
