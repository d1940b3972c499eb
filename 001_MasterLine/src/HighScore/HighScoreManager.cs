/*
 * Keeps up to five high-score entries per game type in a singleton that is created on first use
 * and loads the file HighScores.dat from isolated storage. AddHighScore inserts an entry, sorts by
 * score descending and then by play time ascending, reports the 1-based rank, and trims the list.
 * Save writes the whole table in the binary layout that Load reads: the number of game types, then
 * for each one its int value, its entry count and each entry's own serialized form.
 */
using System.Collections.Generic;
using Master_Line.Logic;
using CALSARIO.Library;
namespace Master_Line.HighScore
{
    public class HighScoreManager
    {
        const int MaxSavedHighScoreItems = 5;
        const string FileName = "HighScores.dat";
        /// <summary>
        /// Created by the first access to Instance; the constructor loads any saved scores.
        /// </summary>
        private static HighScoreManager instance;
        public static HighScoreManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new HighScoreManager();
                return instance;
            }
        }
        private HighScoreManager()
        {
            Scores = new Dictionary<GameType, System.Collections.Generic.List<HighScoreItem>>();
            Load();
        }
        private Dictionary<GameType, List<HighScoreItem>> Scores { get; set; }

        public void AddHighScore(GameType gameType, HighScoreItem highScoreItem, out int ranking)
        {
            if (Scores.ContainsKey(gameType) == false)
            {
                Scores.Add(gameType, new List<HighScoreItem>());
            }
            var list = Scores[gameType];
            list.Add(highScoreItem);
            list.Sort(ComparerHSI);
            // Example: with five stored items, a new item that sorts third gets rank 3; one that
            // sorts last gets rank 6 and is then removed by the loop below.
            ranking = list.IndexOf(highScoreItem) + 1;
            while (list.Count > MaxSavedHighScoreItems)
            {
                list.RemoveAt(list.Count - 1);
            }
        }

        private static int ComparerHSI(HighScoreItem item1, HighScoreItem item2)
        {
            // Higher scores come first; equal scores are ordered by shorter PlayTime. Example: 100
            // comes before 80, and two scores of 100 with 2 and 3 minutes put the 2-minute one
            // first.
            if (item2.Score != item1.Score)
                return item2.Score.CompareTo(item1.Score);
            else
                return item1.PlayTime.CompareTo(item2.PlayTime);
        }
        public HighScoreItem HighScoreItemForGameTypeAndRank(GameType gameType, int rank)
        {
            // The rank is 1-based; null is returned when the type has no list or fewer entries
            // than the rank.
            if (Scores.ContainsKey(gameType) && Scores[gameType].Count >= rank)
                return Scores[gameType][rank - 1];
            return null;
        }
        private void Load()
        {
            if (SettingsManager.FileExists(FileName))
            {
                // Clearing first means the file's contents replace whatever the table held.
                Scores.Clear();
                CALSARIO.Library.IO.IsoStore.DoInBinaryReaderContext(FileName, br =>
                {
                    int highScoresCount = br.ReadInt32();
                    for (int i = 0; i < highScoresCount; i++)
                    {
                        var gameType = (GameType)br.ReadInt32();                        
                        int count = br.ReadInt32();
                        Scores.Add(gameType, new List<HighScoreItem>());

                        var highscore = Scores[gameType];
                        for (int j = 0; j < count; j++)
                        {
                            // Each HighScoreItem reads its own fields, so its reading constructor
                            // and its Save must keep the same field order.
                            highscore.Add(new HighScoreItem(br));
                        }
                    }
                });
            }
        }
        public void Save()
        {
            CALSARIO.Library.IO.IsoStore.DoInBinaryWriterContext(FileName, br =>
            {
                br.Write(Scores.Count);
                foreach (var kvp in Scores)
                {
                    br.Write((int)kvp.Key);
                    br.Write(kvp.Value.Count);
                    foreach (var hsItem in kvp.Value)
                    {
                        hsItem.Save(br);
                    }
                }
            });
        }
    }
}
