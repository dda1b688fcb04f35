/*
 * Drives a meter through a serial device manager by looking up named commands in a local database
 * and sending the matching reads and writes over the meter's NL channel. The constructor sets up
 * logging and writes the names of the serial ports it finds to an XML file beside the assembly.
 * OpenSession selects a device by port name and fills the meter and channel fields, and it must
 * succeed before SendMessage, which passes through ValbezaProductionJob to ExecuteCommand. Results
 * and errors come back as strings rather than exceptions, and CloseSession ends the meter session
 * and clears the meter field.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using System.IO;
using GeneratedLib.Valbeza.Meter;
using ZVEIOBJECTSLIBLib;
using LOGGERATLLib;
using System.Reflection;
using System.Xml.Serialization;

namespace SyviRex
{
    public class ValbezaFlagLibrary
    {
        MeterProxy m_proxy;
        /// <summary>
        /// Path of the command database file beside the assembly; ExecuteCommand opens a new data
        /// context on it for each call.
        /// </summary>
        private string connString;
        string appPath;
        /// <summary>
        /// deviceManager_ is created in the constructor; genericDevice_, meterDevice_, m_mdh and
        /// nlChannel_ stay null until OpenSession sets them.
        /// </summary>
        ZveiDeviceManager deviceManager_ = null;
        ZveiGenericDevice genericDevice_ = null;
        LogManagerClass logManager_ = null;
        ZveiMeter meterDevice_ = null;
        INL nlChannel_ = null;
        IDh960 m_mdh = null;       
        LogClient logClient_ = null;
        Conversion conversion = null;

        public ValbezaFlagLibrary()
        {
            logManager_ = new LogManagerClass();
            deviceManager_ = new ZveiDeviceManagerClass();
            conversion = new Conversion();
            m_proxy = new MeterProxy();
            appPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            connString = appPath + "\\ValbezaCommands.sdf";
            

            logManager_.GetConsole().SetLogPath(@"C:\ValbezaFlagLogLibrary\", true);
            logManager_.GetConsole().DisplayConsole(false, "", 0, false, false, false, 0, 0, 0, 0);          
            logClient_ = logManager_.GetLogClient("App", "");
            logClient_.Log(enLogLevel.logINFO, "Read", "App path" + appPath, false, 0);
            // Runs last because its catch block logs through logClient_ and it writes its file
            // under appPath, both set above.
            LoadComPort(deviceManager_);
        }

        /// <summary>
        /// Load all the com port available
        /// </summary>
        private void LoadComPort(ZveiDeviceManager mydevice)
        {
            List<string> comportlist = new List<string>();

            try
            {
                // One port name is listed per device the manager reports, in device-index order.
                int totaldevice = mydevice.DeviceCount;
                for (int i = 0; i < totaldevice; i++)
                {
                    string portName = mydevice.get_device(i).SerialPortName;

                    comportlist.Add(portName);


                }


                XmlSerializer xs = new XmlSerializer(typeof(List<string>));
                // StreamWriter replaces any existing file, so the list holds only the devices
                // found during this construction.
                StreamWriter streamWriter = new StreamWriter(appPath+"\\ComPortList.xml");
                xs.Serialize(streamWriter, comportlist);
                streamWriter.Close();
                
            }
            catch (Exception)
            {
                // A failure while listing or writing is only logged, and construction goes on.
                logClient_.Log(enLogLevel.logINFO, "Load Com Port", "Execute Command", false, 0);
            }
        }
       
        /// <summary>
        /// The read or write path is chosen later by each database row's RequestMode text; an
        /// omitted _param defaults to the empty string.
        /// </summary>
        public string SendMessage(FlagCommand _command, RequestMode _mode , string _param = "")
        {

            try
            {
               
                return ValbezaProductionJob(_command, _mode, _param);
            }
            catch (Exception ex)
            {
                logClient_.Log(enLogLevel.logINFO, "ValbezaProductionJob", "Execute Command", false, 0);
                return ex.Message;
            }
           
        }

        private string ValbezaProductionJob(FlagCommand _command, RequestMode _mode, string _param = "")
        {
            try
            {             
                return ExecuteCommand(_command, _param);
            }
            catch (Exception ex)
            {
                logClient_.Log(enLogLevel.logINFO, "ValbezaProductionJob", "Execute Command", false, 0);
                return ex.Message;
            }
        }


        /// <summary>
        /// Returns the read value, "Success" or "Failure", "No Record Found" when the name matches
        /// no row, or the message of an exception caught below. Several matching rows
        /// run in order, and only the last result is returned.
        /// </summary>
        private string ExecuteCommand(FlagCommand _cmd, string _param)
        {
            int _records;
            string _hexvalue, _readhex, _tempDate, _tempHour;
          
            DateTime newDate;

            _hexvalue = null;
            _readhex = null;
            // A new data context is created for each call and disposed in the finally block below,
            // even when a step throws.
            ValbezaCommands dbCommands = new ValbezaCommands(connString);
            // ec_noError is not one of the two success codes checked below, so a row whose device
            // matches no case reports "Failure" unless an earlier row left a success code in code.
            enErrCode code = enErrCode.ec_noError;
            logClient_.Log(enLogLevel.logINFO, "Read", "Validate Command", false, 0);
            try
            {
                IQueryable<Commands> _query = from c in dbCommands.Commands
                                                             where c.Command == _cmd.ToString()
                                                             select c;
                // Count runs one query and the foreach runs it again; the count decides the "No
                // Record Found" result after the loop.
                _records = _query.Count<Commands>();
                logClient_.Log(enLogLevel.logINFO,"Read", "seleziona comando" + _cmd, false,0);                               
                foreach (Commands entityCommand in _query)
                {                   
                    switch (entityCommand.RequestMode)
                    {                       
                        case "read":                            
                            switch (entityCommand.Device)
                            {
                                case "03":
                                    // Lenght is stored as text and parsed on every call, so a
                                    // non-numeric value throws and the command returns the
                                    // exception's message.
                                    code = nlChannel_.NL_Read(entityCommand.Address, out _hexvalue, Int32.Parse( entityCommand.Lenght), enCeInternalDevice.idNicLayer);
                                    break;
                                case "12":
                                    if (entityCommand.Temporal == "yes")
                                    {

                                        code = nlChannel_.NL_Read(entityCommand.Address, out _hexvalue, Int32.Parse(entityCommand.Lenght), enCeInternalDevice.idWirelessNL);
                                        _tempDate = conversion.HexToInt(_hexvalue, "date");
                                        // The time always comes from the same fixed address with a
                                        // three-byte length, whatever the row holds.
                                        enErrCode timeCode = nlChannel_.NL_Read("0A02", out _hexvalue, 3, enCeInternalDevice.idWirelessNL);
                                        // A failed date read keeps its code, so the command fails.
                                        if (code == enErrCode.ec_challengedSetCalibrationWriteFileSucceeded || code == enErrCode.ec_ReadSucceeded) code = timeCode;
                                        _tempHour = conversion.HexToInt(_hexvalue, "hour");
                                        // With date bytes "010203" and time bytes "0A141E", the
                                        // text "1/2/3 10:20:30" is parsed by the current culture's
                                        // rules; text it can't parse throws, and the command
                                        // returns that message.
                                        newDate = Convert.ToDateTime(_tempDate + " " + _tempHour);
                                        // _hexvalue now holds date text formatted by the current
                                        // culture, not hex digits.
                                        _hexvalue = newDate.ToString();
                                    }
                                    else
                                    {
                                        code = nlChannel_.NL_Read(entityCommand.Address, out _hexvalue, Int32.Parse(entityCommand.Lenght), enCeInternalDevice.idWirelessNL);
                                    }

                                    _readhex = _hexvalue;
                                    break;
                                default:
                                    break;
                            }

                            // Only these two codes count as success, and only then is conversion
                            // controlled by ToBeConverted; any other code gives "Failure".
                            if (code == enErrCode.ec_challengedSetCalibrationWriteFileSucceeded || code == enErrCode.ec_ReadSucceeded)
                            {
                                if (entityCommand.ToBeConverted == "yes")
                                {
                                    _hexvalue = conversion.HexToString(_hexvalue);
                                }
                            }
                            else
                            { 
                                _hexvalue = "Failure"; 
                            }
                            // This overwrites the value kept at the device step, so the returned
                            // text is always the converted or unconverted value, or "Failure",
                            // from the lines above.
                            _readhex = _hexvalue;
                            break;
                        case "write":
                            // A value to be converted is sent in its hex form by every device.
                            if (entityCommand.ToBeConverted == "yes")
                            {
                                // _param itself is replaced, so a later matching row with the flag
                                // set encodes the already encoded text again.
                                _param = conversion.StringToHex(_param);                             
                            }
                                switch (entityCommand.Device)
                                {
                                    case "03":
                                        code = nlChannel_.NL_Write(entityCommand.Address, _param, Int32.Parse(entityCommand.Lenght), enCeInternalDevice.idNicLayer);
                                        break;
                                    case "11":
                                        // With FixedParameter "yes", the row's stored Parameter is
                                        // sent and the caller's _param is ignored.
                                        if (entityCommand.FixedParameter == "yes")
                                        {
                                            code = nlChannel_.NL_Write(entityCommand.Address, entityCommand.Parameter, Int32.Parse(entityCommand.Lenght), enCeInternalDevice.idWirelessDH960);
                                        }
                                        else
                                        {
                                            code = nlChannel_.NL_Write(entityCommand.Address, _param, Int32.Parse(entityCommand.Lenght), enCeInternalDevice.idWirelessDH960);
                                        }
                                        break;
                                    case "12":
                                        if (entityCommand.Temporal == "yes")
                                        {
                                            // The value sent is the whole seconds from the Unix
                                            // epoch to the local clock time, in uppercase hex
                                            // padded to at least four digits, so 255 seconds gives
                                            // "00FF" and 4096 gives "1000".
                                            DateTime now = System.DateTime.Now;
                                            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                                            TimeSpan diff = now.Subtract(epoch);
                                            long secondsCounter = (long)diff.TotalSeconds;
                                            _hexvalue = String.Format("{0:X4}", secondsCounter);
                                            
                                            code = nlChannel_.NL_Write(entityCommand.Address, _hexvalue, Int32.Parse(entityCommand.Lenght), enCeInternalDevice.idWirelessNL);
                                        }
                                        else
                                        {
                                            // A stored Parameter takes precedence; the caller's
                                            // value is used only when the column is null, not when
                                            // it is empty.
                                            if (entityCommand.Parameter == null)
                                            {

                                                _hexvalue = _param;

                                            }
                                            else
                                            {
                                                _hexvalue = entityCommand.Parameter;

                                            }

                                           // Delay is nullable, and .Value throws when the column
                                           // is empty, which makes the command return the exception's
                                           // message.
                                           Thread.Sleep(entityCommand.Delay.Value);
                                            code = nlChannel_.NL_Write(entityCommand.Address, _hexvalue, Int32.Parse(entityCommand.Lenght), enCeInternalDevice.idWirelessNL);
                                        }
                                        break;
                                    default:
                                        break;                                    

                                }
                                // Writes use the same two success codes as reads and return only
                                // "Success" or "Failure", never data from the device.
                                if (code == enErrCode.ec_challengedSetCalibrationWriteFileSucceeded || code == enErrCode.ec_ReadSucceeded)
                                {
                                    _readhex = "Success";
                                }
                                else
                                {
                                    _readhex = "Failure";
                                }                            
                            break;
                        default:
                            break;
                    }

                }
                // Applied after the loop, because with no rows _readhex would otherwise still be
                // null.
                if (_records == 0)
                {
                    _readhex = "No Record Found";
                }
            }
            catch (Exception ex)
            {
                // The exception's text is returned in place of a value, so callers receive it as
                // an ordinary result string.
                logClient_.Log(enLogLevel.logERROR, "Execute Command", ex.Message, false, 0);
                _readhex = ex.Message;
            }                     
            finally
            {
                dbCommands.Dispose();
            }
            return _readhex;         
        }

        /// <summary>
        /// Unlike the other public methods, this one lets exceptions from the device calls reach
        /// the caller; false means only that no session is open after the attempt.
        /// </summary>
        public bool OpenSession(string _comPort)
        {
            // Create generic device
            genericDevice_ = deviceManager_.get_device(_comPort);

            // Disable SerialNumber Validation
            genericDevice_.SetLogManager(logManager_);
            // Authentication mode and device type are also set here, before Meter is read below.
            genericDevice_.SerialNumberValidation = false;
            genericDevice_.AuthenticationMode = enAuthenticationMode.smNone;
            genericDevice_.DeviceType = enDeviceType.dhMeter;

         
            // Get meter object


            meterDevice_ = genericDevice_.Meter;

            // A meter object lacking either interface makes these casts throw
            // InvalidCastException.
            m_mdh = (IDh960)meterDevice_;
            nlChannel_ = (INL)m_mdh;

            // An already open session is reused; otherwise one open attempt is made and the state
            // is checked again.
            if (!nlChannel_.NL_SessionIsOpen)

                nlChannel_.NL_OpenSession(0, 1, 3000);

            if (!nlChannel_.NL_SessionIsOpen)
                return false;

            return true;

        }

        public string CloseSession()
        {
            // When no session was opened or the meter was already closed, meterDevice_ is null,
            // the call throws NullReferenceException, and its message is returned.
            try
            {
                (meterDevice_ as IDh960).CloseSession();
                meterDevice_ = null;
                return "Connection Closed";
            }
            catch (Exception ex)
            {
                logClient_.Log(enLogLevel.logERROR, "Close Connection", ex.Message, false, 0);
                return ex.Message;
            }
        }
    }
}
