using System.Collections.Generic;

namespace BrileRia.Storage.KeyValue
{
    /// <summary>
    /// Whether the comfort-initialize dialog is still shown (false once the user chose not to see it again).
    /// </summary>
    public class DialogComfortInitialize : StorableBoolean
    {
        public DialogComfortInitialize() : base(new KeyValuePair<string, string>("dialogComfortInitialize", true.ToString())) { }
    }
}
