using System.Collections.Generic;

namespace BrileRia.Storage.KeyValue
{
    /// <summary>
    /// Whether the cook-distance hint dialog is still shown (false once the user chose not to see it again).
    /// </summary>
    public class DialogCooktopDistance : StorableBoolean
    {
        public DialogCooktopDistance() : base(new KeyValuePair<string, string>("dialogCooktopDistance", true.ToString())) { }
    }
}
