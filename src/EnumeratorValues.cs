/*
 * Declares the command names, request modes and meter status values that callers of the library
 * pass in or compare against.
 */
namespace SyviRex
{
    /// <summary>
    /// ExecuteCommand matches _cmd.ToString() against the Command column, so each name must equal a
    /// stored value exactly, or the call returns "No Record Found"; the numbers are not used there.
    /// </summary>
    public enum FlagCommand
    {
        ActivateManufacturing = 1,        
        DeactivateManufacturing = 2,
        Disble512HzOutput = 3,
        Enable512HzOutput =4,
        InsertReadKey = 5,
        InsertWriteKey = 6,
        LockOut =7,        
        ReadACA = 8,
        ReadDigest1 = 9,
        ReadDigest2 = 10,
        ReadDownload=11,
        ReadESN = 12,
        ReadIrms = 13,    
        ReadManufacturingSN = 14,
        ReadModemStatus = 15,
        ReadRTC = 16,
        ReadRTCCalByte = 17,
        ReadRTCCalByteE2P = 18,
        ReadStateWord = 19,
        ReadStatusWord =20,
        ReadSwVer =21,
        ReadSwVerFixed = 22,
        ReadVoltage =23,  
        ReadZloadVoltage = 24,
        ResetRelaySwitching = 25,        
        ResetStatusWord = 26,
        RetreiveReadKey =27,
        RetreiveWriteKey =28,
        SelectEnergyLed = 29,
        SetRelaySwitching= 30,
        SetRTC = 31,        
        WriteACA = 32,
        WriteCalByte = 33,
        WriteESN = 34,
        WriteManufacturingSN = 35,
        WriteRTCCalByte = 36
    }

    public enum RequestMode
    {
        readMode = 1,
        writeMode = 2
    }
    public enum MeterWorkingStatus
    {
        connectionOk = 1,
        connectionFailed = 2,
        workFailure = 3,
        workDone = 4,
        unknownCommand = 5

    }
}
