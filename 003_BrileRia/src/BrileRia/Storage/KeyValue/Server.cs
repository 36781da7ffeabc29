/*
 * Stores which server origin is in use as the ServerOrigin member's name, GuidedCooking by
 * default.
 */
using System;
using System.Collections.Generic;
using static RecipeDatabaseClient.Client;

namespace BrileRia.Storage.KeyValue
{
    public class Server : StorableKeyValue
    {
        public Server() : base(new KeyValuePair<string, string>("server", ServerOrigin.GuidedCooking.ToString())) { }

        public Server(KeyValuePair<string, string> pair) : base(pair) { }

        /// <summary>
        /// Enum.Parse throws when the stored text names no ServerOrigin member.
        /// </summary>
        public ServerOrigin Origin { get => Enum.Parse<ServerOrigin>(Value); set => Value = value.ToString(); }
    }
}
