namespace CALSARIO.Library.Languages {
    using System.Reflection;

    

    

    /// <summary>

    ///   Eine stark typisierte Ressourcenklasse zum Nachschlagen von lokalisierten Zeichenfolgen usw.

    /// </summary>

    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert

    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.

    // Um Änderungen hinzuzufügen oder zu entfernen, bearbeiten Sie die ResX-Datei und führen Sie ResGen

    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]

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

                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CALSARIO.Library.Languages.Language", typeof(Language).Assembly);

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

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die AccentColor ähnelt.

        /// </summary>

        public static string AccentColor {

            get {

                return ResourceManager.GetString("AccentColor", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Lerne Englisch. Das Englisch Lern- und Trainingsprogramm für Dein Windows Phone! ähnelt.

        /// </summary>

        public static string APP_Description_EnglishTrainee {

            get {

                return ResourceManager.GetString("APP_Description_EnglishTrainee", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die English Trainee XT v1.5 ähnelt.

        /// </summary>

        public static string APP_Description_EnglishTraineeXT {

            get {

                return ResourceManager.GetString("APP_Description_EnglishTraineeXT", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Hexa Mines \$ ähnelt.

        /// </summary>

        public static string APP_Description_HexaMines {

            get {

                return ResourceManager.GetString("APP_Description_HexaMines", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Master Lines \$ ähnelt.

        /// </summary>

        public static string APP_Description_Master_Lines {

            get {

                return ResourceManager.GetString("APP_Description_Master_Lines", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Metro Dictate ähnelt.

        /// </summary>

        public static string APP_Description_Metro_Dictate {

            get {

                return ResourceManager.GetString("APP_Description_Metro_Dictate", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Metro Dictate Free v. 1.5.0.1 ähnelt.

        /// </summary>

        public static string APP_Description_Metro_Dictate_Free {

            get {

                return ResourceManager.GetString("APP_Description_Metro_Dictate_Free", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Metro Lines ähnelt.

        /// </summary>

        public static string APP_Description_Metro_Lines {

            get {

                return ResourceManager.GetString("APP_Description_Metro_Lines", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Metro Mines \$ ähnelt.

        /// </summary>

        public static string APP_Description_Metro_Mines {

            get {

                return ResourceManager.GetString("APP_Description_Metro_Mines", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die My Fitness App ähnelt.

        /// </summary>

        public static string APP_Description_My_Fitness_App {

            get {

                return ResourceManager.GetString("APP_Description_My_Fitness_App", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die My Fitness App Free ähnelt.

        /// </summary>

        public static string APP_Description_My_Fitness_App_Free {

            get {

                return ResourceManager.GetString("APP_Description_My_Fitness_App_Free", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Personal Budget ähnelt.

        /// </summary>

        public static string APP_Description_Personal_Budget {

            get {

                return ResourceManager.GetString("APP_Description_Personal_Budget", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Str8ts v1.4 ähnelt.

        /// </summary>

        public static string APP_Description_Str8ts {

            get {

                return ResourceManager.GetString("APP_Description_Str8ts", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Synonym Trainer ähnelt.

        /// </summary>

        public static string APP_Description_SynonymTrainer {

            get {

                return ResourceManager.GetString("APP_Description_SynonymTrainer", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Time Line \$ ähnelt.

        /// </summary>

        public static string APP_Description_Time_Line {

            get {

                return ResourceManager.GetString("APP_Description_Time_Line", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Time Line Free ähnelt.

        /// </summary>

        public static string APP_Description_Time_Line_Free {

            get {

                return ResourceManager.GetString("APP_Description_Time_Line_Free", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die UfoControl v1.5 ähnelt.

        /// </summary>

        public static string APP_Description_UfoControl {

            get {

                return ResourceManager.GetString("APP_Description_UfoControl", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Zurück ähnelt.

        /// </summary>

        public static string Back {

            get {

                return ResourceManager.GetString("Back", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Blau ähnelt.

        /// </summary>

        public static string Blue {

            get {

                return ResourceManager.GetString("Blue", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Braun ähnelt.

        /// </summary>

        public static string Brown {

            get {

                return ResourceManager.GetString("Brown", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Tag ähnelt.

        /// </summary>

        public static string Day {

            get {

                return ResourceManager.GetString("Day", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Tage ähnelt.

        /// </summary>

        public static string Days {

            get {

                return ResourceManager.GetString("Days", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Diese Meldung nicht erneut anzeigen ähnelt.

        /// </summary>

        public static string DonShowThisMessageAgain {

            get {

                return ResourceManager.GetString("DonShowThisMessageAgain", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Rückmeldung an die Entwickler ähnelt.

        /// </summary>

        public static string Feedback {

            get {

                return ResourceManager.GetString("Feedback", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Rückmeldung an den Entwickler der App ähnelt.

        /// </summary>

        public static string FeedbackAbout {

            get {

                return ResourceManager.GetString("FeedbackAbout", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Grün ähnelt.

        /// </summary>

        public static string Green {

            get {

                return ResourceManager.GetString("Green", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Stunde ähnelt.

        /// </summary>

        public static string Hour {

            get {

                return ResourceManager.GetString("Hour", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Stunden ähnelt.

        /// </summary>

        public static string Hours {

            get {

                return ResourceManager.GetString("Hours", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Info ähnelt.

        /// </summary>

        public static string Info {

            get {

                return ResourceManager.GetString("Info", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Just App News unfortunately no published news for your language yet, but still app news available ähnelt.

        /// </summary>

        public static string JustAppNews {

            get {

                return ResourceManager.GetString("JustAppNews", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die let app show news from general sources ähnelt.

        /// </summary>

        public static string JustGeneralNews {

            get {

                return ResourceManager.GetString("JustGeneralNews", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die en-US ähnelt.

        /// </summary>

        public static string LanguageKey {

            get {

                return ResourceManager.GetString("LanguageKey", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Pinkgrün ähnelt.

        /// </summary>

        public static string Lime {

            get {

                return ResourceManager.GetString("Lime", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Magenta ähnelt.

        /// </summary>

        public static string Magenta {

            get {

                return ResourceManager.GetString("Magenta", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Orange ähnelt.

        /// </summary>

        public static string Mango {

            get {

                return ResourceManager.GetString("Mango", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Max ähnelt.

        /// </summary>

        public static string Max {

            get {

                return ResourceManager.GetString("Max", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Millisekunde ähnelt.

        /// </summary>

        public static string Millisecond {

            get {

                return ResourceManager.GetString("Millisecond", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Millisekunden ähnelt.

        /// </summary>

        public static string Milliseconds {

            get {

                return ResourceManager.GetString("Milliseconds", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Min ähnelt.

        /// </summary>

        public static string Min {

            get {

                return ResourceManager.GetString("Min", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Minute ähnelt.

        /// </summary>

        public static string Minute {

            get {

                return ResourceManager.GetString("Minute", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Minuten ähnelt.

        /// </summary>

        public static string Minutes {

            get {

                return ResourceManager.GetString("Minutes", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Monat ähnelt.

        /// </summary>

        public static string Month {

            get {

                return ResourceManager.GetString("Month", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Monate ähnelt.

        /// </summary>

        public static string Months {

            get {

                return ResourceManager.GetString("Months", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Neuigkeiten ähnelt.

        /// </summary>

        public static string News {

            get {

                return ResourceManager.GetString("News", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Pink ähnelt.

        /// </summary>

        public static string Pink {

            get {

                return ResourceManager.GetString("Pink", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Violett ähnelt.

        /// </summary>

        public static string Purple {

            get {

                return ResourceManager.GetString("Purple", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Rot ähnelt.

        /// </summary>

        public static string Red {

            get {

                return ResourceManager.GetString("Red", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Sekunde ähnelt.

        /// </summary>

        public static string Second {

            get {

                return ResourceManager.GetString("Second", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Sekunden ähnelt.

        /// </summary>

        public static string Seconds {

            get {

                return ResourceManager.GetString("Seconds", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Türkis ähnelt.

        /// </summary>

        public static string Teal {

            get {

                return ResourceManager.GetString("Teal", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die cm ähnelt.

        /// </summary>

        public static string UnitSizeCM {

            get {

                return ResourceManager.GetString("UnitSizeCM", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die feet ähnelt.

        /// </summary>

        public static string UnitSizeFeet {

            get {

                return ResourceManager.GetString("UnitSizeFeet", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Zoll ähnelt.

        /// </summary>

        public static string UnitSizeInch {

            get {

                return ResourceManager.GetString("UnitSizeInch", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die m ähnelt.

        /// </summary>

        public static string UnitSizeM {

            get {

                return ResourceManager.GetString("UnitSizeM", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die kilogram ähnelt.

        /// </summary>

        public static string UnitWeightKG {

            get {

                return ResourceManager.GetString("UnitWeightKG", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die kg ähnelt.

        /// </summary>

        public static string UnitWeightKG_Short {

            get {

                return ResourceManager.GetString("UnitWeightKG_Short", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die pound ähnelt.

        /// </summary>

        public static string UnitWeightPound {

            get {

                return ResourceManager.GetString("UnitWeightPound", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die lbs ähnelt.

        /// </summary>

        public static string UnitWeightPound_Short {

            get {

                return ResourceManager.GetString("UnitWeightPound_Short", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Woche ähnelt.

        /// </summary>

        public static string Week {

            get {

                return ResourceManager.GetString("Week", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Wochen ähnelt.

        /// </summary>

        public static string Weeks {

            get {

                return ResourceManager.GetString("Weeks", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Jahr ähnelt.

        /// </summary>

        public static string Year {

            get {

                return ResourceManager.GetString("Year", resourceCulture);

            }

        }

        

        /// <summary>

        ///   Sucht eine lokalisierte Zeichenfolge, die Jahren ähnelt.

        /// </summary>

        public static string Years {

            get {

                return ResourceManager.GetString("Years", resourceCulture);

            }

        }

    }

}
