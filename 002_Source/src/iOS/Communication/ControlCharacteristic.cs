namespace HobController.Communication
{
    /// <summary>
    /// The control characteristic of the older hob profile, which keeps a fixed number of bytes per control area
    /// ([config, target, warming, normal, boost, ack]). The cooktop and control area services that HobManager reads
    /// do not have it, so a HobDevice found by HobManager has none.
    /// </summary>
    public class ControlCharacteristic
    {
        public class Characteristic
        {
            /// <summary>
            /// Number of bytes per control area
            /// </summary>
            public int CharacteristicsLength { get; set; }
        }

        public class ProfileData
        {
            /// <summary>
            /// The bytes of all control areas, one after the other
            /// </summary>
            public byte[] Characteristics { get; set; }
        }

        public Characteristic ControlChar { get; set; }

        public ProfileData Profile { get; set; }
    }
}
