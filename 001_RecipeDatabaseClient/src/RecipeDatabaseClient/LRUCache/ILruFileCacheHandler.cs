using System;
using System.Security.Cryptography;
using System.Text;

namespace RecipeDatabaseClient.LRUCache
{
    /// <summary>
    /// Maps the identifier of a cached file to the directory, relative to the cache root, that holds it.
    /// </summary>
    public interface ILruFileCacheHandler
    {
        string GenerateDirPathFromIdentifier(string identifier);
    }

    /// <summary>
    /// Spreads the cached files over sub-directories named after the first byte of their identifier's hash.
    /// </summary>
    public class LruFileCacheHandler : ILruFileCacheHandler
    {
        public string GenerateDirPathFromIdentifier(string identifier)
        {
            // The first byte of the SHA-1 hash as two uppercase hex digits, so there are at most
            // 256 directories, "00" to "FF". The same identifier always maps to the same
            // directory.
            return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(identifier)), 0, 1);
        }
    }
}
