namespace Master_Line.Languages {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Language() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Master_Line.Languages.Language", typeof(Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AbsolutePlaytime {
            get {
                return ResourceManager.GetString("AbsolutePlaytime", resourceCulture);
            }
        }
        
        public static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        
        public static string AppSubNameChildren {
            get {
                return ResourceManager.GetString("AppSubNameChildren", resourceCulture);
            }
        }
        
        public static string AppVersion {
            get {
                return ResourceManager.GetString("AppVersion", resourceCulture);
            }
        }
        
        public static string AutoRotateMode {
            get {
                return ResourceManager.GetString("AutoRotateMode", resourceCulture);
            }
        }
        
        public static string BoardSymbols {
            get {
                return ResourceManager.GetString("BoardSymbols", resourceCulture);
            }
        }
        
        public static string Diff_Easy {
            get {
                return ResourceManager.GetString("Diff_Easy", resourceCulture);
            }
        }
        
        public static string Diff_Hard {
            get {
                return ResourceManager.GetString("Diff_Hard", resourceCulture);
            }
        }
        
        public static string Diff_Normal {
            get {
                return ResourceManager.GetString("Diff_Normal", resourceCulture);
            }
        }
        
        public static string Difficulty {
            get {
                return ResourceManager.GetString("Difficulty", resourceCulture);
            }
        }
        
        public static string Feedback {
            get {
                return ResourceManager.GetString("Feedback", resourceCulture);
            }
        }
        
        public static string FieldAnimationDeactivated {
            get {
                return ResourceManager.GetString("FieldAnimationDeactivated", resourceCulture);
            }
        }
        
        public static string GameEnd {
            get {
                return ResourceManager.GetString("GameEnd", resourceCulture);
            }
        }
        
        public static string GameNotes {
            get {
                return ResourceManager.GetString("GameNotes", resourceCulture);
            }
        }
        
        public static string GameTypeNormal {
            get {
                return ResourceManager.GetString("GameTypeNormal", resourceCulture);
            }
        }
        
        public static string GameTypeTime {
            get {
                return ResourceManager.GetString("GameTypeTime", resourceCulture);
            }
        }
        
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        public static string HelpHint1 {
            get {
                return ResourceManager.GetString("HelpHint1", resourceCulture);
            }
        }
        
        public static string HelpHint2 {
            get {
                return ResourceManager.GetString("HelpHint2", resourceCulture);
            }
        }
        
        public static string HelpHint3 {
            get {
                return ResourceManager.GetString("HelpHint3", resourceCulture);
            }
        }
        
        public static string HighScore {
            get {
                return ResourceManager.GetString("HighScore", resourceCulture);
            }
        }
        
        public static string HighScorePlayDateAndTimeItem {
            get {
                return ResourceManager.GetString("HighScorePlayDateAndTimeItem", resourceCulture);
            }
        }
        
        public static string HighScoreScoreItem {
            get {
                return ResourceManager.GetString("HighScoreScoreItem", resourceCulture);
            }
        }
        
        public static string InputDuringAnimation {
            get {
                return ResourceManager.GetString("InputDuringAnimation", resourceCulture);
            }
        }
        
        public static string Local {
            get {
                return ResourceManager.GetString("Local", resourceCulture);
            }
        }
        
        public static string LocalHighscore {
            get {
                return ResourceManager.GetString("LocalHighscore", resourceCulture);
            }
        }
        
        public static string MoreApps {
            get {
                return ResourceManager.GetString("MoreApps", resourceCulture);
            }
        }
        
        public static string OnlineHighscore {
            get {
                return ResourceManager.GetString("OnlineHighscore", resourceCulture);
            }
        }
        
        public static string OnlineHighscoreDeactivated {
            get {
                return ResourceManager.GetString("OnlineHighscoreDeactivated", resourceCulture);
            }
        }
        
        public static string OnlineHighscoreNotActivated {
            get {
                return ResourceManager.GetString("OnlineHighscoreNotActivated", resourceCulture);
            }
        }
        
        public static string OnlinePlayMessage {
            get {
                return ResourceManager.GetString("OnlinePlayMessage", resourceCulture);
            }
        }
        
        public static string PersonalRecord {
            get {
                return ResourceManager.GetString("PersonalRecord", resourceCulture);
            }
        }
        
        public static string Player {
            get {
                return ResourceManager.GetString("Player", resourceCulture);
            }
        }
        
        public static string PlayerName {
            get {
                return ResourceManager.GetString("PlayerName", resourceCulture);
            }
        }
        
        public static string PlayGame {
            get {
                return ResourceManager.GetString("PlayGame", resourceCulture);
            }
        }
        
        public static string Rank {
            get {
                return ResourceManager.GetString("Rank", resourceCulture);
            }
        }
        
        public static string RankDayly {
            get {
                return ResourceManager.GetString("RankDayly", resourceCulture);
            }
        }
        
        public static string RankOverall {
            get {
                return ResourceManager.GetString("RankOverall", resourceCulture);
            }
        }
        
        public static string RankWeekly {
            get {
                return ResourceManager.GetString("RankWeekly", resourceCulture);
            }
        }
        
        public static string RateApp {
            get {
                return ResourceManager.GetString("RateApp", resourceCulture);
            }
        }
        
        public static string RepeatGame {
            get {
                return ResourceManager.GetString("RepeatGame", resourceCulture);
            }
        }
        
        public static string RepeatGameText {
            get {
                return ResourceManager.GetString("RepeatGameText", resourceCulture);
            }
        }
        
        public static string RotatedMode {
            get {
                return ResourceManager.GetString("RotatedMode", resourceCulture);
            }
        }
        
        public static string Rotation {
            get {
                return ResourceManager.GetString("Rotation", resourceCulture);
            }
        }
        
        public static string SelectGame {
            get {
                return ResourceManager.GetString("SelectGame", resourceCulture);
            }
        }
        
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string SymbolCircle {
            get {
                return ResourceManager.GetString("SymbolCircle", resourceCulture);
            }
        }
        
        public static string SymbolHeart {
            get {
                return ResourceManager.GetString("SymbolHeart", resourceCulture);
            }
        }
        
        public static string SymbolStar {
            get {
                return ResourceManager.GetString("SymbolStar", resourceCulture);
            }
        }
        
        public static string UseOnlineHighScore {
            get {
                return ResourceManager.GetString("UseOnlineHighScore", resourceCulture);
            }
        }
        
        public static string VibrateWhenNotPossibleToMove {
            get {
                return ResourceManager.GetString("VibrateWhenNotPossibleToMove", resourceCulture);
            }
        }
    }
}
