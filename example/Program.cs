using System;
using torneTec.HostCoreServer.DeviceListProvider;

namespace Example
{
    /// <summary>
    /// Lists the detected devices that a filter list file accepts, with their inventory trees.
    /// Usage: dotnet run --project example -- [filter list file]
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            IDeviceListProvider provider = DeviceListProviderFactory.GetSingleton();
            if (args.Length > 0)
                provider.LoadFilterList(args[0]);
            provider.OnNewDeviceDetected += (sender, e) =>
            {
                ICommonDeviceHandle handle = e.DeviceHandle;
                Console.WriteLine("{0}  DS number {1}  {2}", handle.LinkInfo, handle.DsNumber, handle.HardwareGeneration);
                PrintItem(handle.Inventory);
            };
            provider.ApplyFilterList();
        }

        private static void PrintItem(IHardwareItem item)
        {
            Console.WriteLine("{0}{1} ({2})", new string(' ', 2 * ((int)item.Layer + 1)), item.Name, item.Type);
            foreach (IHardwareItem child in item.Children)
                PrintItem(child);
        }
    }
}
