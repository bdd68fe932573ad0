/*
 * Gives managed code access to PCI7062A_32.DLL through integer option codes and static P/Invoke
 * entry points, with no fields besides constants. The codes cover function, input range, digits,
 * DC impedance, AC filter speed, trigger mode, trigger direction and EXTOUT polarity. A caller
 * gets a handle from PCI7062A_CreateDevice, passes it first to every per-device call, and finally
 * gives it to PCI7062A_ReleaseDevice. Program follows this order: it sets a function code, then a
 * range index, then polls status before reading a value. The codes are plain ints rather than
 * enums, so nothing checks that a range code belongs to the function that is set.
 */
using System;
using System.Runtime.InteropServices;

namespace Sys
{
    /// <summary>
    /// Every extern here uses the DllImport defaults: the platform's default calling convention,
    /// each bool marshaled as a 4-byte Win32 BOOL, and each ref argument passed as a pointer the
    /// native side writes its result through. The setup and read calls return an int status, and
    /// Program treats nonzero from GetDeviceSts and ReadDeviceValue as failure. The register and
    /// port readers return the data itself, so their signatures carry no separate status. The shown
    /// code never creates an instance; every member is const or static.
    /// </summary>
    public class PCI7062A
    {
        #region  模式定义
        //功能字
        public const int PCI7062A_FUNCTIONG_DCV = 0;
        /// <summary>
        /// Function codes run from 0 to 9 with no gaps and are the argument to
        /// PCI7062A_SetDeviceFunction; Program passes this ACV code before it chooses an index from
        /// the AC voltage range group.
        /// </summary>
        public const int PCI7062A_FUNCTIONG_ACV = 1;
        public const int PCI7062A_FUNCTIONG_DCI = 2;
        public const int PCI7062A_FUNCTIONG_ACI = 3;
        /// <summary>
        /// The two resistance functions, 2W and 4W, each have their own range group below, and both
        /// groups use the same values 0 to 6.
        /// </summary>
        public const int PCI7062A_FUNCTIONG_2W = 4;
        public const int PCI7062A_FUNCTIONG_4W = 5;
        /// <summary>
        /// FRE has no range group of its own; the frequency counter readers ReadBaseFreCNT,
        /// ReadMeasFreCNT and ReadMeasRatioCNT are the calls named for this mode, and each fills a
        /// uint through ref.
        /// </summary>
        public const int PCI7062A_FUNCTIONG_FRE = 6;
        public const int PCI7062A_FUNCTIONG_CAP = 7;
        public const int PCI7062A_FUNCTIONG_DIODE = 8;
        /// <summary>
        /// ONOFF is the highest function code, 9, and like FRE it has no range group.
        /// </summary>
        public const int PCI7062A_FUNCTIONG_ONOFF = 9;
        //直流电压量程
        public const int PCI7062A_DCV_INPUT_N0_200MV = 0;
        /// <summary>
        /// Every range group restarts at 0, so a bare value names a different range in each group:
        /// 1 is 2000MV for DC voltage, 20MA for DC current and 200MA for AC current. Its meaning
        /// depends on the function code set beforehand.
        /// </summary>
        public const int PCI7062A_DCV_INPUT_N0_2000MV = 1;
        public const int PCI7062A_DCV_INPUT_N0_20000MV = 2;
        public const int PCI7062A_DCV_INPUT_N0_200000MV = 3;
        public const int PCI7062A_DCV_INPUT_N0_3000000MV = 4;
        //交流电压量程
        public const int PCI7062A_ACV_INPUT_N0_200MV = 0;
        /// <summary>
        /// SelectInputRange in Program accepts 0 to 4, the same span as these AC voltage codes.
        /// Program also compares the chosen index with the 2000MV code to pick its display unit:
        /// index 0 prints millivolts and every higher index prints volts.
        /// </summary>
        public const int PCI7062A_ACV_INPUT_N0_2000MV = 1;
        public const int PCI7062A_ACV_INPUT_N0_20000MV = 2;
        public const int PCI7062A_ACV_INPUT_N0_200000MV = 3;
        public const int PCI7062A_ACV_INPUT_N0_300000MV = 4;
        //直流电流量程
        public const int PCI7062A_DCI_INPUT_N0_2MA = 0;
        /// <summary>
        /// DC current has four ranges, 0 to 3, starting at 2MA.
        /// </summary>
        public const int PCI7062A_DCI_INPUT_N0_20MA = 1;
        public const int PCI7062A_DCI_INPUT_N0_200MA = 2;
        public const int PCI7062A_DCI_INPUT_N0_1A = 3;
        //交流电流量程
        public const int PCI7062A_ACI_INPUT_N0_20MA = 0;
        /// <summary>
        /// AC current starts at 20MA and has only three ranges, 0 to 2. For the same index it is
        /// one step higher than DC current: index 2 is 200MA for DC but 1A for AC.
        /// </summary>
        public const int PCI7062A_ACI_INPUT_N0_200MA = 1;
        public const int PCI7062A_ACI_INPUT_N0_1A = 2;
        //二线制电阻量程
        public const int PCI7062A_2W_INPUT_N0_P200 = 0;
        /// <summary>
        /// Resistance ranges go P200, P2K, P20K, P200K and then P1M, P10M, P100M, so indices 5 and
        /// 6 step by ten from 1M rather than from 200K.
        /// </summary>
        public const int PCI7062A_2W_INPUT_N0_P2K = 1;
        public const int PCI7062A_2W_INPUT_N0_P20K = 2;
        public const int PCI7062A_2W_INPUT_N0_P200K = 3;
        public const int PCI7062A_2W_INPUT_N0_P1M = 4;
        public const int PCI7062A_2W_INPUT_N0_P10M = 5;
        public const int PCI7062A_2W_INPUT_N0_P100M = 6;
        //四线制电阻量程
        public const int PCI7062A_4W_INPUT_N0_P200 = 0;
        /// <summary>
        /// The 4W group repeats the 2W values exactly, so one index picks the same nominal range in
        /// both wiring modes.
        /// </summary>
        public const int PCI7062A_4W_INPUT_N0_P2K = 1;
        public const int PCI7062A_4W_INPUT_N0_P20K = 2;
        public const int PCI7062A_4W_INPUT_N0_P200K = 3;
        public const int PCI7062A_4W_INPUT_N0_P1M = 4;
        public const int PCI7062A_4W_INPUT_N0_P10M = 5;
        public const int PCI7062A_4W_INPUT_N0_P100M = 6;
        //电容量程
        public const int PCI7062A_CAP_INPUT_N0_P2NF = 0;
        /// <summary>
        /// Capacitance codes 0 to 5 follow a 2, 20, 200 pattern through nF and then uF; the one
        /// diode range below is also code 0.
        /// </summary>
        public const int PCI7062A_CAP_INPUT_N0_P20NF = 1;
        public const int PCI7062A_CAP_INPUT_N0_P200NF = 2;
        public const int PCI7062A_CAP_INPUT_N0_P2UF = 3;
        public const int PCI7062A_CAP_INPUT_N0_P20UF = 4;
        public const int PCI7062A_CAP_INPUT_N0_P200UF = 5;
        //二极管量程
        public const int PCI7062A_DIODE_INPUT_N0_2V = 0;
        //格数
        public const int PCI7062A_DIGITS_5_12 = 0;
        /// <summary>
        /// Digit codes go downward as the value rises: 0 selects 5_12, 1 selects 4_12 and 2 selects
        /// 3_12. They are passed to PCI7062A_SetDeviceDigits.
        /// </summary>
        public const int PCI7062A_DIGITS_4_12 = 1;
        public const int PCI7062A_DIGITS_3_12 = 2;
        //直流输入档阻抗模式
        public const int PCI7062A_DC_IMPEDANCE_10M = 0;
        /// <summary>
        /// Impedance codes 0 and 1 are the argument to PCI7062A_SetDCInputImpedance, and they are
        /// named only for the DC input functions.
        /// </summary>
        public const int PCI7062A_DC_IMPEDANCE_20G = 1;
        //交流输入档滤波速度
        public const int PCI7062A_AC_FILTERSPEED_SLOW = 0;
        /// <summary>
        /// Filter speed codes 0 and 1 go to PCI7062A_SetFilterSpeed. SLOW is 0, so an int left at
        /// its default value selects it.
        /// </summary>
        public const int PCI7062A_AC_FILTERSPEED_QUICK = 1;
        //测试电压时的触发源
        public const int PCI7062A_TRIGMODE_AUTO = 0;
        /// <summary>
        /// Trigger mode codes go to PCI7062A_SetDevTrigMode. PCI7062A_SingleTrig is the call named
        /// for SINGLE, code 2. Program never sets a trigger mode.
        /// </summary>
        public const int PCI7062A_TRIGMODE_POST = 1;
        public const int PCI7062A_TRIGMODE_SINGLE = 2;
        //外部触发极性
        public const int PCI7062A_TRIGDIR_NEGATIVE = 0;
        /// <summary>
        /// Trigger direction codes are the argument to PCI7062A_SetDevTrigDir; NEGATIVE is 0.
        /// </summary>
        public const int PCI7062A_TRIGDIR_POSITIVE = 1;
        //EXTOUT信号极性
        public const int PCI7062A_POLARITY_HIGH = 0;
        /// <summary>
        /// EXTOUT polarity codes go to PCI7062A_SetDevExtOutputPolarity, with HIGH as 0. The
        /// related calls EnableDevExtOutput and SetExtOutputPulseWidth take a bool and a raw int,
        /// with no named codes.
        /// </summary>
        public const int PCI7062A_POLARITY_LOW = 1;
        #endregion

        #region 函数原型

        //创建设备对象
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern IntPtr PCI7062A_CreateDevice(int      DeviceLgcID);
        //查询设备数量
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_GetDeviceCount(IntPtr hDevice);
        //查询设备
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_ListDeviceDlg(IntPtr hDevice);
        //释放设备
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_ReleaseDevice(IntPtr hDevice);
        //功能配置
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_SetDeviceFunction(IntPtr hDevice,int lFunction);
        //输入量程配置
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_SetDeviceInputRange(IntPtr hDevice,int lInputRange);
        //格数配置
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_SetDeviceDigits(IntPtr hDevice,int lDigits);
        //设置阻抗模式
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_SetDCInputImpedance(IntPtr hDevice,int lImpedance);
        //设置滤波速度
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_SetFilterSpeed(IntPtr hDevice,int lSpeed);
        //触发源设置
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_SetDevTrigMode(IntPtr hDevice,int lTrigMode);
        //单次模式下启动一次测量
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_SingleTrig(IntPtr hDevice);
        //外部触发极性配置
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_SetDevTrigDir(IntPtr hDevice,int lTrigDir);
        //使用外部触发时是否启用EXTOUT信号输出
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_EnableDevExtOutput(IntPtr hDevice, bool bEnable);
        //EXTOUT信号极性配置
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_SetDevExtOutputPolarity(IntPtr hDevice,int lPolarity);
        //EXTOUT信号宽度配置
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_SetExtOutputPulseWidth(IntPtr hDevice,int lPulseWidth);
        //配置查询状态
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_GetDeviceSts(IntPtr hDevice,ref  bool  pbStatus);
        //读取数据
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_ReadDeviceData(IntPtr hDevice, ref  int plADData);
        //读取数据
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_ReadDeviceValue(IntPtr hDevice,ref  double pdValue);
        //在频率模式下读取当前基准频率计数器值
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_ReadBaseFreCNT(IntPtr hDevice,ref  uint pluBaseFreCNTValue);
        //在频率模式下读取当前信号频率计数器值
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_ReadMeasFreCNT(IntPtr hDevice,ref  uint pluMeasFreCNTValue);
        //在频率模式下读取当前使能周期信号计数器值
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_ReadMeasRatioCNT(IntPtr hDevice,ref  uint pluMeasRatioCNTValue);
        //保存指定直流档位校准值
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_WriteCalibrationData(IntPtr hDevice,int  lFunction,int  lInputRange,int lCalMode,int  lCalData);
        //读取指定直流档位校准值
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_ReadCalibrationData(IntPtr hDevice,int  lFunction,int  lInputRange,int lCalMode,ref  int  plCalData);
        //保存指定交流档位校准增益系数
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_WriteACVFreGainsData(IntPtr hDevice,int  lInputRange,int  lFreGains);
        //读取指定交流档位校准增益系数
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_ReadACVFreGainsData(IntPtr hDevice,int  lInputRange,ref  int  plFreGains);
        //读取PCI资源
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_GetDeviceBar(IntPtr hDevice,long[] pbPCIBar);
        //I/O存储器写1字节
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_WriteRegisterByte(IntPtr hDevice,long  pbLinearAddr,uint  OffsetBytes,byte Value);
        //I/O存储器写1字
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_WriteRegisterWord(IntPtr hDevice,long  pbLinearAddr,uint  OffsetBytes,ushort Value);
        //I/O存储器写双字
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_WriteRegisterULong(IntPtr hDevice,long  pbLinearAddr,uint  OffsetBytes,uint  Value);
        //I/O存储器读1字节
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern byte  PCI7062A_ReadRegisterByte(IntPtr hDevice,long  pbLinearAddr,uint  OffsetBytes);
        //I/O存储器读1字
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern short  PCI7062A_ReadRegisterWord(IntPtr  hDevice,long pbLinearAddr,uint OffsetBytes);
        //I/O存储器读双字
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern uint  PCI7062A_ReadRegisterULong(IntPtr hDevice,long pbLinearAddr,uint OffsetBytes);
        //I/O端口写一个字节
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_WritePortByte(IntPtr hDevice, long pPort, byte Value);
        //I/O端口写一个字
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_WritePortWord(IntPtr hDevice, long pPort, ushort Value);
        //I/O端口写两个字
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_WritePortULong(IntPtr hDevice, long pPort, uint Value);
        //I/O端口读一个字节
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern byte  PCI7062A_ReadPortByte(IntPtr hDevice, long pPort);
        //I/O端口读一个字
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern ushort  PCI7062A_ReadPortWord(IntPtr hDevice, long pPort);
        //I/O端口读两个字
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern uint  PCI7062A_ReadPortULong(IntPtr hDevice, long pPort);
        //创建系统事件
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_CreateSystemEvent();
        //释放系统事件
        /*原型*/
        [DllImport("PCI7062A_32.DLL")]
        public static extern int  PCI7062A_ReleaseSystemEvent(IntPtr hEvent);
        #endregion

    }
}
