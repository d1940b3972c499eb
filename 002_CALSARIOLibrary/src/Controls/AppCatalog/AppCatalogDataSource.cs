/*
 * Supplies a fixed, in-code list of app entries and wraps Windows Phone marketplace tasks for
 * them. Items() builds the list lazily with yield, so every call creates new AppCatalogItem
 * objects. Item, Items(exceptApp) and HasAppId all go through it and match by AppName with exact,
 * case-sensitive string comparison. Each marketplace method creates a task, fills it, calls Show
 * and swallows any exception, so callers get no signal if a task cannot open.
 * OpenMarketplaceBuyApp resolves the app's AppId through Item before showing the detail page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALSARIO.Library.Controls.AppCatalog;
using CALSARIO.Library.Languages;
using Microsoft.Phone.Tasks;

namespace CALSARIO.Library.Controls.AppCatalog
{
    /// <summary>
    /// Provides the catalog of all apps and opens the marketplace tasks for them
    /// </summary>
    public class AppCatalogDataSource
    {
        /// <summary>
        /// These name constants are the keys that Item, Items(exceptApp), HasAppId and
        /// OpenMarketplaceBuyApp compare against AppName. Callers should pass them rather than
        /// literals, because any difference in spelling or case finds no entry.
        /// </summary>
        public const string APP_EnglishTrainee = "EnglishTrainee";
        public const string APP_EnglishTraineeXT = "EnglishTraineeXT";
        public const string APP_HexaMines = "HexaMines";
        public const string APP_Master_Lines = "Master Lines";
        public const string APP_My_Fitness_App = "My Fitness App";
        public const string APP_My_Fitness_App_Free = "My Fitness App Free";
        public const string APP_Personal_Budget = "Personal Budget";
        public const string APP_Str8ts = "Str8ts";
        public const string APP_SynonymTrainer = "SynonymTrainer";
        public const string APP_Time_Line = "Time Line";
        public const string APP_Time_Line_Free = "Time Line Free";
        public const string APP_UfoControl = "UfoControl";
        public const string APP_Metro_Dictate_Pro = "Metro Dictate Pro";
        public const string APP_Metro_Dictate = "Metro Dictate";
        public const string APP_Metro_Lines = "Metro Lines";
        public const string APP_Metro_Mines = "Metro Mines";
        public const string APP_Metro_Lines_GE = "Metro Lines GE";
        public const string APP_Metro_Lines_SE = "Metro Lines SE";
        /// <summary>
        /// Used as the search text in OpenMarketplaceShowPublisherApps, so the marketplace lists
        /// whatever matches this name.
        /// </summary>
        public const string PublisherName = "VelbeTec";

        /// <summary>
        /// List of all Apps
        /// </summary>
        public static IEnumerable<AppCatalogItem> Items()
        {
            // Entries are yielded in this order, and the Where calls in Item and Items(exceptApp)
            // keep it. The description properties are read only when the sequence is enumerated.
            yield return new AppCatalogItem
            {
                AppName = APP_EnglishTrainee,
                AppId = "YOUR-ENGLISHTRAINEE-APP-ID",
                AppDescription = Language.APP_Description_EnglishTrainee,
                AppPurchaseType = AppPurchaseType.TrialAndFull
            };

            yield return new AppCatalogItem
            {
                AppName = APP_EnglishTraineeXT,
                AppId = "YOUR-ENGLISHTRAINEEXT-APP-ID",
                AppDescription = Language.APP_Description_EnglishTraineeXT,
                AppPurchaseType = AppPurchaseType.TrialAndFull
            };

            yield return new AppCatalogItem
            {
                AppName = APP_HexaMines,
                AppId = "YOUR-HEXAMINES-APP-ID",
                AppDescription = Language.APP_Description_HexaMines,
                AppPurchaseType = AppPurchaseType.Free
            };

            yield return new AppCatalogItem
            {
                AppName = APP_Master_Lines,
                AppId = "YOUR-MASTER-LINES-APP-ID",
                AppDescription = Language.APP_Description_Master_Lines,
                AppPurchaseType = AppPurchaseType.Free
            };
            
            // TrialAndFull, Full and Free are the purchase types set across the entries. The list
            // sets them, but nothing in this class reads them.
            yield return new AppCatalogItem
            {
                AppName = APP_My_Fitness_App,
                AppId = "YOUR-MY-FITNESS-APP-APP-ID",
                AppDescription = Language.APP_Description_My_Fitness_App,
                AppPurchaseType = AppPurchaseType.Full
            };

            yield return new AppCatalogItem
            {
                AppName = APP_My_Fitness_App_Free,
                AppId = "YOUR-MY-FITNESS-APP-FREE-APP-ID",
                AppDescription = Language.APP_Description_My_Fitness_App_Free,
                AppPurchaseType = AppPurchaseType.Free
            };

            yield return new AppCatalogItem
            {
                AppName = APP_Personal_Budget,
                AppId = "YOUR-PERSONAL-BUDGET-APP-ID",
                AppDescription = Language.APP_Description_Personal_Budget,
                AppPurchaseType = AppPurchaseType.TrialAndFull
            };

            yield return new AppCatalogItem
            {
                AppName = APP_Str8ts,
                AppId = "YOUR-STR8TS-APP-ID",
                AppDescription = Language.APP_Description_Str8ts,
                AppPurchaseType = AppPurchaseType.Free
            };

            yield return new AppCatalogItem
            {
                AppName = APP_SynonymTrainer,
                AppId = "YOUR-SYNONYMTRAINER-APP-ID",
                AppDescription = Language.APP_Description_SynonymTrainer,
                AppPurchaseType = AppPurchaseType.TrialAndFull
            };

            yield return new AppCatalogItem
            {
                AppName = APP_UfoControl,
                AppId = "YOUR-UFOCONTROL-APP-ID",
                AppDescription = Language.APP_Description_UfoControl,
                AppPurchaseType = AppPurchaseType.TrialAndFull
            };

            yield return new AppCatalogItem
            {
                AppName = APP_Metro_Lines,
                AppId = "YOUR-METRO-LINES-APP-ID",
                AppDescription = Language.APP_Description_Metro_Lines,
                AppPurchaseType = AppPurchaseType.Free
            };

            yield return new AppCatalogItem
            {
                AppName = APP_Metro_Mines,
                AppId = "YOUR-METRO-MINES-APP-ID",
                AppDescription = Language.APP_Description_Metro_Mines,
                AppPurchaseType = AppPurchaseType.Free
            };

            yield return new AppCatalogItem
            {
                AppName = APP_Metro_Dictate_Pro,
                AppId = "",
                AppDescription = Language.APP_Description_Metro_Dictate,
                AppPurchaseType = AppPurchaseType.TrialAndFull
            };

            yield return new AppCatalogItem
            {
                AppName = APP_Metro_Dictate,
                AppId = "",
                AppDescription = Language.APP_Description_Metro_Dictate_Free,
                AppPurchaseType = AppPurchaseType.Free
            };

            // Metro Lines, Metro Lines GE and Metro Lines SE share one description property, so
            // they differ only by name and AppId.
            yield return new AppCatalogItem
            {
                AppName = APP_Metro_Lines_GE,
                AppId = "YOUR-METRO-LINES-GE-APP-ID",
                AppDescription = Language.APP_Description_Metro_Lines,
                AppPurchaseType = AppPurchaseType.Free
            };

            yield return new AppCatalogItem
            {
                AppName = APP_Metro_Lines_SE,
                AppId = "YOUR-METRO-LINES-SE-APP-ID",
                AppDescription = Language.APP_Description_Metro_Lines,
                AppPurchaseType = AppPurchaseType.Free
            };

        }

        /// <summary>
        /// Returns the specific app by name
        /// </summary>
        /// <param name="appName"></param>
        /// <returns></returns>
        public static AppCatalogItem Item(string appName)
        {
            // Enumerates only until the first AppName equal to appName and returns null when none
            // matches, including when appName is null, since no entry has a null name.
            return Items().Where(a => a.AppName == appName).FirstOrDefault();
        }

        /// <summary>
        /// Returns all Apps but the but not the given one
        /// </summary>
        /// <param name="exceptApp"></param>
        /// <returns></returns>
        public static IEnumerable<AppCatalogItem> Items( string exceptApp)
        {
            // Filters with the same exact comparison, so an unknown or null exceptApp returns
            // every entry. The result is lazy and rebuilds the items each time it is enumerated.
            // Example: passing APP_HexaMines yields the other fifteen of the sixteen entries.
            return Items().Where(a => a.AppName != exceptApp);
        }

        /// <summary>
        /// Check if a App has a filled appid
        /// </summary>
        /// <param name="app"></param>
        /// <returns></returns>
        public static bool HasAppId(string app)
        {
            AppCatalogItem item = Item(app);
            // Short-circuits on null, so an unknown name returns false instead of throwing. A
            // found entry whose AppId is null or empty also returns false.
            return item != null && !string.IsNullOrEmpty(item.AppId);
        }

        /// <summary>
        /// Opens the marketplace serach for all publisher apps
        /// </summary>
        public static void OpenMarketplaceShowPublisherApps()
        {
            // Any exception from building or showing the search task is caught and ignored, so
            // this method never reports failure.
            try
            {
                MarketplaceSearchTask search = new MarketplaceSearchTask();
                search.ContentType = MarketplaceContentType.Applications;
                // The publisher name is passed as free-text search terms, so the results depend on
                // the marketplace's text matching.
                search.SearchTerms = PublisherName;
                search.Show();
            }
            catch (System.Exception) { }

        }

        /// <summary>
        /// Opens the marketplace rate for the current app
        /// </summary>
        public static void OpenMarketplaceRateApp()
        {
            try
            {
                // MarketplaceReviewTask takes no app identifier and opens the review page of the
                // app that is currently running, which is why no catalog lookup happens here.
                MarketplaceReviewTask reviewTask = new MarketplaceReviewTask();
                reviewTask.Show();
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Opens the marketplace buy for the given app
        /// </summary>
        /// <param name="app"></param>
        public static void OpenMarketplaceBuyApp(string app)
        {
            try
            {
                MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
                // Item returns null for a name not in the catalog, so reading AppId throws. The
                // catch below absorbs that exception and no page opens.
                marketplaceDetailTask.ContentIdentifier = Item(app).AppId;
                marketplaceDetailTask.ContentType = MarketplaceContentType.Applications;
                marketplaceDetailTask.Show();
            }
            catch (System.Exception) { }
        }
    }
}
