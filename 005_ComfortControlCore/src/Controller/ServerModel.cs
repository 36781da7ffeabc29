using System.Collections.Generic;

namespace ComfortControl.Controllers
{
    /// <summary>
    /// A cook-controller model as the server delivers it, by its model id; Models stays null until
    /// the models were loaded.
    /// </summary>
    public class ServerModel
    {
        /// <summary>
        /// The models loaded from the server, by model id; null while none were loaded.
        /// </summary>
        public static Dictionary<int, ServerModel> Models { get; set; }

        /// <summary>
        /// The model with the given id.
        /// </summary>
        public static ServerModel GetModel(int id)
        {
            return Models[id];
        }

        /// <summary>
        /// Additional remaining time of the model (the probe notification step reached).
        /// </summary>
        public Amount AdditionalRemainingTimeAmount { get; set; }

        /// <summary>
        /// An amount of the model and the part of it reached.
        /// </summary>
        public class Amount
        {
            public double Reached { get; set; }
        }
    }
}
