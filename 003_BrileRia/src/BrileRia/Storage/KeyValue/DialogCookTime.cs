using System.Collections.Generic;

namespace BrileRia.Storage.KeyValue
{
    /// <summary>
    /// Whether the save-cook-time dialog is still shown (false once the user chose not to see it again).
    /// </summary>
    public class DialogCookTime : StorableBoolean
    {
        public DialogCookTime() : base(new KeyValuePair<string, string>("dialogCookTime", true.ToString())) { }
    }
}
