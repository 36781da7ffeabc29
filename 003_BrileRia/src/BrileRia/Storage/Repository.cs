/*
 * A single shared store that keeps the app's settings, key/value flags, device lists, recipe
 * favourites and custom recipe parameters in memory. Each group is mirrored to its own JSON file
 * in a "lorritor" folder under the given root. Init must run before Instance is used. The
 * constructor builds the paths and folders, registers every setting and key/value object with its
 * default, and only then calls Load. Load overwrites those defaults with the keys found in the
 * files. Settings, key/values and Duromatic Comfort devices are saved through their
 * PropertyChanged handlers. Hob devices, favourites and custom parameters are saved by the public
 * methods that change them.
 */
using ComfortControl;
using ComfortControl.Facade;
using GalaSoft.MvvmLight.Messaging;
using BrileRia.Analytics;
using BrileRia.Device;
using BrileRia.I18n;
using BrileRia.Messages;
using BrileRia.Model;
using BrileRia.Settings;
using BrileRia.Storage.KeyValue;
using BrileRia.Storage.Settings;
using BrileRia.Utils;
using Newtonsoft.Json;
using RecipeDatabaseClient.Cooking.Parameters.Builder;
using RecipeDatabaseClient.Options;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using modelController = ComfortControl.Controllers.ServerModel;
using StoveKind = BrileRia.Storage.Settings.StoveKind;

namespace BrileRia.Storage
{
    /// <summary>
    /// Sealed, with a private constructor, so the only instance is the one Init creates.
    /// </summary>
    public sealed class Repository
    {
        static readonly string DataSubDirectory = "lorritor";
        static readonly string SettingsFilename = "settings.json";
        static readonly string KeyValueFilename = "keyvalue.json";
        static readonly string DuromaticComfortDeviceFilename = "duromaticcomfortdevice.json";
        static readonly string RecipeCookwareFavoriteFilename = "recipecookwarefavoriteofrecipe.json";
        static readonly string RecipeFavoriteFilename = "recipefavorite.json";
        static readonly string RecipeCustomParametersFilename = "recipecustomparameters.json";
        static readonly string EgoHobDeviceFilename = "egohobdevice.json";

        /// <summary>
        /// Stays null until Init runs; Instance simply returns it.
        /// </summary>
        static Repository _instance;

        string _pathRootDataDirectory;
        string _pathSettingsFile;
        string _pathKeyValueFile;
        string _pathDuromaticComfortDeviceFile;
        string _pathRecipeCookwareFavoriteFile;
        string _pathRecipeFavoriteFile;
        string _pathRecipeCustomParametersFile;
        string _pathEgoHobDeviceFile;

        public readonly EnhancedObservableCollection<SettingKindDict> Settings;
        /// <summary>
        /// Used only inside Load as a scratch copy of the settings file, then set back to null; the
        /// same holds for _savedKeyValueData.
        /// </summary>
        Dictionary<string, string> _savedSettings;

        public readonly EnhancedObservableCollection<StorableKeyValue> KeyValueData;
        Dictionary<string, string> _savedKeyValueData;

        //cookware and device settings
        EnhancedObservableCollection<DuromaticComfortDevice> _duromaticComfortDevices;
        EnhancedObservableCollection<EgoHobDevice> _egoHobDevices;

        EnhancedObservableCollection<CookwareFavoriteOfRecipe> _recipeCookwareFavorites;
        EnhancedObservableCollection<RecipeFavorite> _recipeFavorites;

        //in this list are all additional recipe information of recipe-database e.g. recipe customparameters (cooking time in min for piece 1 and 10)
        EnhancedObservableCollection<RecipeCustomParameters> _recipeCustomParameters;

        /// <summary>
        /// Either the log path passed to Init or a "log" folder inside the data directory;
        /// InitLogPath creates it.
        /// </summary>
        public readonly string LogPath;

        /// <summary>
        /// Returns null before Init has been called, so early callers get a null reference rather
        /// than a new store.
        /// </summary>
        public static Repository Instance
        {
            get
            {
                return _instance;
            }
        }
        public EnhancedObservableCollection<DuromaticComfortDevice> DuromaticComfortDevices { get => _duromaticComfortDevices; private set => _duromaticComfortDevices = value; }
        public EnhancedObservableCollection<EgoHobDevice> EgoHobDevices { get => _egoHobDevices; private set => _egoHobDevices = value; }
        /// <summary>
        /// These three have public setters; the Save methods write whichever collection the field
        /// holds at that moment.
        /// </summary>
        public EnhancedObservableCollection<CookwareFavoriteOfRecipe> RecipeCookwareFavorites { get => _recipeCookwareFavorites; set => _recipeCookwareFavorites = value; }
        public EnhancedObservableCollection<RecipeFavorite> RecipeFavorites { get => _recipeFavorites; set => _recipeFavorites = value; }
        public EnhancedObservableCollection<RecipeCustomParameters> RecipeCustomParameters { get => _recipeCustomParameters; set => _recipeCustomParameters = value; }

        /// <summary>
        /// The order matters. The directory must exist before files are written. InitKeyValueData
        /// and InitSettings must run before Load, because Load only copies values onto keys already
        /// registered. Any key in a file without a registered object is dropped.
        /// </summary>
        Repository(string root, string log)
        {
            // Create hierarchy of directories and files if not already existing

            // the path to all data files which should be loaded/written
            _pathRootDataDirectory = Path.Combine(root, DataSubDirectory);
            if (!Directory.Exists(_pathRootDataDirectory))
                Directory.CreateDirectory(_pathRootDataDirectory);
            // A null log argument falls back to root/lorritor/log, for example
            // "/data/lorritor/log" for root "/data".
            LogPath = log ?? Path.Combine(_pathRootDataDirectory, "log");
            _pathSettingsFile = Path.Combine(_pathRootDataDirectory, SettingsFilename);
            _pathKeyValueFile = Path.Combine(_pathRootDataDirectory, KeyValueFilename);
            _pathDuromaticComfortDeviceFile = Path.Combine(_pathRootDataDirectory, DuromaticComfortDeviceFilename);
            _pathEgoHobDeviceFile = Path.Combine(_pathRootDataDirectory, EgoHobDeviceFilename);
            _pathRecipeCookwareFavoriteFile = Path.Combine(_pathRootDataDirectory, RecipeCookwareFavoriteFilename);
            _pathRecipeFavoriteFile = Path.Combine(_pathRootDataDirectory, RecipeFavoriteFilename);
            _pathRecipeCustomParametersFile = Path.Combine(_pathRootDataDirectory, RecipeCustomParametersFilename);

            // Register all Settings, KeyValue, and Devices and the default values when needed
            // default value: if repository changes settings file, older values are not replaced but those not available in the settings files are default
            Settings = new EnhancedObservableCollection<SettingKindDict>(new SettingKindDict[] { });
            KeyValueData = new EnhancedObservableCollection<StorableKeyValue>(new StorableKeyValue[] { });
            DuromaticComfortDevices = new EnhancedObservableCollection<DuromaticComfortDevice>();
            EgoHobDevices = new EnhancedObservableCollection<EgoHobDevice>();
            _recipeCookwareFavorites = new EnhancedObservableCollection<CookwareFavoriteOfRecipe>();
            _recipeFavorites = new EnhancedObservableCollection<RecipeFavorite>();
            _recipeCustomParameters = new EnhancedObservableCollection<RecipeCustomParameters>();

            // Creates the log folder; Directory.CreateDirectory does nothing if the folder already
            // exists.
            InitLogPath();

            InitKeyValueData();

            InitSettings();

            // Load everything via deserialization
            Load();
        }

        /// <summary>
        /// A second call is ignored along with its arguments; after Init("/a") a later Init("/b")
        /// keeps the files under "/a/lorritor".
        /// </summary>
        public static void Init(string root, string log = null)
        {
            if (_instance == null)
                _instance = new Repository(root, log);
        }
        /// <summary>
        /// Each file is read only if it exists; a missing file leaves the defaults or empty
        /// collections from the constructor. JSON that cannot be parsed makes Newtonsoft throw, and
        /// the exception leaves Load and the constructor.
        /// </summary>
        void Load()
        {
            // [Note] Absolutely no idea how to access the embedded default json files so I took this dirty display link
            int platformId = 0;
            switch (Xamarin.Forms.Device.RuntimePlatform)
            {
                case Xamarin.Forms.Device.Android:
                    platformId = 1;
                    break;
                case Xamarin.Forms.Device.UWP:
                    platformId = 2;
                    break;
                case Xamarin.Forms.Device.iOS:
                    platformId = 4;
                    break;
            }
            // The default files sit beside the data folder: for root "/data" data lives in
            // "/data/lorritor" and defaults in "/data/defaultfiles".
            string path2DefaultDataFolder = Path.Combine(Path.GetDirectoryName(_pathRootDataDirectory), "defaultfiles");

            // Load Settings file
            if (File.Exists(_pathSettingsFile))
            {
                using (var sr = new StreamReader(_pathSettingsFile))
                    _savedSettings = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(sr.ReadToEnd());
                // DeserializeObject gives null for an empty file or the text "null"; only then is
                // the default settings file read in its place.
                if (_savedSettings == null)
                {
                    using (var sr = new StreamReader(Path.Combine(path2DefaultDataFolder, SettingsFilename)))
                        _savedSettings = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(sr.ReadToEnd());
                }

                // A saved key is applied only when exactly one registered setting has that key. A
                // setting absent from the file keeps its default.
                foreach (var dikey in _savedSettings.Keys)
                {
                    var query = Settings.Where(setting => dikey == setting.Key);
                    if (query.Count() == 1)
                    {
                        query.First().Value = _savedSettings[dikey];
                    }
                }
                _savedSettings = null;
                // The language message goes out only when a settings file existed, and it carries
                // the value left after the loop.
                MessagingCenter.Send(new AppLanguageMessage(this.AppLanguage.Value), MessageKeys.ApplyAppLanguageMessageKey);
            }

            if (File.Exists(_pathKeyValueFile))
            {
                // Load KeyValue file
                using (var sr = new StreamReader(_pathKeyValueFile))
                    _savedKeyValueData = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(sr.ReadToEnd());
                // Same fallback and matching rules as for settings: null content reads the default
                // file, and only keys with exactly one registered object are applied.
                if (_savedKeyValueData == null)
                {
                    using (var sr = new StreamReader(Path.Combine(path2DefaultDataFolder, KeyValueFilename)))
                        _savedKeyValueData = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(sr.ReadToEnd());
                }

                foreach (var dikey in _savedKeyValueData.Keys)
                {
                    var query = KeyValueData.Where(skv => dikey == skv.Key);
                    if (query.Count() == 1)
                    {
                        query.First().Value = _savedKeyValueData[dikey];
                    }
                }
                _savedKeyValueData = null;
            }

            // Load Duromatic Comfort Devices
            if (File.Exists(_pathDuromaticComfortDeviceFile))
            {
                // The deserialized collection replaces the empty one created in the constructor.
                using (var sr = new StreamReader(_pathDuromaticComfortDeviceFile))
                    _duromaticComfortDevices = Newtonsoft.Json.JsonConvert.DeserializeObject<EnhancedObservableCollection<DuromaticComfortDevice>>(sr.ReadToEnd());
                if (_duromaticComfortDevices == null)
                {
                    using (var sr = new StreamReader(Path.Combine(path2DefaultDataFolder, DuromaticComfortDeviceFilename)))
                        _duromaticComfortDevices = Newtonsoft.Json.JsonConvert.DeserializeObject<EnhancedObservableCollection<DuromaticComfortDevice>>(sr.ReadToEnd());
                }

                // DuromaticComfortDevices reads the same field, so each device is already present.
                // Registering therefore only attaches the save handler, and the loop never changes
                // the collection it walks.
                foreach (var duromaticComfortDevice in _duromaticComfortDevices)
                {
                    RegisterDuromaticComfortDevice(duromaticComfortDevice);
                }
            }

            // Load EgoHobDevice
            if (File.Exists(_pathEgoHobDeviceFile))
            {
                // Loaded hob devices get no PropertyChanged handler here, so later edits to them
                // are written only when RegisterEgoHobDevice saves.
                using (var sr = new StreamReader(_pathEgoHobDeviceFile))
                    _egoHobDevices = Newtonsoft.Json.JsonConvert.DeserializeObject<EnhancedObservableCollection<EgoHobDevice>>(sr.ReadToEnd());
                if (_egoHobDevices == null)
                {
                    using (var sr = new StreamReader(Path.Combine(path2DefaultDataFolder, EgoHobDeviceFilename)))
                        _egoHobDevices = Newtonsoft.Json.JsonConvert.DeserializeObject<EnhancedObservableCollection<EgoHobDevice>>(sr.ReadToEnd());
                }

                foreach (var egoHobDevice in _egoHobDevices)
                {
                    // On the first launch of a new build, a stored PSA12 hob is marked as not
                    // initialized again.
                    if (Xamarin.Essentials.VersionTracking.FirstLaunchForCurrentBuild == true && egoHobDevice.Id == DeviceId.PSA12 )
                    {
                        egoHobDevice.IsInitialized = false;
                    }
                    if (egoHobDevice.Id == DeviceId.PSA12)
                    {
                        // The step is filled from the model's Reached value only when models are
                        // loaded, the stored step is still 0 and Reached is above 0. A non-zero
                        // stored step is kept.
                        if (modelController.Models != null && egoHobDevice.AdditionalprobeNotificationStep == 0)
                        {
                            if (modelController.GetModel(14).AdditionalRemainingTimeAmount.Reached > 0)
                                egoHobDevice.AdditionalprobeNotificationStep = (int)modelController.GetModel(14).AdditionalRemainingTimeAmount.Reached;
                        }
                    }

                    // First throws if BluetoothDevices.Instance.Devices holds no device with the
                    // hob's Id, so that list must already contain every stored hob.
                    RegisterBluetoothDevice(BluetoothDevices.Instance.Devices.Where(device => device.Id == egoHobDevice.Id).First());
                    EgoHobDeviceManager.GetManager(egoHobDevice.Id);
                }
            }

            // Load Recipe Cookware Favorites
            if (File.Exists(_pathRecipeCookwareFavoriteFile))
            {
                // Cookware favourites, favourites and custom parameters get no handlers; they are
                // saved by the public methods that change them.
                using (var sr = new StreamReader(_pathRecipeCookwareFavoriteFile))
                    _recipeCookwareFavorites = Newtonsoft.Json.JsonConvert.DeserializeObject<EnhancedObservableCollection<CookwareFavoriteOfRecipe>>(sr.ReadToEnd());
                if (_recipeCookwareFavorites == null)
                {
                    using (var sr = new StreamReader(Path.Combine(path2DefaultDataFolder, RecipeCookwareFavoriteFilename)))
                        _recipeCookwareFavorites = Newtonsoft.Json.JsonConvert.DeserializeObject<EnhancedObservableCollection<CookwareFavoriteOfRecipe>>(sr.ReadToEnd());
                }
            }

            // Load Recipe Favorites (favorites by user)
            if (File.Exists(_pathRecipeFavoriteFile))
            {
                using (var sr = new StreamReader(_pathRecipeFavoriteFile))
                    _recipeFavorites = Newtonsoft.Json.JsonConvert.DeserializeObject<EnhancedObservableCollection<RecipeFavorite>>(sr.ReadToEnd());
                if (_recipeFavorites == null)
                {
                    using (var sr = new StreamReader(Path.Combine(path2DefaultDataFolder, RecipeFavoriteFilename)))
                        _recipeFavorites = Newtonsoft.Json.JsonConvert.DeserializeObject<EnhancedObservableCollection<RecipeFavorite>>(sr.ReadToEnd());
                }
            }

            // Load Recipe customparameters (new cooking times by user)
            if (File.Exists(_pathRecipeCustomParametersFile))
            {
                using (var sr = new StreamReader(_pathRecipeCustomParametersFile))
                    _recipeCustomParameters = Newtonsoft.Json.JsonConvert.DeserializeObject<EnhancedObservableCollection<RecipeCustomParameters>>(sr.ReadToEnd());
                if (_recipeCustomParameters == null)
                {
                    using (var sr = new StreamReader(Path.Combine(path2DefaultDataFolder, RecipeCustomParametersFilename)))
                        _recipeCustomParameters = Newtonsoft.Json.JsonConvert.DeserializeObject<EnhancedObservableCollection<RecipeCustomParameters>>(sr.ReadToEnd());
                }
            }
        }

        /// <summary>
        /// Writes the whole object each time and replaces any earlier file content.
        /// </summary>
        void Save(string path, object obj)
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(obj));
        }

        void SaveSettings()
        {
            // Load reads this file back as a string-to-string dictionary keyed by setting key, so
            // ToDictionary must serialize in that shape.
            Save(_pathSettingsFile, Settings.ToDictionary());
        }
        void SaveKeyValue()
        {
            Save(_pathKeyValueFile, KeyValueData.ToDictionary());
        }

        void SaveDuromaticComfortDevices()
        {
            Save(_pathDuromaticComfortDeviceFile, _duromaticComfortDevices);
        }

        void SaveEgoHobDevices()
        {
            Save(_pathEgoHobDeviceFile, _egoHobDevices);
        }

        void SaveRecipeCookwareFavorites()
        {
            Save(_pathRecipeCookwareFavoriteFile, _recipeCookwareFavorites);
        }

        void SaveRecipeFavorites()
        {
            Save(_pathRecipeFavoriteFile, _recipeFavorites);
        }

        void SaveRecipeCustomParameters()
        {
            Save(_pathRecipeCustomParametersFile, _recipeCustomParameters);
        }

        void SaveAll()
        {
            SaveSettings();
            SaveKeyValue();
            SaveDuromaticComfortDevices();
            SaveRecipeCookwareFavorites();
            SaveRecipeFavorites();
            SaveRecipeCustomParameters();
        }

        /// <summary>
        /// Every change to any registered setting rewrites the whole settings file through
        /// SettingKindDictPropertyChanged.
        /// </summary>
        void RegisterSetting(SettingKindDict skd)
        {
            Settings.Add(skd);
            skd.PropertyChanged += SettingKindDictPropertyChanged;
        }
        void RegisterKeyValue(StorableKeyValue skv)
        {
            KeyValueData.Add(skv);
            skv.PropertyChanged += StorableKeyValuePropertyChanged;
        }

        /// <summary>
        /// Only attaches the analytics handler; calling it twice for one device attaches it twice,
        /// so each expansion is tracked twice.
        /// </summary>
        public void RegisterBluetoothDevice(BluetoothDevice device)
        {
            device.PropertyChanged += BluetoothDevicePropertyChanged;
        }

        /// <summary>
        /// Adds the device only if it is not already in the list, but always subscribes. A repeat
        /// call leaves one entry that is saved twice per change.
        /// </summary>
        void RegisterDuromaticComfortDevice(DuromaticComfortDevice device)
        {
            if (!DuromaticComfortDevices.Any(registered => registered == device))
                DuromaticComfortDevices.Add(device);
            device.PropertyChanged += DuromaticComfortDevicePropertyChanged;
        }

        /// <summary>
        /// Keeps the paired hob's device and saves the devices.
        /// </summary>
        public void RegisterEgoHobDevice(EgoHobDevice device)
        {
            // No check for an existing entry: registering the same hob again adds a second one.
            // The file is rewritten right away.
            EgoHobDevices.Add(device);
            SaveEgoHobDevices();
        }

        /// <summary>
        /// Keeps one cookware choice per recipe: a new recipe id adds an entry, a known one has its
        /// cookware replaced. Single throws if the list already holds two entries with that id. The
        /// file is saved and the event tracked in both cases.
        /// </summary>
        public void RegisterOrUpdateRecipeCookwareFavorite(string recipeId, string cookwareId)
        {
            //checks if this recipeID is in the data list
            var query = _recipeCookwareFavorites.Where(recipeFavorite => recipeFavorite.RecipeID == recipeId);
            if (query.Count() == 0)
                _recipeCookwareFavorites.Add(new CookwareFavoriteOfRecipe(recipeId, cookwareId));
            else
            {
                //updates the entry with new values
                var recipeToUpdate = query.Single();
                recipeToUpdate.CookwareID = cookwareId;
                //call PropertyChanges to safe new data in json
                recipeToUpdate.RecipeID = recipeId;
            }
            SaveRecipeCookwareFavorites();
            EventTracking.SendEvent(EventTracking.Id.RecipeFavoriteCookwareSet, new { recipeId , cookwareId});
        }

        /// <summary>
        /// Adds the id if absent, removes it if present, then saves. There is no upper limit here;
        /// MarkRecipeAsFavorite adds that check.
        /// </summary>
        public void ToogleRecipeFavorite(string recipeId)
        {
            //checks if this recipeID is in the data list
            var query = _recipeFavorites.Where(recipeFavorite => recipeFavorite.RecipeID == recipeId);
            if (query.Count() == 0)
            {
                _recipeFavorites.Add(new RecipeFavorite(recipeId));
            }
            else
                _recipeFavorites.Remove(query.Single());
            SaveRecipeFavorites();
        }

        /// <summary>
        /// Marks the recipe as a favourite, unless the maximum number of favourites is reached; tells whether it is one.
        /// </summary>
        public bool MarkRecipeAsFavorite(string recipeId)
        {
            // An id that is already a favourite returns true without saving or counting it twice.
            if (_recipeFavorites.Any(recipeFavorite => recipeFavorite.RecipeID == recipeId))
                return true;
            // If the limit were 3 and three favourites were stored, a fourth id would return false
            // and nothing would change.
            if (_recipeFavorites.Count >= SharedConsts.Misc.MaximumNumberOfFavorites)
                return false;
            ToogleRecipeFavorite(recipeId);
            return true;
        }

        /// <summary>
        /// Removes the recipe from the favourites; tells whether it was one.
        /// </summary>
        public bool UnmarkRecipeAsFavorite(string recipeId)
        {
            // Returns false, and changes nothing, when the id is not a favourite; otherwise the
            // toggle removes it.
            if (!_recipeFavorites.Any(recipeFavorite => recipeFavorite.RecipeID == recipeId))
                return false;
            ToogleRecipeFavorite(recipeId);
            return true;
        }

        /// <summary>
        /// Replaces every stored value for one recipe part with the given set. With three stored
        /// values for ("r1", "2") and a dictionary of two, the three are removed and two added. An
        /// empty dictionary just clears that part. A null dictionary throws at the tracking call,
        /// before anything changes.
        /// </summary>
        public void SetRecipeCustomParameter(string recipeEntityId, string recipePartOrder, Dictionary<DiscreteParameter, double> parameters)
        {
            EventTracking.SendEvent(EventTracking.Id.RecipeChangedSetTime, new { recipeId = recipeEntityId, parametersCount = parameters.Count });

            //search for existing recipes with the given recipeId -> then delete
            _recipeCustomParameters
                .Where(o => o.RecipeEntityID == recipeEntityId && o.RecipePartOrder == recipePartOrder)
                .ToList()
                .ForEach(o => _recipeCustomParameters.Remove(o));

            //add the new custom parameters to the custom parameters storage, device independent as the parameters refer to the recipedatabase
            foreach (var parameter in parameters)
                _recipeCustomParameters.Add(new RecipeCustomParameters(recipeEntityId, recipePartOrder, parameter.Value, parameter.Key.Type));

            //save parameters
            SaveRecipeCustomParameters();
        }

        /// <summary>
        /// The sender and the property name are ignored: any change rewrites the full settings
        /// file.
        /// </summary>
        void SettingKindDictPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // all settings are bound to the repository, so we need here only to save the changed settings data
            SaveSettings();
        }

        /// <summary>
        /// Writes the same content as SaveKeyValue, so every key/value change rewrites the whole
        /// key/value file.
        /// </summary>
        void StorableKeyValuePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // all keyvalues are bound to the repository, so we need here only to save the changed keyvalue data
            Save(_pathKeyValueFile, KeyValueData.ToDictionary());
        }

        /// <summary>
        /// Only a change of Expanded to true sends an event. A Cooktop device is tracked as the hob
        /// adaptor, any other kind as the cook adaptor, with its manufacturer id and service ids.
        /// </summary>
        void BluetoothDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // only send servicekeys on expansion
            if (ScanProperty.Expanded.PropertyName().Equals(e.PropertyName))
            {
                if ((sender is BluetoothDevice device) && (device.Expanded == true))
                {
                    EventTracking.SendEvent(
                        device.Kind == Kind.Cooktop ? EventTracking.Id.Activate_HobAdaptor : EventTracking.Id.Activate_CookAdaptor,
                        new { DeviceManucaturerId = device.ManufacturerId, AdvertisedServices = device.ServiceIds });
                }
            }
        }

        /// <summary>
        /// Any property change on any registered Duromatic Comfort device rewrites the whole device
        /// file.
        /// </summary>
        void DuromaticComfortDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // all devices are bound to the repository, so we need here only to save the changed settings data
            SaveDuromaticComfortDevices();
        }

        /// <summary>
        /// Repeats the data folder check from the constructor and then creates LogPath, which may
        /// lie outside the data folder when Init got a log path.
        /// </summary>
        void InitLogPath()
        {
            // Create hierarchy of directories and files if not already existing
            if (!Directory.Exists(_pathRootDataDirectory))
                Directory.CreateDirectory(_pathRootDataDirectory);
            Directory.CreateDirectory(LogPath);
        }

        /// <summary>
        /// Assigned once in InitKeyValueData and registered there, so each instance is the one
        /// whose changes are saved.
        /// </summary>
        public TestMode TestMode { get; private set; }
        public Server Server { get; private set; }
        public KeyValue.Analytics Analytics { get; private set; }
        public AnalyticsUserId AnalyticsUserId { get; private set; }
        public ShowPromotion ShowPromotion { get; private set; }
        public StoveSerialNumber StoveSerialNumber { get; private set; }
        public DialogCookTime DialogCookTime { get; private set; }
        public DialogCooktopDistance DialogCooktopDistance { get; private set; }
        public DialogLocalNotifications DialogLocalNotifications { get; private set; }
        public DialogBluetoothPermission DialogBluetoothPermission { get; private set; }
        public DialogVolume DialogVolume { get; private set; }
        public DialogFavoriteEmpty DialogFavoriteEmpty { get; private set; }
        public DialogComfortInitialize DialogComfortInitialize { get; private set; }

        /// <summary>
        /// Each object is created with its own default and added to KeyValueData before Load, so
        /// Load can find it by key.
        /// </summary>
        void InitKeyValueData()
        {
            RegisterKeyValue(TestMode = new TestMode());
            RegisterKeyValue(Server = new Server());
            RegisterKeyValue(Analytics = new KeyValue.Analytics());
            RegisterKeyValue(AnalyticsUserId = new AnalyticsUserId());
            RegisterKeyValue(ShowPromotion = new ShowPromotion());
            RegisterKeyValue(StoveSerialNumber = new StoveSerialNumber());
            RegisterKeyValue(DialogCookTime = new DialogCookTime());
            RegisterKeyValue(DialogCooktopDistance = new DialogCooktopDistance());
            RegisterKeyValue(DialogLocalNotifications = new DialogLocalNotifications());
            RegisterKeyValue(DialogBluetoothPermission = new DialogBluetoothPermission());
            RegisterKeyValue(DialogVolume = new DialogVolume());
            RegisterKeyValue(DialogFavoriteEmpty = new DialogFavoriteEmpty());
            RegisterKeyValue(DialogComfortInitialize = new DialogComfortInitialize());
        }

        public AppLanguage AppLanguage { get; private set; }
        public Altitude Altitude { get; private set; }
        public TemperatureUnit TemperatureUnit { get; private set; }
        public Stove Stove { get; private set; }
        public StoveKind StoveKind { get; private set; }
        public StoveLevels StoveLevels { get; private set; }
        public StoveZones StoveZones { get; private set; }
        public StoveHasBoost StoveHasBoost { get; private set; }
        public Pots Pots { get; private set; }
        public WelcomePages WelcomePages { get; private set; }
        public VersionInformation VersionInformation { get; private set; }

        /// <summary>
        /// Settings must be registered before Load, which copies saved values onto them and then
        /// reads AppLanguage for the language message.
        /// </summary>
        void InitSettings()
        {
            RegisterSetting(AppLanguage = new AppLanguage());
            RegisterSetting(Altitude = new Altitude());
            RegisterSetting(TemperatureUnit = new TemperatureUnit());
            RegisterSetting(Stove = new Stove());
            RegisterSetting(StoveKind = new StoveKind());
            RegisterSetting(StoveLevels = new StoveLevels());
            RegisterSetting(StoveZones = new StoveZones());
            RegisterSetting(StoveHasBoost = new StoveHasBoost());
            RegisterSetting(Pots = new Pots());
            RegisterSetting(WelcomePages = new WelcomePages());
            RegisterSetting(VersionInformation = new VersionInformation());
        }

        /// <summary>
        /// Builds a new object on every read from the current setting values. Boost counts as on
        /// only when StoveHasBoost holds "True". Altitude is passed in metres with a fixed second
        /// value.
        /// </summary>
        public StoveParameters StoveParameters
        {
            get
            {
                return new StoveParameters(StoveKind.Value, StoveLevels.Value, StoveHasBoost.Value == true.ToString(), StoveZones.Value, Pots.Value, new ComfortControl.Facade.Metrics(Altitude.Meters, 1013.25));
            }
        }
    }
}
