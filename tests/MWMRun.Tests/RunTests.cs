using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace MWMRun.Tests
{
    public class RunTests
    {
        /// <summary>
        /// Runs MWMRun.exe under mono from another folder, with the stand-in myWebMachine.exe beside it,
        /// and returns the stand-in's log: one line a run, its arguments joined with '|'.
        /// </summary>
        static string[] RunMWMRun(string exitCodes, params string[] args)
        {
            string dir = Directory.CreateTempSubdirectory("mwmrun").FullName;
            foreach (string exe in new[] { "MWMRun.exe", "myWebMachine.exe" })
                File.Copy(Path.Combine(AppContext.BaseDirectory, exe), Path.Combine(dir, exe));
            File.WriteAllText(Path.Combine(dir, "exitcodes.txt"), exitCodes);

            var start = new ProcessStartInfo("mono") { WorkingDirectory = Path.GetTempPath() };
            start.ArgumentList.Add(Path.Combine(dir, "MWMRun.exe"));
            foreach (string arg in args) start.ArgumentList.Add(arg);
            using (Process proc = Process.Start(start)!)
                Assert.True(proc.WaitForExit(60000), "MWMRun did not end");
            return File.ReadAllLines(Path.Combine(dir, "myWebMachine.log"));
        }

        [Fact]
        public void StartsMyWebMachineOnceInItsFolderWithItsArguments()
        {
            Assert.Equal(new[] { "a b|c" }, RunMWMRun("", "a b", "c"));
        }

        [Theory]
        [InlineData("24\n23\n0\n24", 3)]
        [InlineData("7\n24", 1)]
        public void RestartsOn24And23AndEndsOnAnyOtherCode(string exitCodes, int runs)
        {
            string[] log = RunMWMRun(exitCodes, "x");
            // With 24, 23, 0, 24 the first two runs restart and 0 stops, giving 3 lines; with 7,
            // 24 the first code stops it.
            Assert.Equal(runs, log.Length);
            Assert.All(log, line => Assert.Equal("x", line));
        }
    }
}
