/*
 * Keeps one shared settings object, filled from a JSON file the first time Instance is read, and
 * writes its four string properties back to that file when SaveConfig is called.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace IXVEVO.SCCM.Asset
{
    /// <summary>
    /// Keeps the sign-in token, the user name, the server version and its display strings between
    /// runs, in a settings file in the user's application-data folder.
    /// </summary>
    public class ApplicationDataManager
    {
        public static readonly string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IXVEVO");
        private static readonly string ConfigPath = Path.Combine(DataFolder, "SELBELIA_Config.json");

        private static ApplicationDataManager _Instance;
        public static ApplicationDataManager Instance
        {
            get
            {
                // The file is read only on this first access; later reads return the same object,
                // even if the file changes.
                if (_Instance == null) {
                    _Instance = new ApplicationDataManager();
                    if (File.Exists(ConfigPath)) {
                        // Properties missing from the JSON keep their null defaults.
                        JsonConvert.PopulateObject(File.ReadAllText(ConfigPath), _Instance);
                    }
                }
                return _Instance;
            }
        }

        public string SELBELIA_Token { get; set; }
        public string SELBELIA_Username { get; set; }
        public string SELBELIA_Version { get; set; }
        public string SELBELIA_DisplayString { get; set; }

        private ApplicationDataManager() { }

        public void SaveConfig()
        {
            // Creating the folder first lets the first save succeed; it has no effect if the
            // folder already exists.
            Directory.CreateDirectory(DataFolder);
            File.WriteAllText(ConfigPath, JsonConvert.SerializeObject(this));
        }
    }
}
