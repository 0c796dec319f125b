// Stand-in for the restaurant front-office program (the host) that loads this plug-in. Like the
// host, it asks the licence server about the module named by [PluginLicenseModuleId] on the
// plug-in class, and only when licensed creates the plug-in, waits for Enter and disposes it.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using LormeDor.Front.Plugin.KitchenScreenRating;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;

namespace FrontHost
{
    internal static class Program
    {
        private static int Main()
        {
            int moduleId = typeof(KitchenScreenRatingPlugin).GetCustomAttribute<PluginLicenseModuleIdAttribute>().ModuleId;
            if (!LicenseServer.IsLicensed(moduleId))
            {
                PluginContext.Log.Error($"Licence module {moduleId} is not licensed: the plug-in is not loaded.");
                return 1;
            }
            Run();
            return 0;
        }

        // Kept apart from Main: under Mono a method that creates the plug-in fails as soon as it is
        // compiled, because the plug-in class holds WPF types.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Run()
        {
            using (new KitchenScreenRatingPlugin())
            {
                Console.WriteLine("Plug-in loaded; press Enter to close it.");
                Console.ReadLine();
            }
        }
    }

    /// <summary>
    /// Stand-in for the licence server the host asks: it always refuses.
    /// </summary>
    internal static class LicenseServer
    {
        public static bool IsLicensed(int moduleId) => false;
    }
}
