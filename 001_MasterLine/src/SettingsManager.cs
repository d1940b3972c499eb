/*
 * Extends the library SettingsManager with this game's settings, the brushes used to draw cells,
 * and file helpers for isolated storage. Instance settings go through the base class's TryGetValue
 * and SaveValue under fixed keys, and each getter supplies a default when nothing is stored. The
 * static helpers open a file in the application's isolated store, wrap it in a Unicode
 * BinaryWriter or BinaryReader for the given action, and dispose both afterwards. Callers choose
 * whether an exception is rethrown or swallowed. Save games are kept one file per GameType, named
 * from the enum's integer value.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using Master_Line.Languages;
using Master_Line.Logic;
using CALSARIO.Library;
using System.IO;
using System.Text;
using System.IO.IsolatedStorage;

namespace Master_Line
{
    public class SettingsManager : CALSARIO.Library.SettingsManager
    {
        /// <summary>
        /// Formatted with the GameType's integer value, so a type whose value is 3 maps to
        /// SaveGame_3.DAT.
        /// </summary>
        private const string SaveGameFileNameF = "SaveGame_{0}.DAT";

        private const string UserNameKey = "UserName";
        private const string AbsolutePlayTimeKey = "AbsolutePlayTime";
        /// <summary>
        /// The bool stored under this key means that animation is disabled, not enabled.
        /// </summary>
        private const string GeneralAnimationKey = "AnimationKey";
        private const string VibrateWhenImpossibleKey = "VibrateOnImpossible";
        private const string UseOnlineHighScoreKey = "UseOnlineHighScore";
        
        private const string ShowPlayerNameMessageKey = "ShowPlayerNameMessage";
        private const string HighScoreRecordsToDisplayKey = "HighScoreRecordsToDisplay";

        
        static SolidColorBrush scb = new SolidColorBrush(Color.FromArgb(255, 109, 176, 255));
        /// <summary>
        /// Field reads these static brushes when it paints a cell as normal or selected. Both
        /// selected brushes start as the phone foreground brush.
        /// </summary>
        public static Brush NormalFieldBorderBrush = PhoneResourceBrushes.PhoneForegroundBrush;
        public static Brush NormalFieldBrush = PhoneResourceBrushes.PhoneBackgroundBrush;
        
        public static Brush SelectedFieldBrush = PhoneResourceBrushes.PhoneForegroundBrush;
        public static Brush SelectedFieldBorderBrush = PhoneResourceBrushes.PhoneForegroundBrush;

        /// <summary>
        /// Created on the first read of Instance and reused for every later read.
        /// </summary>
        private static SettingsManager instance;
        public static SettingsManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new SettingsManager();
                return instance;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to reach the instance settings.
        /// </summary>
        private SettingsManager()
        { }

        /// <summary>
        /// One store handle is shared by every static file helper. It is obtained when the type is
        /// first initialized.
        /// </summary>
        static private IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForApplication();
        
        public static void DoInBinaryWriterContext(string fileName, Action<BinaryWriter> action, bool throwException)
        {
            try
            {
                // FileMode.Create truncates an existing file, so each save replaces the old
                // content instead of adding to it.
                using (var fs = isolatedStorageFile.OpenFile(fileName, FileMode.Create))
                using (var bw = new BinaryWriter(fs, Encoding.Unicode))
                {
                   action(bw);
                }                
            }
            catch (Exception)
            {
                // With throwException set to false, any failure in opening, writing or the action
                // itself is swallowed, and the caller gets no sign of it.
                if (throwException)
                    throw;
            }
        }

        public static void DoInBinaryReaderContext(string fileName, Action<BinaryReader> action, bool throwException)
        {            
            try
            {
                // FileMode.Open throws when the file is missing, and the catch below then rethrows
                // or swallows that exception.
                using (var fs = isolatedStorageFile.OpenFile(fileName, FileMode.Open))
                using (var br = new BinaryReader(fs, Encoding.Unicode))
                {
                    action(br);
                }
            }
            catch (Exception)
            {
                if (throwException)
                    throw;
            }
        }

        public static bool FileExists(string fileName)
        {
            return isolatedStorageFile.FileExists(fileName);
        }

        public static string SaveGameFileName(GameType gameType)
        {
            return string.Format(SaveGameFileNameF, ((int)gameType).ToString());
        }

        public static bool SaveGameFileExists(GameType gameType)
        {
            return isolatedStorageFile.FileExists(SaveGameFileName(gameType));
        }

        public static void DoInSaveGameBinaryWriter(GameType gameType, Action<BinaryWriter> action, bool throwException)
        { DoInBinaryWriterContext(SaveGameFileName(gameType), action, throwException); }

        public static void DoInSaveGameBinaryReader(GameType gameType, Action<BinaryReader> action, bool throwException)
        {  DoInBinaryReaderContext(SaveGameFileName(gameType), action, throwException);}



        /// <summary>
        /// Does nothing when no save exists for the type.
        /// </summary>
        public static void DeleteSavedGameIfExists(GameType gameType)
        {
            if (SaveGameFileExists(gameType))
                isolatedStorageFile.DeleteFile(SaveGameFileName(gameType));
        }
        
        /// <summary>
        /// Returns the user's name. Maximum length is set to 30. If the length of the name is greater than 30, it is truncated.
        /// </summary>
        /// <returns></returns>
        public string GetUserName()
        {
            // Until a name is saved, the default is the localized player word followed by the
            // culture name in parentheses, for example ending in " (en-US)". The 30-character cap
            // applies to stored names as well as the default.
            return TryGetValue<string>(UserNameKey, Language.Player + " (" + CultureInfo.CurrentCulture.Name + ")").MaxLengthControl(30);
        }

        public void SetUserName(string name)
        {
            SaveValue(UserNameKey, name.MaxLengthControl(30));
        }

        public void AddToAbsolutePlayTime(TimeSpan timeSpan)
        {
            // Reads the stored total, adds the span and saves the sum. For example, 1 h stored
            // plus 15 min gives 1 h 15 min, and the total starts from zero when nothing is stored.
            SaveValue(AbsolutePlayTimeKey, GetAbsolutePlayTime().Add(timeSpan));
        }

        public TimeSpan GetAbsolutePlayTime()
        {
            return TryGetValue<TimeSpan>(AbsolutePlayTimeKey, new TimeSpan(0));
        }

       


        public void SetAnimationDisabled(bool disabled)
        {
            SaveValue(GeneralAnimationKey, disabled);
        }

        public bool GetAnimationDisabled()
        {
            // Defaults to false, so animations stay on until the player turns them off.
            return TryGetValue<bool>(GeneralAnimationKey, false);
        }

        public bool GetVibrateWhenImpossible()
        {
            // Defaults to true, as do the online high-score and player-name-message settings
            // below.
            return TryGetValue<bool>(VibrateWhenImpossibleKey, true);
        }

        public void SetVibrateWhenImpossible(bool vibrate)
        {
            SaveValue(VibrateWhenImpossibleKey, vibrate);
        }


        public bool GetUseOnlineHighscore()
        {            
            return TryGetValue<bool>(UseOnlineHighScoreKey,true); 
        }

        public void SetUseOnlineHighscore(bool useOnlineHS)
        {
            SaveValue(UseOnlineHighScoreKey, useOnlineHS);
        }


        public bool ShowChangePlayerNameMessage
        {
            get { return TryGetValue<bool>(ShowPlayerNameMessageKey,true); }
            set { SaveValue(ShowPlayerNameMessageKey, value); }
        }


        public int HighScoreRecordsToDisplay
        {
            // The type argument is inferred from the default of 25, so the value is read as an
            // int.
            get { return TryGetValue(HighScoreRecordsToDisplayKey, 25); }
            set { SaveValue(HighScoreRecordsToDisplayKey, value); }
        }

        public void SetAppType(App.AppType appType)
        {            
            // Stored under a literal "AppType" key, and reads fall back to StandardEdition when no
            // value is saved.
            SaveValue("AppType", appType);
        }

        public App.AppType GetAppType()
        {                        
            return TryGetValue<App.AppType>("AppType", App.AppType.StandardEdition);
        }
    }
}
