/*
 * Gives managed code the integer codes and native entry points of the PCI7062A_64.DLL driver. A
 * caller gets a handle from PCI7062A_CreateDevice, passes it to the other device calls, and gives
 * it back with PCI7062A_ReleaseDevice. The program in this document sets a function code, then a
 * range code from that function's group, polls PCI7062A_GetDeviceSts until it reports true, and
 * then reads the result with PCI7062A_ReadDeviceValue. That program treats an int return of 0 as
 * success and any other value as failure. The class keeps no state of its own; device state lives
 * behind the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace Sys
{
    /// <summary>
    /// Holds only constants and static extern methods, so it is used through the type name and no
    /// instance is needed.
    /// </summary>
    public class PCI7062A
    {
        /// <summary>
        /// Function codes for PCI7062A_SetDeviceFunction; the same values fit the lFunction
        /// argument of the calibration calls.
        /// </summary>
        public const int PCI7062A_FUNCTIONG_DCV = 0;    //DCV
        public const int PCI7062A_FUNCTIONG_ACV = 1;    //ACV
        public const int PCI7062A_FUNCTIONG_DCI = 2;    //DCI
        public const int PCI7062A_FUNCTIONG_ACI = 3;    //ACI
        public const int PCI7062A_FUNCTIONG_2W = 4;     //2W
        public const int PCI7062A_FUNCTIONG_4W = 5;     //4W
        public const int PCI7062A_FUNCTIONG_FRE = 6;    //FRE
        public const int PCI7062A_FUNCTIONG_CAP = 7;    //CAP
        public const int PCI7062A_FUNCTIONG_DIODE = 8;  //DIODE
        public const int PCI7062A_FUNCTIONG_ONOFF = 9;  //ON-OFF

        /// <summary>
        /// Each range group is numbered from 0 within its own function, so a range code is read
        /// against the selected function: 2 is 20000mv under DCV but 200mA under DCI, and 0 is 20mA
        /// under ACI but 2mA under DCI.
        /// </summary>
        public const int PCI7062A_DCV_INPUT_N0_200MV = 0;       //200mv         DCV
        public const int PCI7062A_DCV_INPUT_N0_2000MV = 1;      //2000mv        DCV
        public const int PCI7062A_DCV_INPUT_N0_20000MV = 2;     //20000mv       DCV
        public const int PCI7062A_DCV_INPUT_N0_200000MV = 3;    //200000mv      DCV
        public const int PCI7062A_DCV_INPUT_N0_3000000MV = 4;   //3000000mv     DCV

        public const int PCI7062A_ACV_INPUT_N0_200MV = 0;       //200mv         ACV
        public const int PCI7062A_ACV_INPUT_N0_2000MV = 1;      //2000mv        ACV
        public const int PCI7062A_ACV_INPUT_N0_20000MV = 2;     //20000mv       ACV
        public const int PCI7062A_ACV_INPUT_N0_200000MV = 3;    //200000mv      ACV
        public const int PCI7062A_ACV_INPUT_N0_300000MV = 4;    //300000mv      ACV

        public const int PCI7062A_DCI_INPUT_N0_2MA = 0;     //2mA           DCI
        public const int PCI7062A_DCI_INPUT_N0_20MA = 1;    //20mA          DCI
        public const int PCI7062A_DCI_INPUT_N0_200MA = 2;   //200mA         DCI
        public const int PCI7062A_DCI_INPUT_N0_1A = 3;      //1A            DCI

        public const int PCI7062A_ACI_INPUT_N0_20MA = 0;    //20mA          ACI
        public const int PCI7062A_ACI_INPUT_N0_200MA = 1;   //200mA         ACI
        public const int PCI7062A_ACI_INPUT_N0_1A = 2;      //1A            ACI

        /// <summary>
        /// The 2W and 4W groups use identical codes 0-6 with identical labels, so a range value
        /// picked for one maps to the same label in the other.
        /// </summary>
        public const int PCI7062A_2W_INPUT_N0_P200 = 0;     //200ohm		2W
        public const int PCI7062A_2W_INPUT_N0_P2K = 1;      //2k			2W	
        public const int PCI7062A_2W_INPUT_N0_P20K = 2;     //20k			2W	
        public const int PCI7062A_2W_INPUT_N0_P200K = 3;    //200k			2W
        public const int PCI7062A_2W_INPUT_N0_P1M = 4;      //1M			2W
        public const int PCI7062A_2W_INPUT_N0_P10M = 5;     //10M			2W
        public const int PCI7062A_2W_INPUT_N0_P100M = 6;    //100M          2W

        public const int PCI7062A_4W_INPUT_N0_P200 = 0;     //200ohm		4W
        public const int PCI7062A_4W_INPUT_N0_P2K = 1;      //2k			4W	
        public const int PCI7062A_4W_INPUT_N0_P20K = 2;     //20k			4W	
        public const int PCI7062A_4W_INPUT_N0_P200K = 3;    //200k			4W
        public const int PCI7062A_4W_INPUT_N0_P1M = 4;      //1M			4W
        public const int PCI7062A_4W_INPUT_N0_P10M = 5;     //10M			4W
        public const int PCI7062A_4W_INPUT_N0_P100M = 6;    //100M          4W

        /// <summary>
        /// CAP codes run 0-5; the DIODE group below has the single code 0.
        /// </summary>
        public const int PCI7062A_CAP_INPUT_N0_P2NF = 0;    //2nf           CAP
        public const int PCI7062A_CAP_INPUT_N0_P20NF = 1;   //20nf          CAP
        public const int PCI7062A_CAP_INPUT_N0_P200NF = 2;  //200nf         CAP
        public const int PCI7062A_CAP_INPUT_N0_P2UF = 3;    //2uf           CAP
        public const int PCI7062A_CAP_INPUT_N0_P20UF = 4;   //20uf          CAP
        public const int PCI7062A_CAP_INPUT_N0_P200UF = 5;  //200uf         CAP

        public const int PCI7062A_DIODE_INPUT_N0_2V = 0;    //2v            DIODE

        /// <summary>
        /// Codes for PCI7062A_SetDeviceDigits; a lower code gives more digits, so 0 is 5 1/2 and 2
        /// is 3 1/2.
        /// </summary>
        public const int PCI7062A_DIGITS_5_12 = 0;    // 5 1/2
        public const int PCI7062A_DIGITS_4_12 = 1;    // 4 1/2
        public const int PCI7062A_DIGITS_3_12 = 2;    // 3 1/2

        /// <summary>
        /// Codes for PCI7062A_SetDCInputImpedance.
        /// </summary>
        public const int PCI7062A_DC_IMPEDANCE_10M = 0;    //10M DC Input Impedance  
        public const int PCI7062A_DC_IMPEDANCE_20G = 1;    //20G DC Input Impedance

        /// <summary>
        /// Codes for PCI7062A_SetFilterSpeed.
        /// </summary>
        public const int PCI7062A_AC_FILTERSPEED_SLOW = 0;    //AC Slow Filter Speed  
        public const int PCI7062A_AC_FILTERSPEED_QUICK = 1;    //AC Quick Filter Speed

        /// <summary>
        /// Codes for PCI7062A_SetDevTrigMode.
        /// </summary>
        public const int PCI7062A_TRIGMODE_AUTO = 0;    //Auto Trig
        public const int PCI7062A_TRIGMODE_POST = 1;    //Post Trig
        public const int PCI7062A_TRIGMODE_SINGLE = 2;    //Single Trig

        /// <summary>
        /// Codes for PCI7062A_SetDevTrigDir.
        /// </summary>
        public const int PCI7062A_TRIGDIR_NEGATIVE = 0;    //Negative Slope(EXT Trig)
        public const int PCI7062A_TRIGDIR_POSITIVE = 1;    //Positive Slope(EXT Trig)

        /// <summary>
        /// Codes for PCI7062A_SetDevExtOutputPolarity.
        /// </summary>
        public const int PCI7062A_POLARITY_HIGH = 0;    //High Active(EXT Trig Output)
        public const int PCI7062A_POLARITY_LOW = 1;    //Low Active(EXT Trig Output)


        /// <summary>
        /// No import sets CharSet or CallingConvention, so platform defaults apply; the DLL is
        /// loaded on the first call, and a missing DLL or entry point surfaces then as
        /// DllNotFoundException or EntryPointNotFoundException, not at startup. The shown program
        /// compares this handle with -1 to detect failure.
        /// </summary>
        [DllImport("PCI7062A_64.DLL")]
        public static extern IntPtr PCI7062A_CreateDevice(int DeviceLgcID);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_GetDeviceCount(IntPtr hDevice);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_ListDeviceDlg(IntPtr hDevice);

        /// <summary>
        /// The shown program calls this once, after its measuring loop ends.
        /// </summary>
        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_ReleaseDevice(IntPtr hDevice);

        /// <summary>
        /// In the shown program this is called once, before any range is chosen.
        /// </summary>
        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_SetDeviceFunction(IntPtr hDevice, int lFunction);

        /// <summary>
        /// The shown program calls this after PCI7062A_SetDeviceFunction, with a code from that
        /// function's range group.
        /// </summary>
        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_SetDeviceInputRange(IntPtr hDevice, int lInputRange);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_SetDeviceDigits(IntPtr hDevice, int lDigits);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_SetDCInputImpedance(IntPtr hDevice, int lImpedance);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_SetFilterSpeed(IntPtr hDevice, int lSpeed);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_SetDevTrigMode(IntPtr hDevice, int lTrigMode);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_SingleTrig(IntPtr hDevice);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_SetDevTrigDir(IntPtr hDevice, int lTrigDir);

        /// <summary>
        /// A C# bool parameter is marshalled by default as a 4-byte Win32 BOOL, with nonzero
        /// meaning true.
        /// </summary>
        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_EnableDevExtOutput(IntPtr hDevice, bool bEnable);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_SetDevExtOutputPolarity(IntPtr hDevice, int lPolarity);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_SetExtOutputPulseWidth(IntPtr hDevice, int lPulseWidth);

        /// <summary>
        /// The native side writes pbStatus through the reference, also as a 4-byte BOOL; the shown
        /// program loops on this until it becomes true and only then reads a value.
        /// </summary>
        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_GetDeviceSts(IntPtr hDevice, ref bool pbStatus);

        /// <summary>
        /// Gives the raw int reading, while PCI7062A_ReadDeviceValue below gives a double; the
        /// shown program uses the double and prints it as mA.
        /// </summary>
        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_ReadDeviceData(IntPtr hDevice, ref int plADData);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_ReadDeviceValue(IntPtr hDevice, ref double pdValue);

        /// <summary>
        /// The three counter reads each fill an unsigned 32-bit value through a ref parameter.
        /// </summary>
        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_ReadBaseFreCNT(IntPtr hDevice, ref uint pluBaseFreCNTValue);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_ReadMeasFreCNT(IntPtr hDevice, ref uint pluMeasFreCNTValue);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_ReadMeasRatioCNT(IntPtr hDevice, ref uint pluMeasRatioCNTValue);

        /// <summary>
        /// A calibration entry is addressed by function code, range code and lCalMode, and the read
        /// call below uses the same three keys.
        /// </summary>
        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_WriteCalibrationData(IntPtr hDevice, int lFunction, int lInputRange, int lCalMode, int lCalData);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_ReadCalibrationData(IntPtr hDevice, int lFunction, int lInputRange, int lCalMode, ref int plCalData);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_WriteACVFreGainsData(IntPtr hDevice, int lInputRange, int lFreGains);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_ReadACVFreGainsData(IntPtr hDevice, int lInputRange, ref int plFreGains);

        /// <summary>
        /// The long[] is passed as a pointer to its first element and the native side writes into
        /// it, so the length is whatever array the caller allocates.
        /// </summary>
        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_GetDeviceBar(IntPtr hDevice, long[] pbPCIBar);

        /// <summary>
        /// Register writes take a 64-bit linear address plus a byte offset, with byte, ushort and
        /// uint for the three widths.
        /// </summary>
        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_WriteRegisterByte(IntPtr hDevice, long pbLinearAddr, uint OffsetBytes, byte Value);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_WriteRegisterWord(IntPtr hDevice, long pbLinearAddr, uint OffsetBytes, ushort Value);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_WriteRegisterULong(IntPtr hDevice, long pbLinearAddr, uint OffsetBytes, uint Value);

        [DllImport("PCI7062A_64.DLL")]
        public static extern byte PCI7062A_ReadRegisterByte(IntPtr hDevice, long pbLinearAddr, uint OffsetBytes);

        [DllImport("PCI7062A_64.DLL")]
        public static extern short PCI7062A_ReadRegisterWord(IntPtr hDevice, long pbLinearAddr, uint OffsetBytes);

        [DllImport("PCI7062A_64.DLL")]
        public static extern uint PCI7062A_ReadRegisterULong(IntPtr hDevice, long pbLinearAddr, uint OffsetBytes);

        /// <summary>
        /// Port calls take the port as a single long, with no separate offset.
        /// </summary>
        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_WritePortByte(IntPtr hDevice, long pPort, byte Value);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_WritePortWord(IntPtr hDevice, long pPort, ushort Value);

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_WritePortULong(IntPtr hDevice, long pPort, uint Value);

        [DllImport("PCI7062A_64.DLL")]
        public static extern byte PCI7062A_ReadPortByte(IntPtr hDevice, long pPort);

        [DllImport("PCI7062A_64.DLL")]
        public static extern ushort PCI7062A_ReadPortWord(IntPtr hDevice, long pPort);

        [DllImport("PCI7062A_64.DLL")]
        public static extern uint PCI7062A_ReadPortULong(IntPtr hDevice, long pPort);

        /// <summary>
        /// Takes no device handle, unlike the calls above.
        /// </summary>
        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_CreateSystemEvent();

        [DllImport("PCI7062A_64.DLL")]
        public static extern int PCI7062A_ReleaseSystemEvent(IntPtr hEvent);
    }
}
