/*
 * A key and value pair shown to the user, optionally tied to a parameter and highlighted.
 */
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.RecipePresentation
{
    public class VisibleKeyValue
    {
        public AbstractParameter Parameter;
        public string Key;
        public string Value;
        public bool Highlight = false;


        public string Html
        {
            get
            {
                // Key "Time" with value "45 min" gives "<b>Time</b>: 45 min"; with no key, the
                // value is returned bare.
                if (string.IsNullOrEmpty(Key)) return Value;

                string html = "<b>" + Key + "</b>";

                html += ": " + Value;

                return html;
            }
        }

        public VisibleKeyValue() { }

        public VisibleKeyValue(string title, string value)
        {
            Key = title;
            Value = value;
        }

    }
}
