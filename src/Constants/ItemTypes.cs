/*
 * Holds the item type names of two hardware families as string constants, in one nested class per
 * family.
 */
namespace torneTec.HostCoreServer.DeviceListProvider.Constants
{
    public static class ItemTypes
    {
        /// <summary>
        /// Because these are const, their values are compiled into every referencing assembly, so
        /// changing one requires rebuilding those assemblies.
        /// </summary>
        public static class RapidPro
        {
            public const string PS = @"PS";
            public const string SC = @"SC";
            public const string MC = @"MC";
            public const string System = @"System";
            public const string Rack = @"Rack";
            public const string CON = "CON";
            public const string Channel = "Channel";
            public const string Board = @"Board";
            public const string SUP = @"SUP";
        }

        public static class SmartHil
        {
            /// <summary>
            /// The SmartHil system and rack names carry a Hil prefix, so they differ from the
            /// RapidPro System and Rack strings.
            /// </summary>
            public const string System = @"HilSystem";
            public const string Rack = @"HilRack";
            public const string IONode = @"IONode";
            public const string CN = @"CN";
            public const string SensorBoard = @"SensorBoard";
            public const string ActorBoard = @"ActorBoard";
            public const string BusBoard = @"BusBoard";
            public const string SensorChannel = @"SensorChannel";
            public const string ActorChannel = @"ActorChannel";
            public const string BusChannel = @"BusChannel";
            public const string Unit = @"Unit";
        }
    }
}
