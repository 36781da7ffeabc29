using System.Collections.Generic;

namespace BrileRia.Device
{
    /// <summary>
    /// One manager per stored Ego hob device, created the first time it is asked for.
    /// </summary>
    public class EgoHobDeviceManager
    {
        static readonly Dictionary<DeviceId, EgoHobDeviceManager> Managers = new Dictionary<DeviceId, EgoHobDeviceManager>();

        EgoHobDeviceManager(DeviceId id)
        {
            Id = id;
        }

        public DeviceId Id { get; }

        public static EgoHobDeviceManager GetManager(DeviceId id)
        {
            lock (Managers)
            {
                if (!Managers.TryGetValue(id, out var manager))
                    Managers[id] = manager = new EgoHobDeviceManager(id);
                return manager;
            }
        }
    }
}
