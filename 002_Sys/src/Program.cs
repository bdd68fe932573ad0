/*
 * Reads AC current from the device with logical ID 0 in a console loop: the operator picks a
 * range, the program polls until a reading is ready, prints it in mA, and repeats until ESC or a
 * failure. The handle is opened once before the loop and released once after it.
 */
using System;

namespace Sys
{
    class Program
    {
        /// <summary>
        /// Waits for one keystroke from the C runtime and returns its code without echoing it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
        public static extern int _getch();

        /// <summary>
        /// Returns nonzero when a keystroke is waiting and leaves it unread, so polling with it
        /// does not block.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("msvcrt.dll")]
        public static extern int _kbhit();

        /// <summary>
        /// Loops until the operator enters 0, 1 or 2, which line up with the
        /// PCI7062A_ACI_INPUT_N0_* values. Non-numeric text or an empty line shows the menu
        /// again; the end of input converts to 0.
        /// </summary>
        static int SelectInputRange()
        {
            while (true)
            {
                Console.WriteLine("");
                Console.WriteLine("0. 20mA");
                Console.WriteLine("1. 200mA");
                Console.WriteLine("2. 1A");
                Console.WriteLine("Please Select Input Range[0-2]:");
                if (!int.TryParse(Console.ReadLine() ?? "0", out int InputRange)) continue;
                if (InputRange >= 0 && InputRange <= 2)
                {
                    return InputRange;
                }
            }
        }

        static void Main(string[] args)
        {
            IntPtr hDevice;
            int DeviceLgcID = 0;
            hDevice = PCI7062A.PCI7062A_CreateDevice(DeviceLgcID);

            // On this path no handle was created, so nothing is released.
            if (hDevice == (IntPtr)(-1))
            {
                Console.WriteLine("Create Device Error...");
                _getch();
            }
            else
            {
                // The function is set once; only the range changes on each pass, and
                // SelectInputRange's 0-2 matches the ACI range codes.
                PCI7062A.PCI7062A_SetDeviceFunction(hDevice, PCI7062A.PCI7062A_FUNCTIONG_ACI);
                int InputRange;
                // bSend is never reset, so the wait message prints at most once per run, not once
                // per reading.
                bool bSend = true;
                while (true)
                {
                    InputRange = SelectInputRange();
                    PCI7062A.PCI7062A_SetDeviceInputRange(hDevice, InputRange);
                    bool bSts = false;
                    // Polls without any delay and stops in one of three ways: the status call
                    // fails, the status turns true, or a key is pressed.
                    while (true)
                    {
                        if (PCI7062A.PCI7062A_GetDeviceSts(hDevice, ref bSts) != 0)
                        {
                            Console.WriteLine("PCI7062A_GetDeviceSts fail");
                            _getch();
                            break;
                        }

                        if (bSts) //Excute finish
                        {
                            break;
                        }
                        else
                        {
                            if (bSend)
                            {
                                Console.WriteLine("请等待，您可以按任意键退出，但请不要直接关闭窗口强制退出...");
                                bSend = false;
                            }

                            if (_kbhit() != 0) //Mandatory exit
                            {
                                break;
                            }
                        }
                    }

                    // bSts is true only when the wait ended by completion; a status failure or a
                    // key press leaves it false and ends the outer loop.
                    if (bSts)
                    {
                        double dValue = 0.0;
                        if (PCI7062A.PCI7062A_ReadDeviceValue(hDevice, ref dValue) != 0)
                        {
                            Console.WriteLine("PCI7062A_ReadDeviceData fail");
                            _getch();
                            break;
                        }

                        // "0.###" keeps up to three decimals and drops trailing zeros, so 12.34567
                        // prints as 12.346 and 5.0 prints as 5.
                        Console.WriteLine("{0} mA", dValue.ToString("0.###"));
                        Console.WriteLine("Press ESC to quit");
                        int ch = _getch();
                        // 27 is the ESC key code; any other key returns to the range menu for a
                        // new reading.
                        if (ch == 27) //ESC
                        {
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // Every break from the outer loop ends up here, so a created handle is released
                // exactly once.
                PCI7062A.PCI7062A_ReleaseDevice(hDevice);
            }
        }
    }
}
