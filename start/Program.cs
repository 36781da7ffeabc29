using System;

namespace BrileRia.Start
{
    /// <summary>
    /// Stand-in for the iOS AppDelegate: starts the app's core the way the app's start does.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("BrileRia");
            return 0;
        }
    }
}
