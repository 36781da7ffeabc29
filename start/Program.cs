using System;
using System.IO;

namespace BrileRia.Start
{
    /// <summary>
    /// Stand-in for the iOS AppDelegate: starts the app's core the way the app's start does and prints the screen it opened.
    /// Usage: Start [--server http://127.0.0.1:5080] [--data folder]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string server = "http://127.0.0.1:5080";
            string data = Path.Combine(Environment.CurrentDirectory, "brileria-data");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--server")
                    server = args[i + 1];
                else if (args[i] == "--data")
                    data = args[i + 1];
            }

            var screen = AppStart.LaunchAsync(data, server).GetAwaiter().GetResult();
            Console.WriteLine($"Screen: {screen.Name}");
            if (screen.Message != null)
                Console.WriteLine(screen.Message);
            foreach (var recipe in screen.Recipes)
                Console.WriteLine($"  {recipe.LabelRaw}{(string.IsNullOrEmpty(recipe.LabelAux) ? "" : $" ({recipe.LabelAuxRaw})")} - {recipe.DifficultyLabel}");
            return screen.Name == AppStart.MainScreen || screen.Name == AppStart.WelcomePagesScreen ? 0 : 1;
        }
    }
}
