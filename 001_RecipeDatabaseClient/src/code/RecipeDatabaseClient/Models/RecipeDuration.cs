namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// A duration of a recipe in minutes.
    /// </summary>
    public class RecipeDuration
    {
        public RecipeDuration(int minutes)
        {
            Minutes = minutes;
        }

        public int Minutes { get; }
    }
}
