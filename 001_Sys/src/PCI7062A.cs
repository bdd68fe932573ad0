/*
 * Declares the managed interface to the native driver of a PCI7062A measurement card: integer
 * codes for measurement functions, per-function input ranges, display digits, DC input impedance,
 * AC filter speed, trigger and external-output settings, plus P/Invoke entry points into
 * PCI7062A_32.DLL. Most device calls take the IntPtr handle from PCI7062A_CreateDevice, which
 * Program treats as failed when it equals (IntPtr)(-1) and frees with PCI7062A_ReleaseDevice at
 * the end. Program's order is function first, then range, then polling PCI7062A_GetDeviceSts until
 * ready, then reading the value. Most calls return an int status that Program treats as failure
 * when nonzero.
 */
using System;
using System.Runtime.InteropServices;

namespace Sys
{
    /// <summary>
    /// Holds only constants and static extern declarations and no state, so the caller owns each
    /// handle and must release it itself.
    /// </summary>
    public class PCI7062A
    {
        /// <summary>
        /// Function codes are passed to PCI7062A_SetDeviceFunction and also as lFunction to the
        /// calibration calls; Program selects PCI7062A_FUNCTIONG_CAP before choosing a range.
        /// </summary>
        public const int PCI7062A_FUNCTIONG_DCV = 0x00000000;
        public const int PCI7062A_FUNCTIONG_ACV = 0x00000001;
        public const int PCI7062A_FUNCTIONG_DCI = 0x00000002;
        public const int PCI7062A_FUNCTIONG_ACI = 0x00000003;
        public const int PCI7062A_FUNCTIONG_2W = 0x00000004;
        public const int PCI7062A_FUNCTIONG_4W = 0x00000005;
        public const int PCI7062A_FUNCTIONG_FRE = 0x00000006;
        public const int PCI7062A_FUNCTIONG_CAP = 0x00000007;
        public const int PCI7062A_FUNCTIONG_DIODE = 0x00000008;
        public const int PCI7062A_FUNCTIONG_ONOFF = 0x00000009;

        /// <summary>
        /// Each range group below restarts at 0 and only has meaning under its own function, so the
        /// same int names different ranges: 3 is PCI7062A_DCV_INPUT_N0_200000MV under DCV but
        /// PCI7062A_CAP_INPUT_N0_P2UF under CAP.
        /// </summary>
        public const int PCI7062A_DCV_INPUT_N0_200MV = 0x00000000;
        public const int PCI7062A_DCV_INPUT_N0_2000MV = 0x00000001;
        public const int PCI7062A_DCV_INPUT_N0_20000MV = 0x00000002;
        public const int PCI7062A_DCV_INPUT_N0_200000MV = 0x00000003;
        public const int PCI7062A_DCV_INPUT_N0_3000000MV = 0x00000004;

        public const int PCI7062A_ACV_INPUT_N0_200MV = 0x00000000;
        public const int PCI7062A_ACV_INPUT_N0_2000MV = 0x00000001;
        public const int PCI7062A_ACV_INPUT_N0_20000MV = 0x00000002;
        public const int PCI7062A_ACV_INPUT_N0_200000MV = 0x00000003;
        public const int PCI7062A_ACV_INPUT_N0_300000MV = 0x00000004;

        /// <summary>
        /// DCI offers four ranges (0 to 3), while ACI below offers three (0 to 2).
        /// </summary>
        public const int PCI7062A_DCI_INPUT_N0_2MA = 0x00000000;
        public const int PCI7062A_DCI_INPUT_N0_20MA = 0x00000001;
        public const int PCI7062A_DCI_INPUT_N0_200MA = 0x00000002;
        public const int PCI7062A_DCI_INPUT_N0_1A = 0x00000003;

        public const int PCI7062A_ACI_INPUT_N0_20MA = 0x00000000;
        public const int PCI7062A_ACI_INPUT_N0_200MA = 0x00000001;
        public const int PCI7062A_ACI_INPUT_N0_1A = 0x00000002;

        /// <summary>
        /// The two-wire and four-wire resistance groups use identical names and values, 0 to 6.
        /// </summary>
        public const int PCI7062A_2W_INPUT_N0_P200 = 0x00000000;
        public const int PCI7062A_2W_INPUT_N0_P2K = 0x00000001;
        public const int PCI7062A_2W_INPUT_N0_P20K = 0x00000002;
        public const int PCI7062A_2W_INPUT_N0_P200K = 0x00000003;
        public const int PCI7062A_2W_INPUT_N0_P1M = 0x00000004;
        public const int PCI7062A_2W_INPUT_N0_P10M = 0x00000005;
        public const int PCI7062A_2W_INPUT_N0_P100M = 0x00000006;

        public const int PCI7062A_4W_INPUT_N0_P200 = 0x00000000;
        public const int PCI7062A_4W_INPUT_N0_P2K = 0x00000001;
        public const int PCI7062A_4W_INPUT_N0_P20K = 0x00000002;
        public const int PCI7062A_4W_INPUT_N0_P200K = 0x00000003;
        public const int PCI7062A_4W_INPUT_N0_P1M = 0x00000004;
        public const int PCI7062A_4W_INPUT_N0_P10M = 0x00000005;
        public const int PCI7062A_4W_INPUT_N0_P100M = 0x00000006;

        /// <summary>
        /// Program's menu indices 0 to 5 map one to one onto these capacitance codes, and it uses
        /// PCI7062A_CAP_INPUT_N0_P2UF (3) as the boundary between printing nF and uF.
        /// </summary>
        public const int PCI7062A_CAP_INPUT_N0_P2NF = 0x00000000;
        public const int PCI7062A_CAP_INPUT_N0_P20NF = 0x00000001;
        public const int PCI7062A_CAP_INPUT_N0_P200NF = 0x00000002;
        public const int PCI7062A_CAP_INPUT_N0_P2UF = 0x00000003;
        public const int PCI7062A_CAP_INPUT_N0_P20UF = 0x00000004;
        public const int PCI7062A_CAP_INPUT_N0_P200UF = 0x00000005;

        /// <summary>
        /// Diode mode has a single range, so its only valid code is 0.
        /// </summary>
        public const int PCI7062A_DIODE_INPUT_N0_2V = 0x00000000;

        /// <summary>
        /// Codes for PCI7062A_SetDeviceDigits; the digit count falls as the code rises, 0 being the
        /// 5_12 setting.
        /// </summary>
        public const int PCI7062A_DIGITS_5_12 = 0x00000000;
        public const int PCI7062A_DIGITS_4_12 = 0x00000001;
        public const int PCI7062A_DIGITS_3_12 = 0x00000002;

        /// <summary>
        /// Impedance codes are for PCI7062A_SetDCInputImpedance; the filter speed codes that follow
        /// are for PCI7062A_SetFilterSpeed.
        /// </summary>
        public const int PCI7062A_DC_IMPEDANCE_10M = 0x00000000;
        public const int PCI7062A_DC_IMPEDANCE_20G = 0x00000001;
        public const int PCI7062A_AC_FILTERSPEED_SLOW = 0x00000000;
        public const int PCI7062A_AC_FILTERSPEED_QUICK = 0x00000001;

        /// <summary>
        /// Trigger mode codes go to PCI7062A_SetDevTrigMode and edge direction codes to
        /// PCI7062A_SetDevTrigDir; PCI7062A_SingleTrig takes no code.
        /// </summary>
        public const int PCI7062A_TRIGMODE_AUTO = 0x00000000;
        public const int PCI7062A_TRIGMODE_POST = 0x00000001;
        public const int PCI7062A_TRIGMODE_SINGLE = 0x00000002;
        public const int PCI7062A_TRIGDIR_NEGATIVE = 0x00000000;
        public const int PCI7062A_TRIGDIR_POSITIVE = 0x00000001;
        /// <summary>
        /// Polarity codes are for PCI7062A_SetDevExtOutputPolarity.
        /// </summary>
        public const int PCI7062A_POLARITY_HIGH = 0x00000000;
        public const int PCI7062A_POLARITY_LOW = 0x00000001;

        //---------------------------------------------------------------------
        // Device API
        //---------------------------------------------------------------------
        [DllImport("PCI7062A_32.DLL")]

        public static extern IntPtr PCI7062A_CreateDevice(int DeviceLgcID);

        /// <summary>
        /// Takes a device handle, so the count is queried through a handle that already exists.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_GetDeviceCount(IntPtr hDevice);

        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_ListDeviceDlg(IntPtr hDevice);

        /// <summary>
        /// Once this is called the handle must not be passed to any other call; Program calls it
        /// once, after its measurement loop ends.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_ReleaseDevice(IntPtr hDevice);

        /*F=======================================================================
        * Name:    PCI7062A_SetDeviceFunction
        * Inputs:  IntPtr hDevice - handle of device
        * int lFunction - the measurement function.
        * Outputs: None
        * Return:  Status of Action
        * Description: To set the function of device.
        ========================================================================F*/

        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_SetDeviceFunction(IntPtr hDevice, int lFunction);

        /// <summary>
        /// Takes an index from the range group that matches the function set last, which is why
        /// Program sets the function first.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_SetDeviceInputRange(IntPtr hDevice, int lInputRange);


        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_SetDeviceDigits(IntPtr hDevice, int lDigits);


        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_SetDCInputImpedance(IntPtr hDevice, int lImpedance);

        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_SetFilterSpeed(IntPtr hDevice, int lSpeed);

        /*F=======================================================================
        * Name:    PCI7062A_SetDevTrigMode
        * Inputs:  IntPtr hDevice - handle of device
        * int lTrigMode - Trig Mode.
        * Outputs: None
        * Return:  Status of Action
        * Description: To set the Trig Mode of device.
        ========================================================================F*/

        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_SetDevTrigMode(IntPtr hDevice, int lTrigMode);


        /*F=======================================================================
        * Name:   PCI7062A_SingleTrig
        * Inputs:  IntPtr hDevice - handle of device
        * Outputs: None
        * Return:  Status of Action
        * Description: To perform a single Trig of device.
        ========================================================================F*/

        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_SingleTrig(IntPtr hDevice);

        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_SetDevTrigDir(IntPtr hDevice, int lTrigDir);


        /// <summary>
        /// A C# bool parameter is marshaled by default as a 4-byte Win32 BOOL, so true arrives as
        /// nonzero.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_EnableDevExtOutput(IntPtr hDevice, bool bEnable);


        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_SetDevExtOutputPolarity(IntPtr hDevice, int lPolarity);


        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_SetExtOutputPulseWidth(IntPtr hDevice, int lPulseWidth);

        /// <summary>
        /// The driver writes the ready flag through the ref pointer, again as a 4-byte BOOL;
        /// Program polls this until it reads true before calling PCI7062A_ReadDeviceValue.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_GetDeviceSts(IntPtr hDevice, ref bool pbStatus);

        /// <summary>
        /// Returns the raw integer sample through the ref parameter, whereas
        /// PCI7062A_ReadDeviceValue below returns a double that Program prints in nF or uF
        /// depending on the capacitance range.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_ReadDeviceData(IntPtr hDevice, ref int plADData);

        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_ReadDeviceValue(IntPtr hDevice, ref double pdValue);

        /// <summary>
        /// The three counter reads each fill a uint through a ref pointer and keep the int return
        /// for the status.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_ReadBaseFreCNT(IntPtr hDevice, ref uint pluBaseFreCNTValue);

        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_ReadMeasFreCNT(IntPtr hDevice, ref uint pluMeasFreCNTValue);

        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_ReadMeasRatioCNT(IntPtr hDevice, ref uint pluMeasRatioCNTValue);

        /// <summary>
        /// Calibration data is addressed by function, input range and calibration mode, so the same
        /// lInputRange index names different ranges under different functions.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_WriteCalibrationData(IntPtr hDevice, int lFunction, int lInputRange, int lCalMode, int lCalData);

        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_ReadCalibrationData(IntPtr hDevice, int lFunction, int lInputRange, int lCalMode, ref int plCalData);

        /// <summary>
        /// AC voltage frequency gains are addressed by input range alone, with no function
        /// argument.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]

        public static extern int PCI7062A_WriteACVFreGainsData(IntPtr hDevice, int lInputRange, int lFreGains);

        [DllImport("PCI7062A_32.DLL")]
        public static extern int PCI7062A_ReadACVFreGainsData(IntPtr hDevice, int lInputRange, ref int plFreGains);

        /// <summary>
        /// A long[] is passed as a pointer to its first element, and C# long is 64 bits wide; the
        /// caller supplies an array large enough for whatever the driver writes.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]
        
        public static extern int PCI7062A_GetDeviceBar(IntPtr hDevice, long[] pbPCIBar);

        /// <summary>
        /// Register access takes a base linear address plus a byte offset; the Byte, Word and ULong
        /// variants differ only in the width of the value, 8, 16 or 32 bits.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]
        
        public static extern int PCI7062A_WriteRegisterByte(IntPtr hDevice, long pbLinearAddr, uint OffsetBytes, byte Value);

        [DllImport("PCI7062A_32.DLL")]
        
        public static extern int PCI7062A_WriteRegisterWord(IntPtr hDevice, long pbLinearAddr, uint OffsetBytes, ushort Value);

        [DllImport("PCI7062A_32.DLL")]
        
        public static extern int PCI7062A_WriteRegisterULong(IntPtr hDevice, long pbLinearAddr, uint OffsetBytes, uint Value);

        /// <summary>
        /// Unlike the writes, register reads return the value itself instead of a status, so a
        /// failure cannot be told apart from a value read.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]
        public static extern byte PCI7062A_ReadRegisterByte(IntPtr hDevice, long pbLinearAddr, uint OffsetBytes);

        [DllImport("PCI7062A_32.DLL")]
        public static extern short PCI7062A_ReadRegisterWord(IntPtr hDevice, long pbLinearAddr, uint OffsetBytes);

        [DllImport("PCI7062A_32.DLL")]
        public static extern uint PCI7062A_ReadRegisterULong(IntPtr hDevice, long pbLinearAddr, uint OffsetBytes);

        /// <summary>
        /// Port access takes a port address with no offset; the writes return a status.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]
        
        public static extern int PCI7062A_WritePortByte(IntPtr hDevice, long pPort, byte Value);

        [DllImport("PCI7062A_32.DLL")]
        
        public static extern int PCI7062A_WritePortWord(IntPtr hDevice, long pPort, ushort Value);

        [DllImport("PCI7062A_32.DLL")]
        
        public static extern int PCI7062A_WritePortULong(IntPtr hDevice, long pPort, uint Value);

        /// <summary>
        /// Port reads also return the value directly, with no status.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]
        
        public static extern byte PCI7062A_ReadPortByte(IntPtr hDevice, long pPort);

        [DllImport("PCI7062A_32.DLL")]
        
        public static extern ushort PCI7062A_ReadPortWord(IntPtr hDevice, long pPort);

        [DllImport("PCI7062A_32.DLL")]
        
        public static extern uint PCI7062A_ReadPortULong(IntPtr hDevice, long pPort);

        /// <summary>
        /// Returns an int here, while PCI7062A_ReleaseSystemEvent takes an IntPtr; neither is used
        /// by Program.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]
        
        public static extern int PCI7062A_CreateSystemEvent();

        [DllImport("PCI7062A_32.DLL")]
        public static extern int PCI7062A_ReleaseSystemEvent(IntPtr hEvent);


    }
}
