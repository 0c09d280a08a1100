// Stand-in for myWebMachine, the program that MWMRun starts: it logs its arguments and exits with a listed code.
using System;
using System.IO;

namespace myWebMachine
{
    static class Program
    {
        static int Main(string[] args)
        {
            //One line a run, the arguments joined with '|'
            File.AppendAllText("myWebMachine.log", string.Join("|", args) + "\n");
            int run = File.ReadAllLines("myWebMachine.log").Length;
            //The code for this run, one a line in exitcodes.txt; 0 when there is none
            string[] codes = File.Exists("exitcodes.txt") ? File.ReadAllLines("exitcodes.txt") : new string[0];
            return run <= codes.Length ? int.Parse(codes[run - 1]) : 0;
        }
    }
}
