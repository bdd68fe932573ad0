/*
 * Drives the four console programs through ProgramRun by scripting prompts and answers, then
 * checks the printed values and the card calls recorded in the log. The readings string becomes
 * the readings file, one value per line; null means no card and an empty string means a card that
 * gives no reading. Theories repeat the no-card, no-reading and fault cases for every program in
 * Programs, while facts cover each program's units and menu retries.
 */
using System.Linq;
using Xunit;

namespace Sys.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// The no-reading test checks that this line is printed exactly once.
        /// </summary>
        const string Wait = "请等待，您可以按任意键退出，但请不要直接关闭窗口强制退出...";
        const string Function = "Please Select Input Function[0-1]:";
        const string Quit = "Press ESC to quit";
        /// <summary>
        /// ESC leaves a loop; tests send 'x' as any other key.
        /// </summary>
        const char Esc = '\x1b';

        public static readonly TheoryData<string> Programs = new TheoryData<string> { "001_Sys", "002_Sys", "003_Sys", "004_Sys" };

        /// <summary>
        /// The default arm covers 004_Sys.
        /// </summary>
        static string Range(string program) => program switch
        {
            "001_Sys" => "Please Select Input Range[0-5]:",
            "002_Sys" => "Please Select Input Range[0-2]:",
            "003_Sys" => "Please Select Input Range[0-4]:",
            _ => "Please Select Input Range[0-6]:",
        };

        /// <summary>
        /// 004_Sys asks for a function before the range, so both menus get 0.
        /// </summary>
        static void ChooseFirstRange(ProgramRun run, string program)
        {
            if (program == "004_Sys") run.Answer(Function, "0");
            run.Answer(Range(program), "0");
        }

        [Fact]
        public void CapacitancePrintsNanofaradsThenMicrofarads()
        {
            // The two readings are used in order: 'x' at the quit prompt returns to the range
            // menu, and ESC ends the program. The function is set once and the range once per
            // choice.
            using var run = new ProgramRun("001_Sys", "1.5\n3.25\n");
            run.Answer(Range("001_Sys"), "1");
            run.Expect("1.5 nf");
            run.Key(Quit, 'x');
            run.Answer(Range("001_Sys"), "4");
            run.Expect("3.25 uf");
            run.Key(Quit, Esc);
            run.Finish();
            Assert.Equal(new[] { "CreateDevice 0", "SetDeviceFunction 7", "SetDeviceInputRange 1", "SetDeviceInputRange 4", "ReleaseDevice" }, run.Calls());
        }

        [Fact]
        public void AcCurrentPrintsMilliamperes()
        {
            using var run = new ProgramRun("002_Sys", "12.34567\n");
            run.Answer(Range("002_Sys"), "2");
            // The test expects 12.34567 to be printed with three decimals.
            run.Expect("12.346 mA");
            run.Key(Quit, Esc);
            run.Finish();
            Assert.Equal(new[] { "CreateDevice 0", "SetDeviceFunction 3", "SetDeviceInputRange 2", "ReleaseDevice" }, run.Calls());
        }

        [Fact]
        public void AcVoltagePrintsMillivoltsThenVolts()
        {
            using var run = new ProgramRun("003_Sys", "123.4\n2500\n");
            run.Answer(Range("003_Sys"), "0");
            run.Expect("123.4 mV");
            run.Key(Quit, 'x');
            run.Answer(Range("003_Sys"), "1");
            // The test expects 2500 in range 1 to be printed as 2.5 V.
            run.Expect("2.5 V");
            run.Key(Quit, Esc);
            run.Finish();
            Assert.Equal(new[] { "CreateDevice 0", "SetDeviceFunction 1", "SetDeviceInputRange 0", "SetDeviceInputRange 1", "ReleaseDevice" }, run.Calls());
        }

        [Fact]
        public void ResistancePrintsOhmsTwoWireAndMegohmsFourWire()
        {
            // Function 0 and range 0 print 150.2 Ω; 'x' reads 99 without asking for the range
            // again; ESC then 'x' return to the function menu; function 1 and range 5 print 7.5
            // MΩ; two ESCs end both loops.
            using var run = new ProgramRun("004_Sys", "150.2\n99\n7.5\n");
            ChooseFirstRange(run, "004_Sys");
            run.Expect("150.2 Ω");
            run.Key(Quit, 'x');
            run.Expect("99 Ω");
            run.Key(Quit, Esc);
            run.Key(Quit, 'x');
            run.Answer(Function, "1");
            run.Answer(Range("004_Sys"), "5");
            run.Expect("7.5 MΩ");
            run.Key(Quit, Esc);
            run.Key(Quit, Esc);
            run.Finish();
            Assert.Equal(new[] { "CreateDevice 0", "SetDeviceFunction 4", "SetDeviceInputRange 0", "SetDeviceFunction 5", "SetDeviceInputRange 5", "ReleaseDevice" }, run.Calls());
        }

        [Theory, MemberData(nameof(Programs))]
        public void WithoutCardSaysSoAndEndsOnKey(string program)
        {
            using var run = new ProgramRun(program, null);
            // With no card, only CreateDevice is logged and no ReleaseDevice follows.
            run.Key("Create Device Error...", 'x');
            run.Finish();
            Assert.Equal(new[] { "CreateDevice 0" }, run.Calls());
        }

        [Theory, MemberData(nameof(Programs))]
        public void WithoutReadingWaitsOnceUntilKeyAndReleases(string program)
        {
            using var run = new ProgramRun(program, "");
            ChooseFirstRange(run, program);
            run.Key(Wait, 'x');
            run.Finish();
            // The wait message must not be repeated on each poll.
            Assert.Single(run.Output, Wait);
            Assert.Equal("ReleaseDevice", run.Calls().Last());
        }

        [Theory, MemberData(nameof(Programs))]
        public void DriverFaultIsReportedAndReleases(string program)
        {
            // A reading that is not a number; the test expects a GetDeviceSts failure and a
            // release afterwards.
            using var run = new ProgramRun(program, "no number\n");
            ChooseFirstRange(run, program);
            run.Key("PCI7062A_GetDeviceSts fail", 'x');
            run.Finish();
            Assert.Equal("ReleaseDevice", run.Calls().Last());
        }

        /// <summary>
        /// Each answer is one past the top of that program's range.
        /// </summary>
        [Theory]
        [InlineData("001_Sys", "6")]
        [InlineData("002_Sys", "3")]
        [InlineData("003_Sys", "5")]
        public void RangeBadAnswersAskAgain(string program, string answer)
        {
            using var run = new ProgramRun(program, "");
            run.Answer(Range(program), answer);
            run.Answer(Range(program), "one");
            // An empty answer is rejected too; the final Expect proves the prompt came back a
            // fourth time, and Dispose kills the still-running program.
            run.Answer(Range(program), "");
            run.Expect(Range(program));
            Assert.DoesNotContain(run.Calls(), call => call.StartsWith("SetDeviceInputRange"));
        }

        [Fact]
        public void ResistanceMenusAskAgainOnBadAnswers()
        {
            using var run = new ProgramRun("004_Sys", "");
            // "2" is outside [0-1]; the logged calls show function 5 set only after "1", and the
            // range is never set.
            run.Answer(Function, "2");
            run.Answer(Function, "two");
            run.Answer(Function, "1");
            run.Answer(Range("004_Sys"), "7");
            run.Answer(Range("004_Sys"), "seven");
            run.Expect(Range("004_Sys"));
            Assert.Equal(new[] { "CreateDevice 0", "SetDeviceFunction 5" }, run.Calls());
        }
    }
}
