/*
 * Holds input-board counters and scores and serializes itself to and from a binary stream. Save
 * and Load write and read the same nine fields in the same order, so the two must be changed
 * together. The BinaryReader constructor simply runs Load.
 */
using System.IO;

namespace CALSARIO.Library.Controls.InputBoard
{
    public class Statistics
    {
        public int CountAllCharEntries { get; set; }
        public int CountFalseEntries { get; set; }
        public int CountHelpNeeded { get; set; }
        public int CountWordsSaved { get; set; }
        public double Score { get; set; }
        public double HelpScore { get; set; }
        public double FalseEntryScore { get; set; }
        public double TimeScore { get; set; }
        public int Stars { get; set; }

        public Statistics()
        {

        }

        public Statistics(BinaryReader reader) : this()
        {
            Load(reader);
        }

        /// <summary>
        /// Each record is 52 bytes: four Int32 (16), four Double (32) and Stars as one more Int32
        /// (4).
        /// </summary>
        public void Save(BinaryWriter writer)
        {
            writer.Write(CountAllCharEntries);
            writer.Write(CountFalseEntries);
            writer.Write(CountHelpNeeded);
            writer.Write(CountWordsSaved);
            writer.Write(Score);
            writer.Write(HelpScore);
            writer.Write(FalseEntryScore);
            writer.Write(TimeScore);
            writer.Write(Stars);
        }

        /// <summary>
        /// Reads must match Save field for field. A shorter stream throws EndOfStreamException
        /// partway through, leaving the earlier properties already assigned.
        /// </summary>
        public void Load(BinaryReader reader)
        {
            CountAllCharEntries = reader.ReadInt32();
            CountFalseEntries = reader.ReadInt32();
            CountHelpNeeded = reader.ReadInt32();
            CountWordsSaved = reader.ReadInt32();
            Score = reader.ReadDouble();
            HelpScore = reader.ReadDouble();
            FalseEntryScore = reader.ReadDouble();
            TimeScore = reader.ReadDouble();
            Stars = reader.ReadInt32();
        }
    }
}
