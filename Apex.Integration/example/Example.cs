using System;
using System.Diagnostics;
using System.IO;
using Apex.Integration;
using Apex.Integration.Client;

/// <summary>
/// An integrator's program: it starts the sketch program with a sketch file open in it, prints
/// the areas of the sketch with their figures and tags, exports the images of its pages into a
/// folder and exits the program.
/// </summary>
internal static class Example
{
    private sealed class Bootstrap : IBootstrapProvider
    {
        public Bootstrap(string program, string sketch)
        {
            string arguments = "\"" + sketch + "\"";
            // Under Mono the program runs through mono, as this one does.
            ProcessInfo = Type.GetType("Mono.Runtime") != null ? new ProcessStartInfo("mono", "\"" + program + "\" " + arguments) : new ProcessStartInfo(program, arguments);
        }

        public Configuration Configuration { get; } = new Configuration();

        public ProcessStartInfo ProcessInfo { get; private set; }
    }

    private static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("Usage: Example.exe SYLATO_EXE SKETCH_FILE IMAGE_FOLDER");
            return 2;
        }
        ISketchClient client = SketchApplication.Start(new Bootstrap(Path.GetFullPath(args[0]), Path.GetFullPath(args[1])));
        try
        {
            Console.WriteLine("Program folder: " + client.AppPath);
            ISketch sketch = client.Sketch;
            Console.WriteLine("Sketch " + sketch.Name);
            for (int index = 0; index < sketch.Count; index++)
            {
                Console.WriteLine("Page " + (index + 1));
                foreach (IArea area in sketch[index].GetDefinedAreas())
                {
                    Console.WriteLine("  {0} {1} {2}: net {3:0.##}, base {4:0.##}, perimeter {5:0.##}, multiplier {6}", area.UniqueId, area.Code, area.Name, area.NetArea, area.BaseArea, area.Perimeter, area.Multiplier);
                    foreach (ITag tag in area.Tags)
                    {
                        Console.WriteLine("    " + tag);
                    }
                }
            }
            client.ExportPageImages(Path.GetFullPath(args[2]));
        }
        finally
        {
            client.Exit();
        }
        Console.WriteLine("Program running: " + client.IsAppRunning);
        return 0;
    }
}
