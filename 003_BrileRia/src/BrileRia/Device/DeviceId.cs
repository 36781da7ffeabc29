namespace BrileRia.Device
{
    /// <summary>
    /// The Bluetooth devices the app knows.
    /// </summary>
    public enum DeviceId
    {
        PSA12,
    }

    /// <summary>
    /// What a Bluetooth device is: a cooktop (hob adaptor) or a cookware adaptor.
    /// </summary>
    public enum Kind
    {
        Cooktop,
        Cookware,
    }
}
