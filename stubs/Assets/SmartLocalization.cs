// Stand-in for the "Smart Localization" asset: a language manager that reads key=value text files
// (UTF-8, one per language code, e.g. Languages/en.txt, Languages/hi-IN.txt) from the Languages
// folder next to the running program, and tells subscribers when the language changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    public class SmartCultureInfo
    {
        public string languageCode;

        public SmartCultureInfo(string languageCode)
        {
            this.languageCode = languageCode;
        }
    }

    /// <summary>
    /// Persistent manager made on first use of Instance (language "en"), on its own
    /// DontDestroyOnLoad object, so the stand-in engine's reset removes it like any other object.
    /// </summary>
    public class LanguageManager : MonoBehaviour
    {
        public const string DefaultLanguage = "en";

        static LanguageManager instance;

        /// <summary>Folder holding the language files; AppContext.BaseDirectory/Languages unless set.</summary>
        public static string LanguagesFolder = Path.Combine(AppContext.BaseDirectory, "Languages");

        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public event ChangeLanguageEventHandler OnChangeLanguage;

        public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

        public static bool HasInstance
        {
            get { return instance != null; }
        }

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    UnityEngine.GameObject go = new UnityEngine.GameObject("LanguageManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<LanguageManager>();
                    instance.Load(DefaultLanguage);
                }
                return instance;
            }
        }

        /// <summary>The text of key in the current language, or null when the key is missing.</summary>
        public string GetTextValue(string key)
        {
            string value;
            if (key != null && texts.TryGetValue(key, out value))
            {
                return value;
            }
            Debug.Log("LanguageManager: no text for key '" + key + "'");
            return null;
        }

        /// <summary>Loads the language file and raises OnChangeLanguage; false when there is no file.</summary>
        public bool ChangeLanguage(string languageCode)
        {
            if (!Load(languageCode))
            {
                return false;
            }
            ChangeLanguageEventHandler handlers = OnChangeLanguage;
            if (handlers != null)
            {
                foreach (ChangeLanguageEventHandler h in handlers.GetInvocationList())
                {
                    // Skip subscribers whose object was destroyed without unsubscribing.
                    UnityEngine.Object owner = h.Target as UnityEngine.Object;
                    if (h.Target is UnityEngine.Object && owner == null)
                    {
                        continue;
                    }
                    h(this);
                }
            }
            return true;
        }

        bool Load(string languageCode)
        {
            string file = Path.Combine(LanguagesFolder, languageCode + ".txt");
            if (!File.Exists(file))
            {
                Debug.Log("LanguageManager: no language file " + file);
                if (CurrentlyLoadedCulture == null)
                {
                    CurrentlyLoadedCulture = new SmartCultureInfo(languageCode);
                }
                return false;
            }
            texts.Clear();
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.Length == 0 || line.StartsWith("#") || eq <= 0)
                {
                    continue;
                }
                texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
            }
            CurrentlyLoadedCulture = new SmartCultureInfo(languageCode);
            return true;
        }
    }
}
