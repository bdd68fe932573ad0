/*
 * Reads AC voltage from the card with logical ID 0 in a console loop. Main creates the device and
 * sets the AC voltage function once. Each round then asks SelectInputRange for a range index,
 * applies it, polls PCI7062A_GetDeviceSts until it reports ready or a key is pressed, reads one
 * value and prints it in mV or V. ESC ends the loop and any other key starts a new round. Every
 * exit from the loop, including status or read failure, reaches PCI7062A_ReleaseDevice.
 */
using System;
using System.Runtime.InteropServices;

namespace Sys
{
    class Program
    {
        
        //导入标准C库
        [DllImport("msvcrt.dll")]
        public static extern int _kbhit();
        [DllImport("msvcrt.dll")]
        public static extern int _getch();


        private static int SelectInputRange()
        {
            int lInputRange;
            while ( true )
            {
                Console.WriteLine("");
                Console.WriteLine("0. 200mV");
                Console.WriteLine("1. 2000mV");
                Console.WriteLine("2. 20000mV");
                Console.WriteLine("3. 200000mV");
                Console.WriteLine("4. 750000mV");
                Console.WriteLine("Please Select Input Range[0-4]:");
                
                // Text that is not a number, or an empty line, shows the menu again. The end of
                // input converts to 0.
                if ( !int.TryParse(Console.ReadLine() ?? "0", out lInputRange) ) continue;
                // Whole numbers outside 0 to 4, such as 7 or -1, also show the menu again.
                if ( ( lInputRange >= 0 ) && ( lInputRange <= 4 ) )
                {
                    break;
                }
            }
            return lInputRange;
        }
        static void Main(string[] args)
        {
            IntPtr hDevice;
            int DeviceLgcID;
            int key;
            bool bStatus = false;
            double dValue = 0;
            
            // Declared outside both loops, so the waiting message prints at most once per run, not
            // once per round.
            bool bFirst = true;
            int lInputRange = 0;

            DeviceLgcID = 0;

            //创建设备对象
            hDevice = PCI7062A.PCI7062A_CreateDevice(DeviceLgcID);
            // Creation failure shows up as a handle of -1, not zero; this path returns before any
            // release call.
            if ( hDevice == new IntPtr(-1) )
            {
                Console.WriteLine("Create Device Error...");
                _getch();
                return;
            }

            //设置测量功能为AC电压
            PCI7062A.PCI7062A_SetDeviceFunction(hDevice, PCI7062A.PCI7062A_FUNCTIONG_ACV);
            while ( true )
            {
                lInputRange = SelectInputRange();
                PCI7062A.PCI7062A_SetDeviceInputRange(hDevice, lInputRange);
                bool bQuit = false;
                while ( true )
                {
                    // A nonzero return value means the status query failed, which ends the run.
                    if ( PCI7062A.PCI7062A_GetDeviceSts(hDevice, ref bStatus) != 0 )
                    {
                        Console.WriteLine("PCI7062A_GetDeviceSts fail");
                        _getch();
                        bQuit = true;
                        break;
                    }
                    // A true status ends polling and leads to the read. While it stays false, the
                    // loop spins without pausing and checks the keyboard on each pass.
                    if ( bStatus )
                    {
                        break;
                    }
                    if ( bFirst )
                    {
                        Console.WriteLine("请等待，您可以按任意键退出，但请不要直接关闭窗口强制退出...");
                        bFirst = false;
                    }
                    if ( _kbhit() != 0 )
                    {
                        bQuit = true;
                        break;
                    }
                }
                if ( bQuit )
                {
                    break;
                }

                //读取数据
                if ( PCI7062A.PCI7062A_ReadDeviceValue(hDevice, ref dValue) != 0 )
                {
                    Console.WriteLine("PCI7062A_ReadDeviceData fail");
                    _getch();
                    break;
                }

                // Only index 0 is below 2000MV, and it prints the raw value as millivolts:
                // 123.4567 shows as 123.457 mV. Higher indices divide by 1000, so 1500 shows as
                // 1.5 V.
                if ( lInputRange < PCI7062A.PCI7062A_ACV_INPUT_N0_2000MV )
                {
                    Console.WriteLine("{0} mV", dValue.ToString("0.###"));
                }
                else
                {
                    dValue /= 1000;
                    Console.WriteLine("{0} V", dValue.ToString("0.###"));
                }

                Console.WriteLine("Press ESC to quit");
                //如果用户不按ESC键，循环继续
                key = _getch();
                // 0x1B is the ESC code returned by _getch. Any other key goes back to the range
                // menu.
                if ( key != 0x1B )
                {
                    continue;
                }
                else
                {
                    break;
                }
            }

            //释放设备
            PCI7062A.PCI7062A_ReleaseDevice(hDevice);
        }
    }
}
