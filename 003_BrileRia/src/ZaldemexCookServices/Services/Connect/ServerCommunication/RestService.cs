using BrileRia.Core.AppOfflineState;
using BrileRia.ExceptionHandling;
using BrileRia.Notification;
using BrileRia.Resx;
using Newtonsoft.Json;
using RecipeDatabaseClient;
using RecipeDatabaseClient.Filters;
using RecipeDatabaseClient.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrileRia.Model
{
    /// <summary>
    /// Service providing recipe database data based on a web service.
    /// </summary>
    public class RestService : Services.IRestService
    {
        /// <summary>
        /// Maximum page size for paged requests.
        /// </summary>
        internal const int MaxPageSize = 100000;

        private Dictionary<string, Region> _regions;
        private List<ViewElement> _viewElements;
        private List<Document> _documents;
        private List<Accessory> _accessories;
        private Dictionary<string, RecipeDetail> _recipeDetails;
        private List<Tag> _tags;

        internal Root _currentRoot;
        internal Client _client;
        internal Dictionary<string, IEnumerable<CookControllerMessage>> _cachedControllerMessages;
        internal Region _currentRegion;

        private void RecipeDBClientStateChanged(object sender, ClientEventArgs e)
        {
            switch (e.EventType)
            {
                case ClientEventArgs.ClientEventType.ConnectionClosed:
                        MessagingCenter.Instance.Send(this, BrileRia.Messages.SendMessages.ConnectionLost);
                    break;
                case ClientEventArgs.ClientEventType.ConnectionEstablished:
                        MessagingCenter.Instance.Send(this, BrileRia.Messages.SendMessages.ConnectionReestablished);
                    break;
                case ClientEventArgs.ClientEventType.NotAuthorized:
                    MessagingCenter.Instance.Send(this, BrileRia.Messages.SendMessages.NotAuthorized, e.Error.Exception.Message.Contains("403") ? AppResources.NotAuthorized : AppResources.InvalidContract);
                    break;
                case ClientEventArgs.ClientEventType.ServerError when e.Error.Exception.Message.Contains("455"):
                    MessagingCenter.Instance.Send(this, BrileRia.Messages.SendMessages.NotAuthorized, e.Error.Exception.Message.Contains("403") ? AppResources.NotAuthorized : AppResources.InvalidContract);
                    break;
            }
        } 

        private List<Cookware> _allCookwares;
        /// <summary>
        /// Contains all Cookwares
        /// </summary>    
        public List<Cookware> AllCookwares
        {
            get { return _allCookwares; }
            private set
            {
                _allCookwares = value;
            }
        }

        #region Other functions
        /// <summary>
        /// Base URL of the web service.
        /// </summary>
        public string BaseUrl { get; }


        /// <summary>
        /// Cleans up the service.
        /// </summary>
        public void CleanUp()
        {
        } 
        /// <summary>
        /// Initializes a new instance of <see cref="RestService"/>.
        /// </summary>
        public RestService()
        {
            }
        #endregion



    }
}
