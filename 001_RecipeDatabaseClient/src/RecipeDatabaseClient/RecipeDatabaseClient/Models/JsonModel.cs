using System;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// Base class to assert that a given Object is json serializable.
    /// </summary>
    public abstract class JsonModel
    {
    }
}
