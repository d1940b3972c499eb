/*
 * Holds one high-score entry and round-trips it through a binary stream.
 */
using System;
using System.IO;

namespace Master_Line.HighScore
{
    public class HighScoreItem
    {
        public HighScoreItem()
        { }

        public HighScoreItem(BinaryReader br)
        {
            Load(br);
        }
        public TimeSpan PlayTime { get; set; }

        public DateTime PlayDate { get; set; }

        public int Score { get; set; }

        public void Save(BinaryWriter br)
        {
            br.Write(PlayTime.Ticks);
            br.Write(PlayDate.Ticks);
            br.Write(Score);
        }
        /// <summary>
        /// Reads two Int64 tick counts and then an Int32, in the same order Save writes them.
        /// Changing the order in one method alone makes stored records unreadable.
        /// </summary>
        private void Load(BinaryReader br)
        {
            PlayTime = new TimeSpan(br.ReadInt64());
            PlayDate = new DateTime(br.ReadInt64());
            Score = br.ReadInt32();
        }
    }
}
