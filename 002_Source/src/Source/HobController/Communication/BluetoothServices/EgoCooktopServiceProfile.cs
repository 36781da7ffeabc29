/*
 * Holds the Bluetooth LE identifiers used to reach the cooktop: the standard short IDs for the
 * Device Information service and its model and serial number strings, plus 128-bit IDs for two
 * custom services and their characteristics. The custom IDs share one base and differ in the first
 * group.
 */
namespace HobController.Communication.BluetoothServices
{
    public static class EgoCooktopServiceProfile
    {
        public const string DeviceInformationServiceUUID = "180a";

        public const string DeviceInformationModelNumberUUID = "2a24";

        public const string DeviceInformationSerialNumberUUID = "2a25";

        public const string CooktopServiceUUID = "85205100-26dd-913f-4b8f-ee97799e304f";

        /// <summary>
        /// The characteristics under the cooktop service are numbered 852051xx, after the service's
        /// 85205100. The control area ones follow the same pattern as 852052xx.
        /// </summary>
        public const string CooktopHobConfigurationCharacteristicUUID = "85205101-26dd-913f-4b8f-ee97799e304f";

        public const string CooktopHobStatusCharacteristicUUID = "85205102-26dd-913f-4b8f-ee97799e304f";

        public const string CooktopStatusMessagesCharacteristicUUID = "85205103-26dd-913f-4b8f-ee97799e304f";

        public const string CooktopCharacteristicCurveCharacteristicUUID = "85205104-26dd-913f-4b8f-ee97799e304f";

        /// <summary>
        /// The first group here does not follow the 852051xx numbering of the other cooktop
        /// characteristics.
        /// </summary>
        public const string CooktopCharacteristicEggTimerUUID = "852030a7-26dd-913f-4b8f-ee97799e304f";

        public const string ControlAreaServiceUUID = "85205200-26dd-913f-4b8f-ee97799e304f";

        public const string ControlAreaChangeCharacteristicUUID = "85205201-26dd-913f-4b8f-ee97799e304f";

        public const string ControlAreaConfigurationCharacteristicUUID = "85205202-26dd-913f-4b8f-ee97799e304f";

        public const string ControlAreaStatusCharacteristicUUID = "85205203-26dd-913f-4b8f-ee97799e304f";
    }
}
