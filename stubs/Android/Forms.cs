// Stand-in for Xamarin.Forms.Platform.Android's Forms.Init/SetFlags and Xamarin.Forms.Visual.Material's FormsMaterial (Android only, not usable here): installs a headless Xamarin.Forms platform on the UI loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static string[] s_flags;
        static bool s_setUp;

        public static bool IsInitialized { get; private set; }

        public static Context Context { get; private set; }

        public static void SetFlags(params string[] flags)
        {
            if (s_flags != null)
                return;
            if (IsInitialized)
                throw new InvalidOperationException($"{nameof(SetFlags)} must be called before {nameof(Init)}");
            s_flags = flags.ToArray();
        }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            if (!s_setUp)
            {
                s_setUp = true;
                // Android's runtime has the legacy code pages (e.g. "Cyrillic"); .NET needs their provider registered.
                System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                LoadReferences(activity.GetType().Assembly, new HashSet<string>());
                Device.PlatformServices = new HeadlessPlatformServices();
                Device.Info = new HeadlessDeviceInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                Device.SetFlowDirection(FlowDirection.LeftToRight);
                Device.SetFlags(s_flags ?? new string[0]);
                DependencyService.Register<ISystemResourcesProvider, HeadlessSystemResources>();
                Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute), typeof(ExportFontAttribute) });
                PageDialog.Subscribe();
                Looper.MainLooper.ItemDone += Headless.Update;
            }
            IsInitialized = true;
        }

        // As on a device, every assembly of the app is loaded before the registrar scans them.
        static void LoadReferences(Assembly assembly, HashSet<string> seen)
        {
            foreach (var name in assembly.GetReferencedAssemblies())
            {
                if (name.Name.StartsWith("System") || name.Name.StartsWith("Microsoft.") || !seen.Add(name.Name))
                    continue;
                try
                {
                    LoadReferences(Assembly.Load(name), seen);
                }
                catch (Exception)
                {
                    // A reference that is not shipped is not needed at run time.
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class FormsMaterial
    {
        public static bool IsInitialized { get; private set; }

        // Material renderers draw nothing headless; the visual only has to be registered.
        public static void Init(Context context, Bundle bundle) => IsInitialized = true;
    }
}
