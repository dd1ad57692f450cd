using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Serialization;

namespace Engine
{
    /// <summary>
    /// The player's settings and level progress, kept across restarts, and the interface texts of
    /// the chosen language.
    /// </summary>
    public class GameSettings
    {
        /// <summary>
        /// Language tables whose names differ from the MSG_ fields they fill.
        /// </summary>
        private static readonly Dictionary<string, string> tableNames = new Dictionary<string, string>
        {
            { "LVLCOMP", "LVLCOMp" }, { "NEWITMUNLOCK", "NEWITMUNLoCK" }, { "TANYAISANCTION", "TANYAISACTION" },
            { "JEEPISANCTION", "JEEPISACTION" }, { "SHOP", "SERVICEAREA" }
        };

        [JsonIgnore]
        public Language Language = new Language();

        public string Lang = "EN";
        public bool IsSound = true;
        public bool IsMusic = true;
        public bool IsTheFirst = true;
        public int LastDayOfYear;
        public string LastStage = "A";

        [JsonInclude]
        private HashSet<string> playedLevels = new HashSet<string>();
        [JsonInclude]
        private HashSet<string> passedLevels = new HashSet<string>();

        public GameSettings(GameEngine pTheGame)
        {
        }

        [JsonConstructor]
        private GameSettings()
        {
        }

        public void LoadSettings()
        {
            SaveFile.Read(this);
            ChangeLang(Lang);
        }

        public void SaveSettings()
        {
            SaveFile.Write(this);
        }

        /// <summary>
        /// Fills every MSG_ field that has a table with the table's text for this language code.
        /// </summary>
        public void ChangeLang(string pLang)
        {
            int row = Language.GetLangIndex(pLang);
            foreach (FieldInfo field in typeof(Language).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                string name = field.Name.Substring("MSG_".Length);
                if (tableNames.ContainsKey(name))
                    name = tableNames[name];
                FieldInfo table = typeof(Language).GetField(name, BindingFlags.Public | BindingFlags.Static);
                if (table != null)
                    field.SetValue(Language, ((string[,])table.GetValue(null))[row, 1]);
            }
        }

        public bool IsLevelPlayed(string pStage, int pLevel)
        {
            return playedLevels.Contains(pStage + pLevel);
        }

        public bool IsLevelPassed(string pStage, int pLevel)
        {
            return passedLevels.Contains(pStage + pLevel);
        }

        /// <summary>
        /// Marks the level played, and passed on a victory; a passed level stays passed.
        /// </summary>
        public void SaveLevel(string pStage, int pLevel, bool pIsVictory)
        {
            playedLevels.Add(pStage + pLevel);
            if (pIsVictory)
                passedLevels.Add(pStage + pLevel);
            SaveSettings();
        }
    }
}
