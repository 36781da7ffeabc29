/*
 * Concrete error and ordinary message types that add nothing to their bases.
 */
using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    public class GCControllerErrorMessage : CookControllerErrorMessage
    {

    }
    public class GCControllerOrdinaryMessage : CookControllerOrdinaryMessage
    {

    }

}
