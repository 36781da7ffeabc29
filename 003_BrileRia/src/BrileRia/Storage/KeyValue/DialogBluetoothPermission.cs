using System.Collections.Generic;

namespace BrileRia.Storage.KeyValue
{
    /// <summary>
    /// Whether the Bluetooth-permission dialog is still shown (false once the user chose not to see it again).
    /// </summary>
    public class DialogBluetoothPermission : StorableBoolean
    {
        public DialogBluetoothPermission() : base(new KeyValuePair<string, string>("dialogBluetoothPermission", true.ToString())) { }
    }
}
