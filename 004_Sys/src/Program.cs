/*
 * Drives a PCI7062A measurement card from the console through a native library, taking resistance
 * readings in 2-wire or 4-wire mode. PCI7062A holds the numeric codes and the P/Invoke
 * declarations. Program opens logical device 0, asks for a function and an input range, and writes
 * both to the device. It then polls the device status until it reads true, reads one value and
 * prints it with a unit that depends on the range. Each reading waits for a key press, two ESC
 * presses in a row end the session, and the device handle is released at the end.
 */
using System;
using System.Runtime.InteropServices;

namespace Sys
{
    /// <summary>
    /// Static wrapper around PCI7062A_32.DLL. The constants are the integer codes that the setter
    /// functions take. Apart from device creation and the two system-event functions, every extern
    /// entry point takes the handle returned by PCI7062A_CreateDevice.
    /// </summary>
    public class PCI7062A
    {
        /// <summary>
        /// Function codes for PCI7062A_SetDeviceFunction, numbered 0 to 9. Main picks 4 or 5 by
        /// adding its menu choice to PCI7062A_FUNCTIONG_2W.
        /// </summary>
        public const int PCI7062A_FUNCTIONG_DCV = 0;	    /*DCV */
        public const int PCI7062A_FUNCTIONG_ACV = 1;    	/*ACV */
        public const int PCI7062A_FUNCTIONG_DCI = 2;	    /*DCI */
        public const int PCI7062A_FUNCTIONG_ACI = 3;	    /*ACI */
        public const int PCI7062A_FUNCTIONG_2W = 4;	    /*2-WE */
        public const int PCI7062A_FUNCTIONG_4W = 5;	    /*4-WE */
        public const int PCI7062A_FUNCTIONG_FRE = 6;	    /*Frequency */
        public const int PCI7062A_FUNCTIONG_CAP = 7;	    /*Capacity */
        public const int PCI7062A_FUNCTIONG_DIODE = 8;	    /*Diode test */
        public const int PCI7062A_FUNCTIONG_ONOFF = 9;	    /*Channel on off */

//DCV Input Ranger
        public const int PCI7062A_DCV_INPUT_N0_200MV = 0;	    /*200mv */
        /// <summary>
        /// Each range group restarts at 0, so a range code only means something together with the
        /// function set before it. For example, 1 is the 2000mV range under DCV but the 2k range
        /// under 2-wire resistance.
        /// </summary>
        public const int PCI7062A_DCV_INPUT_N0_2000MV = 1;	    /*2000mv */
        public const int PCI7062A_DCV_INPUT_N0_20000MV = 2;	    /*20000mv */
        public const int PCI7062A_DCV_INPUT_N0_200000MV = 3;	    /*200000mv */
        public const int PCI7062A_DCV_INPUT_N0_3000000MV = 4;     /*3000000mv */
//ACV Input Ranger
        public const int PCI7062A_ACV_INPUT_N0_200MV = 0;	    /*200mv */
        public const int PCI7062A_ACV_INPUT_N0_2000MV = 1;	    /*2000mv */
        public const int PCI7062A_ACV_INPUT_N0_20000MV = 2;	    /*20000mv */
        public const int PCI7062A_ACV_INPUT_N0_200000MV = 3;	    /*200000mv */
        public const int PCI7062A_ACV_INPUT_N0_300000MV = 4;	    /*300000mv */
//DCI Input Ranger
        public const int PCI7062A_DCI_INPUT_N0_2MA = 0;	    /*2mA */
        public const int PCI7062A_DCI_INPUT_N0_20MA = 1;	    /*20mA */
        public const int PCI7062A_DCI_INPUT_N0_200MA = 2;	    /*200mA */
        public const int PCI7062A_DCI_INPUT_N0_1A = 3;	    /*1A */
//ACI Input Ranger
        public const int PCI7062A_ACI_INPUT_N0_20MA = 0;	    /*20mA */
        public const int PCI7062A_ACI_INPUT_N0_200MA = 1;	    /*200mA */
        public const int PCI7062A_ACI_INPUT_N0_1A = 2;	    /*1A */
//2-WE Input Ranger
        public const int PCI7062A_2W_INPUT_N0_P200 = 0;	    /*200г*/
        /// <summary>
        /// The 2-wire and 4-wire groups share the values 0 to 6. This is why Main can compare a
        /// 4-wire range against 2-wire constants when it picks the display unit.
        /// </summary>
        public const int PCI7062A_2W_INPUT_N0_P2K = 1;	    /*2kг*/
        public const int PCI7062A_2W_INPUT_N0_P20K = 2;	    /*20kг*/
        public const int PCI7062A_2W_INPUT_N0_P200K = 3;	    /*200kг*/
        public const int PCI7062A_2W_INPUT_N0_P1M = 4;	    /*1Mг*/
        public const int PCI7062A_2W_INPUT_N0_P10M = 5;	    /*10Mг*/
        public const int PCI7062A_2W_INPUT_N0_P100M = 6;	    /*100Mг*/
//4-WE Input Ranger
        public const int PCI7062A_4W_INPUT_N0_P200 = 0;	    /*200г*/
        public const int PCI7062A_4W_INPUT_N0_P2K = 1;	    /*2kг*/
        public const int PCI7062A_4W_INPUT_N0_P20K = 2;	    /*20kг*/
        public const int PCI7062A_4W_INPUT_N0_P200K = 3;	    /*200kг*/
        public const int PCI7062A_4W_INPUT_N0_P1M = 4;	    /*1Mг*/
        public const int PCI7062A_4W_INPUT_N0_P10M = 5;	    /*10Mг*/
        public const int PCI7062A_4W_INPUT_N0_P100M = 6;	    /*100Mг*/
//CAP Input Ranger
        public const int PCI7062A_CAP_INPUT_N0_P2NF = 0;	    /*2nF */
        public const int PCI7062A_CAP_INPUT_N0_P20NF = 1;	    /*20nF */
        public const int PCI7062A_CAP_INPUT_N0_P200NF = 2;	    /*200nF */
        public const int PCI7062A_CAP_INPUT_N0_P2UF = 3;	    /*2uF */
        public const int PCI7062A_CAP_INPUT_N0_P20UF = 4;	    /*20uF */
        public const int PCI7062A_CAP_INPUT_N0_P200UF = 5;	    /*200uF */
//Diode test Input Ranger
        public const int PCI7062A_DIODE_INPUT_N0_2V = 0;	    /*2V */

//Device digits setting
        public const int PCI7062A_DIGITS_5_12 = 0;	    /*5+1/2 digits */
        /// <summary>
        /// The digits, impedance, filter-speed, trigger and polarity settings are each small
        /// zero-based codes, passed unchanged as Int32 to their own setter.
        /// </summary>
        public const int PCI7062A_DIGITS_4_12 = 1;	    /*4+1/2 digits */
        public const int PCI7062A_DIGITS_3_12 = 2;	    /*3+1/2 digits*/

//DC input impedance setting
        public const int PCI7062A_DC_IMPEDANCE_10M = 0;	//10Mг DCI/DCV Input Impedance 
        public const int PCI7062A_DC_IMPEDANCE_20G = 1;	//20Gг DCI/DCV Input Impedance 

//AC fileter setting
        public const int PCI7062A_AC_FILTERSPEED_SLOW = 0;	//slow filter speed 
        public const int PCI7062A_AC_FILTERSPEED_QUICK = 1;	//quick filter speed 

//Device trigger mode
        public const int PCI7062A_TRIGMODE_AUTO = 0;	//Auto trigger mode       
        public const int PCI7062A_TRIGMODE_POST = 1;	//Postpone trigger mode    
        public const int PCI7062A_TRIGMODE_SINGLE = 2;	//Single trigger mode    

//Device trigger direction
        public const int PCI7062A_TRIGDIR_NEGATIVE = 0;	//Negative edge Trigger 
        public const int PCI7062A_TRIGDIR_POSITIVE = 1;	//Positive edge Trigger 

//External output polarity settting
        public const int PCI7062A_POLARITY_HIGH = 0;	//High plus of external output 
        public const int PCI7062A_POLARITY_LOW = 1;	//Low plus of external output 

//Function declare
        [DllImport("PCI7062A_32.DLL")]
        public static extern IntPtr PCI7062A_CreateDevice(int DeviceLgcID);
        /// <summary>
        /// Main calls PCI7062A_ReleaseDevice once, after its reading session, on the handle it
        /// created.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]
        public static extern Int32 PCI7062A_GetDeviceCount(IntPtr hDevice);
        [DllImport("PCI7062A_32.DLL")]
        public static extern Int32 PCI7062A_ListDeviceDlg(IntPtr hDevice);
        [DllImport("PCI7062A_32.DLL")]
        public static extern Int32 PCI7062A_ReleaseDevice(IntPtr hDevice);

        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_SetDeviceFunction(IntPtr hDevice, Int32 lFunction);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_SetDeviceInputRange(IntPtr hDevice, Int32 lInputRange);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_SetDeviceDigits(IntPtr hDevice, Int32 lDigits);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_SetDCInputImpedance(IntPtr hDevice, Int32 lImpedance);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_SetFilterSpeed(IntPtr hDevice, Int32 lSpeed);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_SetDevTrigMode(IntPtr hDevice, Int32 lTrigMode);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_SingleTrig(IntPtr hDevice);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_SetDevTrigDir(IntPtr hDevice, Int32 lTrigDir);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_EnableDevExtOutput(IntPtr hDevice, System.Boolean bEnable);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_SetDevExtOutputPolarity(IntPtr hDevice, Int32 lPolarity);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_SetExtOutputPulseWidth(IntPtr hDevice, Int32 lPulseWidth);
        /// <summary>
        /// The status comes back through the ref Boolean. Main treats a nonzero return as a failed
        /// call and a true status as a reading being ready.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_GetDeviceSts(IntPtr hDevice, ref System.Boolean pbStatus);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_ReadDeviceData(IntPtr hDevice, ref Int32 plADData);
        /// <summary>
        /// The reading comes back through the ref double. Main prints it with a unit chosen from
        /// the selected range.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_ReadDeviceValue(IntPtr hDevice, ref double pdValue);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_ReadBaseFreCNT(IntPtr hDevice, ref UInt32 pluBaseFreCNTValue);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_ReadMeasFreCNT(IntPtr hDevice, ref UInt32 pluMeasFreCNTValue);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_ReadMeasRatioCNT(IntPtr hDevice, ref UInt32 pluMeasRatioCNTValue);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_WriteCalibrationData(IntPtr hDevice, Int32 lFunction, Int32 lInputRange, Int32 lCalMode, Int32 lCalData);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_ReadCalibrationData(IntPtr hDevice, Int32 lFunction, Int32 lInputRange, Int32 lCalMode, ref Int32 plCalData);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_WriteACVFreGainsData(IntPtr hDevice, Int32 lInputRange, Int32 lFreGains);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_ReadACVFreGainsData(IntPtr hDevice, Int32 lInputRange, ref Int32 plFreGains);

//Plug and Pray
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_GetDeviceBar(IntPtr hDevice, Int64[] pbPCIBar);
        /// <summary>
        /// Register access takes a linear address as Int64 plus a byte offset, in byte, 16-bit and
        /// 32-bit widths. The read forms return the value read instead of a status code.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_WriteRegisterByte(IntPtr hDevice, Int64 pbLinearAddr, UInt32 OffsetBytes, Byte Value);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_WriteRegisterWord(IntPtr hDevice, Int64 pbLinearAddr, UInt32 OffsetBytes, UInt16 Value);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_WriteRegisterULong(IntPtr hDevice, Int64 pbLinearAddr, UInt32 OffsetBytes, UInt32 Value);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Byte PCI7062A_ReadRegisterByte(IntPtr hDevice, Int64 pbLinearAddr, UInt32 OffsetBytes);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int16 PCI7062A_ReadRegisterWord(IntPtr hDevice, Int64 pbLinearAddr, UInt32 OffsetBytes);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern UInt32 PCI7062A_ReadRegisterULong(IntPtr hDevice, Int64 pbLinearAddr, UInt32 OffsetBytes);

        /// <summary>
        /// The port variants address a port by Int64. Like the register reads, they return the
        /// value read rather than a status.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_WritePortByte(IntPtr hDevice, Int64 pPort, Byte Value);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_WritePortWord(IntPtr hDevice, Int64 pPort, UInt16 Value);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_WritePortULong(IntPtr hDevice, Int64 pPort, UInt32 Value);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Byte PCI7062A_ReadPortByte(IntPtr hDevice, Int64 pPort);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern UInt16 PCI7062A_ReadPortWord(IntPtr hDevice, Int64 pPort);
        [DllImport("PCI7062A_32.DLL")]  
        public static extern UInt32 PCI7062A_ReadPortULong(IntPtr hDevice, Int64 pPort);

        /// <summary>
        /// The event functions take no device handle.
        /// </summary>
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_CreateSystemEvent();
        [DllImport("PCI7062A_32.DLL")]  
        public static extern Int32 PCI7062A_ReleaseSystemEvent(IntPtr hEvent);
    }
    /// <summary>
    /// Console front end; all device state lives in the handle and the locals of Main.
    /// </summary>
    class Program
    {
        /// <summary>
        /// _getch from the C runtime blocks for one key without echoing it. Main uses it to pause
        /// after errors and to read the ESC choice.
        /// </summary>
        [DllImport("msvcrt.dll")]
        public static extern int _getch();
        /// <summary>
        /// _kbhit returns nonzero when a key is waiting, which lets the status poll stop without
        /// blocking.
        /// </summary>
        [DllImport("msvcrt.dll")]
        public static extern int _kbhit();
        /// <summary>
        /// Prints the seven resistance ranges and repeats until the user enters an integer from 0
        /// to 6. That number is returned unchanged as the range code, since the menu numbering
        /// matches the 2-wire and 4-wire range constants.
        /// </summary>
        private static Int32 SelectInputRange()
        {
            while (true)
            {
                Console.WriteLine("");
                Console.WriteLine("0. 200Ω");
                Console.WriteLine("1. 2KΩ");
                Console.WriteLine("2. 20KΩ");
                Console.WriteLine("3. 200KΩ");
                Console.WriteLine("4. 1MΩ");
                Console.WriteLine("5. 10MΩ");
                Console.WriteLine("6. 100MΩ");
                Console.WriteLine("Please Select Input Range[0-6]:");
                Int32 lSelect;
                // A null line, as at end of input, becomes "0" and so selects range 0. Text that
                // is not an integer, or a number outside 0 to 6, redraws the menu.
                if (!Int32.TryParse(Console.ReadLine() ?? "0", out lSelect)) continue;
                if (lSelect >= 0 && lSelect <= 6)
                {
                    return lSelect;
                }
            }
        }
        /// <summary>
        /// Opens device 0, configures function and range, then loops over readings. The outer loop
        /// runs again only when the user answers the second ESC prompt with another key.
        /// </summary>
        static void Main(string[] args)
        {
            IntPtr hDevice;
            Int32 lExitKey;
            Boolean bStatus = false;
            double dValue = 0;
            Boolean conWaiting = true;
            Boolean bQuit = false;
            // These starting values are replaced before use: lSelect by the menu parse and
            // lInputRange by SelectInputRange.
            Int32 lInputRange = PCI7062A.PCI7062A_DCV_INPUT_N0_200MV;
            Int32 lSelect = PCI7062A.PCI7062A_FUNCTIONG_DCV;
            Int32 lDevNum = 0;

            // Logical device number 0 selects the first card.
            lDevNum = 0; //设置第一块设备

            hDevice = PCI7062A.PCI7062A_CreateDevice(lDevNum);
            // IntPtr.Zero - 1 is the handle value -1, which is taken as creation failure. The
            // program then waits for a key and returns without a release call.
            if (hDevice == IntPtr.Zero - 1)
            {
                Console.WriteLine("Create Device Error...");
                _getch();
                return;
            }
            // bQuit is set true once the device is configured, so this loop repeats only when the
            // reading loop clears it again.
            while (!bQuit)
            {
                Console.WriteLine("0. 2线电阻档");
                Console.WriteLine("1. 4线电阻档");
                Console.WriteLine("Please Select Input Function[0-1]:");
                // Uses the same parse rule as SelectInputRange: null input becomes 0, and
                // non-numeric input repeats the prompt.
                if (!Int32.TryParse(Console.ReadLine() ?? "0", out lSelect)) continue;
                if (lSelect < 0 || lSelect > 1)
                {
                    continue;
                }
                else
                {
                    // Menu choice 0 or 1 plus PCI7062A_FUNCTIONG_2W (4) gives function 4 for
                    // 2-wire or 5 for 4-wire resistance. Both match the resistance range menu that
                    // follows. The setter's return value is not examined.
                    lSelect += PCI7062A.PCI7062A_FUNCTIONG_2W; /*注意测量功能必须要与后面设置的量程配合。*/
                    //                      设置功能为前四项为电压电流测量，后两项为电阻测量。 
                    PCI7062A.PCI7062A_SetDeviceFunction(hDevice, lSelect);
                }
                // The range is written after the function because a range code only has meaning
                // under the function already chosen.
                lInputRange = SelectInputRange();
                PCI7062A.PCI7062A_SetDeviceInputRange(hDevice, lInputRange);
                // Setting bQuit here means any exit from the reading loop ends the program, unless
                // the second ESC prompt is answered with a key other than ESC.
                bQuit = true;
                while (true)
                {
                    Boolean bReady = false;
                    // Polls the status until it turns true. A failed status call or a waiting key
                    // leaves this loop with bReady still false.
                    while (true)
                    {

                        if (PCI7062A.PCI7062A_GetDeviceSts(hDevice, ref bStatus) != 0)
                        {
                            Console.WriteLine("PCI7062A_GetDeviceSts fail");
                            _getch();
                            break;
                        }
                        if (bStatus == true)
                        {
                            bReady = true;
                            break;
                        }
                        else
                        {
                            // conWaiting is never set back to true, so the waiting message appears
                            // at most once per run, even across later readings and restarts.
                            if (conWaiting == true)
                            {
                                Console.WriteLine("请等待，您可以按任意键退出，但请不要直接关闭窗口强制退出...");
                                conWaiting = false;
                            }
                            // A waiting key ends the poll without taking a reading.
                            if (_kbhit() != 0)
                                break;
                        }

                    }
                    // Without a ready status the reading loop ends, and because bQuit is still
                    // true, so does the program.
                    if (!bReady) break;
                    // A failed read prints a message and waits for a key. Control then reaches the
                    // break below, which ends the program.
                    if (PCI7062A.PCI7062A_ReadDeviceValue(hDevice, ref dValue) != 0)
                    {
                        Console.WriteLine("PCI7062A_ReadDeviceValue fail");
                        _getch();
                    }
                    else
                    {
                        // The unit follows the range code: 0 (200) prints ohms, 1 to 3 (2k to
                        // 200k) print kilo-ohms, and 4 to 6 (1M to 100M) print mega-ohms. With
                        // range 2 and a returned value of 12.3456, the line reads "12.346 KΩ",
                        // because "0.###" keeps at most three decimals.
                        if (lInputRange < PCI7062A.PCI7062A_2W_INPUT_N0_P2K) Console.WriteLine("{0} Ω", dValue.ToString("0.###"));
                        else if (lInputRange < PCI7062A.PCI7062A_2W_INPUT_N0_P1M) Console.WriteLine("{0} KΩ", dValue.ToString("0.###"));
                        else Console.WriteLine("{0} MΩ", dValue.ToString("0.###"));
                        Console.WriteLine("Press ESC to quit");
                        lExitKey = _getch();
                        // Any key other than ESC (0x1B) takes another reading with the same
                        // settings, going back through the status poll.
                        if (lExitKey != 0x1B) continue;
                        // A first ESC asks again. A second ESC leaves bQuit true and ends the
                        // program, while any other key clears it so the outer loop restarts at the
                        // function menu.
                        Console.WriteLine("Press ESC to quit");
                        lExitKey = _getch();
                        if (lExitKey != 0x1B) bQuit = false;
                    }
                    // Reached after a failed read or after the ESC prompts; it always leaves the
                    // reading loop.
                    break;
                }
            }
            // Every path that created the device successfully reaches this single release.
            PCI7062A.PCI7062A_ReleaseDevice(hDevice);
        }
    }
}
