// Stand-in for Xamarin.Essentials (the served netstandard build only throws): main thread, connectivity and permissions on the headless host.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action)
        {
            bool hasPlatform;
            try
            {
                hasPlatform = Device.PlatformServices != null;
            }
            catch (InvalidOperationException)
            {
                hasPlatform = false;
            }
            if (hasPlatform && Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(action);
            }
            else
            {
                action();
            }
        }
    }

    public enum NetworkAccess
    {
        None,
        Internet
    }

    /// <summary>The host's services run on this machine, so the network is always there.</summary>
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }

    public enum PermissionStatus
    {
        Denied,
        Granted
    }

    /// <summary>The headless device grants every permission the app asks for.</summary>
    public static class Permissions
    {
        public abstract class BasePermission
        {
            public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);

            public virtual Task<PermissionStatus> RequestAsync() => CheckStatusAsync();
        }

        public class Camera : BasePermission
        {
        }

        public class StorageWrite : BasePermission
        {
        }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().RequestAsync();
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }
}
