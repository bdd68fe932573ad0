/*
 * Runs a console loop that measures capacitance through the PCI7062A wrapper. It opens device 0,
 * selects capacitance mode once, then on each pass asks for a range, busy-polls the ready status
 * and prints the value read. After each reading ESC ends the program and any other key returns to
 * the range menu; a status failure, a read failure or a keypress while waiting also ends it. The
 * device handle is released on every exit path after creation succeeded.
 */
using System;
using System.Runtime.InteropServices;


namespace Sys
{
    class Program
    {
        /// <summary>
        /// Blocks until a key is pressed and returns its code without echoing it; used here to
        /// pause after errors and to detect ESC.
        /// </summary>
        [DllImport("msvcrt.dll")]
        public static extern int _getch();

        /// <summary>
        /// Returns nonzero when a keypress is waiting, without removing it from the buffer or
        /// blocking, which lets the wait loop keep polling.
        /// </summary>
        [DllImport("msvcrt.dll")]
        public static extern int _kbhit();

        /// <summary>
        /// Repeats the menu until a number from 0 to 5 is entered; non-numeric input repeats it
        /// too, and the end of input picks 0.
        /// </summary>
        static int SelectInputRange()
        {
            while (true)
            {
                Console.WriteLine("");
                Console.WriteLine("0. 2nF");
                Console.WriteLine("1. 20nF");
                Console.WriteLine("2. 200nF");
                Console.WriteLine("3. 2uF");
                Console.WriteLine("4. 20uF");
                Console.WriteLine("5. 200uF");

                Console.WriteLine("Please Select Input Range[0-5]:");
                if (!int.TryParse(Console.ReadLine() ?? "0", out int InputRange)) continue;
                if (InputRange >= 0 && InputRange <= 5)
                    return InputRange;
            }
        }

        static void Main(string[] args)
        {
            IntPtr DeviceHandle;
            int DeviceLgcID;

            bool bDeviceStatus = false;
            double dDeviceValue = 0.0;
            // Never reset inside the loop, so the wait message prints at most once per run, not
            // once per measurement.
            bool bIsFirst = true;

            int InputRange = 0;

            //选择设备ID
            DeviceLgcID = 0;

            //1.创建设备句柄
            DeviceHandle = PCI7062A.PCI7062A_CreateDevice(DeviceLgcID);
            // Returns early, before any release, since there is no valid handle to free.
            if (DeviceHandle == (IntPtr)(-1))
            {
                Console.WriteLine("Create Device Error...");
                _getch();

            }
            else
            {
                //2.先选择功能 电容测量
                PCI7062A.PCI7062A_SetDeviceFunction(DeviceHandle, PCI7062A.PCI7062A_FUNCTIONG_CAP);

                // Each pass sets a new range, so the user can switch between nF and uF ranges
                // without reopening the device.
                while (true)
                {
                    InputRange = SelectInputRange();
                    
                    //3.设置量程
                    PCI7062A.PCI7062A_SetDeviceInputRange(DeviceHandle, InputRange);
                    // Tells a ready sample apart from the two other ways out of the poll, a status
                    // error or a keypress, so only a ready sample is read.
                    bool bReady = false;
                    // Polls back to back without sleeping, until the driver reports ready, the
                    // status call fails, or a key is pressed.
                    do
                    {
                        //4.检测电容设备采样是否准备好
                        if (PCI7062A.PCI7062A_GetDeviceSts(DeviceHandle, ref bDeviceStatus) != 0)
                        {
                            Console.WriteLine("PCI7062A_GetDeviceSts fail");
                            _getch();

                            //退出检测
                            break;
                        }

                        //5.采样数据已经准备好
                        if (bDeviceStatus == true)
                        {
                            bReady = true;
                            break;
                        }

                        //6.告诉用户耐心等待，数据还没有准备好
                        if (bIsFirst == true)
                        {
                            Console.WriteLine("请等待，您可以按任意键退出，但请不要直接关闭窗口强制退出...");
                            bIsFirst = false;
                        }

                        //7.用户按键后退出采样
                        if (_kbhit() != 0)
                        {
                            break;
                        }

                    } while (true);

                    // A status error or a keypress both leave the outer loop, so the device is
                    // released and the program ends.
                    if (!bReady)
                    {
                        break;
                    }

                    //8.读取采样数据值 窗口范围测试值
                    if (PCI7062A.PCI7062A_ReadDeviceValue(DeviceHandle, ref dDeviceValue) != 0)
                    {
                        Console.WriteLine("PCI7062A_ReadMeasRatioCNT fail");
                        _getch();
                    }
                    else
                    {
                        // Indices 0 to 2 are the nF ranges and 3 to 5 the uF ranges; for example
                        // InputRange 2 (200nF) gives 2 < 3 and prints in nF, while 4 (20uF) prints
                        // in uF.
                        if(InputRange < PCI7062A.PCI7062A_CAP_INPUT_N0_P2UF)
                        {
                            Console.WriteLine("{0} nf",dDeviceValue.ToString("0.###"));
                        }
                        else
                        {
                            Console.WriteLine("{0} uf", dDeviceValue.ToString("0.###"));
                        }
                        Console.WriteLine("Press ESC to quit");
                        int c = _getch();
                        // 27 is the ESC key code; any other key returns to the range menu for
                        // another measurement.
                        if(c != 27)
                        {
                            continue;
                        }
                    }

                    // Reached after ESC or after a failed read, so either one ends the program.
                    break;
                }

                //退出程序，释放电容设备
                PCI7062A.PCI7062A_ReleaseDevice(DeviceHandle);
            }

        }
    }

}
