/*
 * Runs one built console program under dotnet, with its native library path set to stubs/bin, and
 * reads its standard output line by line on a background reader. The reader callback and the test
 * thread share the lines list under a lock on that list, and Monitor pulses wake any waiting
 * Expect. Expect keeps a cursor so lines are matched in order; Answer and Key reply only after
 * their prompt appears. Finish waits for exit, Calls reads the log whose path is passed in
 * PCI7062A_LOG, and Dispose kills the process and removes the run's temp folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

namespace Sys.Tests
{
    /// <summary>
    /// One program run as its own process on the stand-ins in stubs/, answered one prompt at a
    /// time: input written before the program asks would be taken by Console.ReadLine's buffer.
    /// </summary>
    sealed class ProgramRun : IDisposable
    {
        /// <summary>
        /// Applies separately to each Expect and to Finish, so a hung program fails the test
        /// instead of blocking it.
        /// </summary>
        static readonly TimeSpan Limit = TimeSpan.FromSeconds(20);

        readonly Process process;
        /// <summary>
        /// Each run gets its own folder for the log and readings files, so runs never share them.
        /// </summary>
        readonly string folder = Directory.CreateTempSubdirectory().FullName;
        readonly List<string> lines = new List<string>();
        /// <summary>
        /// Set once the output stream closes, so Expect can fail at once rather than wait out the
        /// limit.
        /// </summary>
        bool ended;
        /// <summary>
        /// Index just past the last matched line; Expect searches from here so a line is never
        /// matched twice.
        /// </summary>
        int seen;

        /// <param name="readings">The card's input, or null for no card.</param>
        public ProgramRun(string program, string readings)
        {
            string root = Metadata("RepoRoot");
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            // With Configuration "Debug" this gives root/001_Sys/bin/Debug/net10.0/001_Sys.dll;
            // Metadata's First throws if the key is missing.
            start.ArgumentList.Add(Path.Combine(root, program, "bin", Metadata("Configuration"), "net10.0", program + ".dll"));
            start.Environment["LD_LIBRARY_PATH"] = Path.Combine(root, "stubs", "bin");
            start.Environment["PCI7062A_LOG"] = Path.Combine(folder, "log");
            // Cleared so an inherited value cannot supply readings when readings is null; an empty
            // string still sets the variable and writes an empty file.
            start.Environment.Remove("PCI7062A_READINGS");
            if (readings != null)
            {
                start.Environment["PCI7062A_READINGS"] = Path.Combine(folder, "readings");
                File.WriteAllText(start.Environment["PCI7062A_READINGS"], readings);
            }
            process = Process.Start(start);
            // The handler is attached before BeginOutputReadLine, so no line arrives before there
            // is a handler to store it.
            process.OutputDataReceived += (sender, e) =>
            {
                lock (lines)
                {
                    // A null Data marks the end of output.
                    if (e.Data == null) ended = true;
                    else lines.Add(e.Data);
                    Monitor.PulseAll(lines);
                }
            };
            process.BeginOutputReadLine();
        }

        static string Metadata(string key) =>
            typeof(ProgramRun).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == key).Value;

        public List<string> Output
        {
            // Returns a copy so callers can enumerate it without holding the lock.
            get { lock (lines) return new List<string>(lines); }
        }

        /// <summary>The card calls made so far, less the status and value polling.</summary>
        public string[] Calls()
        {
            string log = Path.Combine(folder, "log");
            // A missing log gives an empty array; the per-poll calls are dropped so tests compare
            // only setup and release calls.
            return (File.Exists(log) ? File.ReadAllLines(log) : new string[0])
                .Where(call => call != "GetDeviceSts" && call != "ReadDeviceValue").ToArray();
        }

        /// <summary>Waits for this whole line, after the lines already expected.</summary>
        public void Expect(string line)
        {
            DateTime deadline = DateTime.UtcNow + Limit;
            lock (lines)
            {
                while (true)
                {
                    // With lines A, B, A and seen 1, Expect("A") finds index 2 and sets seen to 3.
                    int at = lines.IndexOf(line, seen);
                    if (at >= 0)
                    {
                        seen = at + 1;
                        return;
                    }
                    TimeSpan left = deadline - DateTime.UtcNow;
                    // The end and the deadline are checked only after a search, so a line that
                    // came just before the stream closed still matches.
                    if (ended || left <= TimeSpan.Zero)
                        Assert.Fail("No line \"" + line + "\" in:\n" + string.Join("\n", lines));
                    // Wait releases the lock until a pulse or the remaining time; the deadline is
                    // fixed once, so repeated wakeups cannot extend the total wait.
                    Monitor.Wait(lines, left);
                }
            }
        }

        public void Answer(string prompt, string text)
        {
            Expect(prompt);
            // An explicit "\n" is written rather than WriteLine, so the line ending does not
            // depend on the platform.
            process.StandardInput.Write(text + "\n");
            process.StandardInput.Flush();
        }

        public void Key(string prompt, char key)
        {
            Expect(prompt);
            // A single character with no newline, as a key press.
            process.StandardInput.Write(key);
            process.StandardInput.Flush();
        }

        public void Finish()
        {
            if (!process.WaitForExit(Limit))
                Assert.Fail("Still running after:\n" + string.Join("\n", Output));
            // The second wait without a timeout lets the asynchronous output reader deliver its
            // remaining lines before Output is read.
            process.WaitForExit();
        }

        public void Dispose()
        {
            // Needed when a test fails or stops mid-run, before the folder can be deleted.
            if (!process.HasExited) process.Kill();
            process.Dispose();
            Directory.Delete(folder, true);
        }
    }
}
