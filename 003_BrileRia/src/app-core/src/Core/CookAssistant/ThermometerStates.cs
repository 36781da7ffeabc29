/*
 * Declares an empty marker interface for thermometer pages and three enums for what such a page
 * shows: its upper text, Bluetooth state and reception strength.
 */
namespace BrileRia.Core.CookAssistant
{
    /// <summary>
    /// The values a thermometer page shows.
    /// </summary>
    public interface IThermometer
    {
    }

    public enum ThermometerUpperText
    {
        ActualTemp,
        Label,
        TimerOrClock
    }

    public enum ThermometerBluetoothState
    {
        Invisible,
        NoConnection,
        Searching
    }

    public enum ThermometerBluetoothReception
    {
        Invisible,
        NoSignal,
        LowSignal,
        Low,
        Medium,
        High
    }
}
