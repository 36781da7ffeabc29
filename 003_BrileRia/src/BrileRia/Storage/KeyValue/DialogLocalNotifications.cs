using System.Collections.Generic;

namespace BrileRia.Storage.KeyValue
{
    /// <summary>
    /// Whether the local-notifications dialog is still shown (false once the user chose not to see it again).
    /// </summary>
    public class DialogLocalNotifications : StorableBoolean
    {
        public DialogLocalNotifications() : base(new KeyValuePair<string, string>("dialogLocalNotifications", true.ToString())) { }
    }
}
