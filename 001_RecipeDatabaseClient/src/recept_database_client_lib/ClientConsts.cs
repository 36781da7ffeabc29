/*
 * Nested constant groups; SteamRelease is never assigned, so it stays null.
 */
namespace RecipeDatabaseClient;

public static class ClientConsts
{
    public static class Identifications
    {
        public static class Parameters
        {
            public static readonly string SteamRelease;
        }
    }
}
