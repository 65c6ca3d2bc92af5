// Local replacement of the web services the app calls (BoardGameGeek XML API, pages and JSON; reddit posts; barcode lookup, image search, highlighted games): answers computed from the catalogue and files in data/.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Server
{
    public static class Program
    {
        static int _active;
        static long _lastTicks;

        /// <summary>True when no request is being answered and none ended within <paramref name="quiet"/>; the host waits for this before it reads the screen.</summary>
        public static bool IsQuiet(TimeSpan quiet) => Volatile.Read(ref _active) == 0 && DateTime.UtcNow.Ticks - Interlocked.Read(ref _lastTicks) >= quiet.Ticks;

        public static async Task Main(string[] args)
        {
            var app = Build(args.Length > 0 ? int.Parse(args[0]) : 0);
            await app.StartAsync();
            Console.WriteLine(app.Urls.First());
            await app.WaitForShutdownAsync();
        }

        /// <summary>Starts the server on 127.0.0.1 (port 0: a free one) and returns its base URL, e.g. "http://127.0.0.1:41234".</summary>
        public static string Start(int port = 0)
        {
            var app = Build(port);
            app.StartAsync().GetAwaiter().GetResult();
            return app.Urls.First();
        }

        static WebApplication Build(int port)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port));
            var app = builder.Build();
            app.Use(async (context, next) =>
            {
                Interlocked.Increment(ref _active);
                try
                {
                    await next();
                }
                finally
                {
                    Interlocked.Exchange(ref _lastTicks, DateTime.UtcNow.Ticks);
                    Interlocked.Decrement(ref _active);
                }
            });
            var catalogue = Catalogue.Load(Path.Combine(AppContext.BaseDirectory, "data"));
            Bgg.Map(app, catalogue);
            Atlas.Map(app, catalogue);
            Import.Map(app, catalogue);
            Portal.Map(app, catalogue);
            Account.Map(app);
            Sync.Map(app);
            return app;
        }
    }
}
