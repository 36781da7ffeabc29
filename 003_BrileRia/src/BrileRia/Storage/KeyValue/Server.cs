using System.Collections.Generic;
using RecipeDatabaseClient.Client;

namespace BrileRia.Storage.KeyValue
{
    public class Server : StorableKeyValue
    {
        public Server(KeyValuePair<string, string> pair) : base(pair) { }

        public ServerOrigin Origin { get; set; }
    }
}
