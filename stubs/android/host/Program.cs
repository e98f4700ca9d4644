// Stand-in for the phone: loads the app, starts its launcher activity, then reads commands from stdin and prints the top screen after each.
using System;
using System.IO;
using System.Linq;
using System.Text;
using Android.Host;

static class Program
{
    const int Timeout = 30000;

    static int Main(string[] args)
    {
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false)) { AutoFlush = true });
        if (args.Length != 1)
        {
            Console.WriteLine("usage: mono Phone.exe path/to/App.dll   (commands on stdin: type ID TEXT, click ID, select ID N, item ID N, back, show, quit, start ACTIVITY KEY=VALUE...)");
            return 2;
        }
        Phone.Load(args[0]);
        Phone.Start(Phone.MainActivity);
        Run();
        var input = new StreamReader(Console.OpenStandardInput(), new UTF8Encoding(false));
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            var p = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (p[0])
                {
                    case "quit": return 0;
                    case "show": break;
                    case "back": Phone.Back(); break;
                    case "click": Phone.Click(p[1]); break;
                    case "type": Phone.TypeText(p[1], p.Length > 2 ? p[2] : ""); break;
                    case "select": Phone.Select(p[1], int.Parse(p[2])); break;
                    case "item": Phone.Item(p[1], int.Parse(p[2])); break;
                    case "start":
                        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        Phone.Start(words[1], words.Skip(2).Select(w => w.Split(new[] { '=' }, 2))
                            .ToDictionary(kv => kv[0], kv => kv.Length > 1 ? kv[1] : ""));
                        break;
                    default: Console.WriteLine("unknown command: " + p[0]); continue;
                }
            }
            catch (Exception e) { Print(e); }
            Run();
        }
        return 0;
    }

    static void Run()
    {
        if (!Phone.RunUntilIdle(Timeout)) Console.WriteLine("(still busy after " + Timeout / 1000 + " s)");
        foreach (var e in Phone.NewErrors()) Print(e);
        Console.Write(Phone.Screen());
    }

    static void Print(Exception e)
    {
        if (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
        if (e.TargetSite?.DeclaringType == typeof(Phone)) { Console.WriteLine("error: " + e.Message); return; }
        Console.WriteLine("error: " + string.Join("\n  ", e.ToString().Split('\n').Take(6).Select(l => l.TrimEnd())));
    }
}
