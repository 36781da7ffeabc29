/*
 * A controller message for errors that adds a title and flags saying whether solve and pause
 * buttons are shown.
 */
using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    public class CookControllerErrorMessage : CookControllerMessage
    {
        /// <summary>
        /// Title stays null and both button flags stay false when their keys are absent from the
        /// JSON.
        /// </summary>
        private string _title = null;
        private bool _solveButton = false;
        private bool _pauseButton = false;

        #region Serialization   

        [JsonProperty("title")]
        public string Title { get => _title; set => _title = value; }

        [JsonProperty("solve_button")]
        public bool SolveButton { get => _solveButton; set => _solveButton = value; }

        [JsonProperty("pause_button")]
        public bool PauseButton { get => _pauseButton; set => _pauseButton = value; }

        #endregion Serialization
    }
}
