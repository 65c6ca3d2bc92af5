// The headless Android host (stand-in for a phone): runs the app, prints its screen as text and reads user commands from stdin.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace AndroidHost
{
    public static class Program
    {
        const string Help = "commands: tap <text> | type <field> <text> | pick <field> <item> | answer <choice or text> | back | link <url> | scan <code> | screen | quit\n"
            + "(a field or item with spaces goes in double quotes; field#2 is the second of several matches)";

        public static int Main(string[] args)
        {
            var data = "appdata";
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                    data = args[++i];
                else
                {
                    Console.Error.WriteLine("usage: AndroidHost [--data DIR]");
                    return 2;
                }
            }
            // A phone has a real culture; a shell with LANG=C gives the invariant one.
            if (CultureInfo.CurrentCulture.Equals(CultureInfo.InvariantCulture))
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-US");
            var driver = new Driver(data);
            driver.Start();
            // Without consent the app opens its consent popup 2 s after the first page shows (from a background thread).
            if (!Dradavex.MyBoardGameCollection.App.ConsentGiven)
            {
                System.Threading.Thread.Sleep(2500);
                driver.WaitIdle();
            }
            Console.WriteLine(driver.Screen());
            Console.WriteLine(Help);
            string line;
            while (!driver.IsFinished && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                var words = Split(line);
                var command = words[0].ToLowerInvariant();
                var rest = line.Substring(words[0].Length).Trim();
                try
                {
                    switch (command)
                    {
                        case "tap": driver.Tap(Unquote(rest)); break;
                        case "type": driver.Type(Arg(words, 1), string.Join(" ", words.GetRange(2, Math.Max(0, words.Count - 2)))); break;
                        case "pick": driver.Pick(Arg(words, 1), string.Join(" ", words.GetRange(2, Math.Max(0, words.Count - 2)))); break;
                        case "answer": driver.Answer(Unquote(rest)); break;
                        case "back": driver.Back(); break;
                        case "link": driver.Link(rest); break;
                        case "scan": driver.Scan(rest); break;
                        case "screen": driver.WaitIdle(); break;
                        case "quit": return 0;
                        default: Console.WriteLine(Help); continue;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("! " + ex.Message);
                }
                Console.WriteLine(driver.Screen());
            }
            return 0;
        }

        static string Arg(List<string> words, int index) => index < words.Count ? words[index] : throw new ArgumentException("missing argument");

        static string Unquote(string s) => s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;

        // Words split on spaces; a double-quoted part is one word.
        static List<string> Split(string line)
        {
            var words = new List<string>();
            var i = 0;
            while (i < line.Length)
            {
                if (line[i] == ' ')
                {
                    i++;
                    continue;
                }
                var quoted = line[i] == '"';
                var end = quoted ? line.IndexOf('"', i + 1) : line.IndexOf(' ', i);
                if (end < 0)
                    end = line.Length;
                words.Add(line.Substring(quoted ? i + 1 : i, end - i - (quoted ? 1 : 0)));
                i = end + 1;
            }
            return words;
        }
    }
}
