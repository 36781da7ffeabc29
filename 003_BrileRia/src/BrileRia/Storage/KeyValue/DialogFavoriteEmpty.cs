using System.Collections.Generic;

namespace BrileRia.Storage.KeyValue
{
    /// <summary>
    /// Whether the no-favorites-yet dialog is still shown (false once the user chose not to see it again).
    /// </summary>
    public class DialogFavoriteEmpty : StorableBoolean
    {
        public DialogFavoriteEmpty() : base(new KeyValuePair<string, string>("dialogFavoriteEmpty", true.ToString())) { }
    }
}
