/*
 * Writes rows as semicolon-separated, quoted CSV text, either to a file in the application's
 * isolated storage or to a given StreamWriter. The file overloads create or overwrite the file and
 * pass the writer on to the stream overloads. Those write the header line, then one line per item
 * from a converter, and return the number of data rows. Errors go to an optional doIfError
 * callback instead of being thrown, and a failed file open returns 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;

namespace CALSARIO.Library.IO
{
    public class CsvExport
    {

        const string Delimter = ";";

        public static int Export<T>(string fileName, string[] header, IEnumerable<T> data, Func<T, string[]> dataToString, Action<Exception> doIfError = null)
        {
            try
            {
                StreamWriter sr;
                using (var file = IsolatedStorageFile.GetUserStoreForApplication().OpenFile(fileName, FileMode.Create))
                using (sr = new StreamWriter(file))
                {
                    return Export(sr, header, data, dataToString, doIfError);
                }
            }
            catch (Exception ex)
            {
                if (doIfError != null)
                {
                    doIfError(ex);
                }
            }
            return 0;
        }

        public static int Export<T>(StreamWriter sr, string[] header, IEnumerable<T> data, Func<T, string[]> dataToString, Action<Exception> doIfError = null)
        {
            int rowCount = 0;
            try
            {
                WriteCsvLine(sr, header);
                foreach (var item in data)
                {
                    // Counted before the row is written, so after a failure the count includes the
                    // failing row; the header is never counted.
                    rowCount++;
                    // The string array is passed as the params array itself, so each string
                    // becomes its own field.
                    WriteCsvLine(sr, dataToString(item));
                }
                sr.Flush();
                sr.Close();
            }
            catch (Exception ex)
            {
                if (doIfError != null)
                {
                    doIfError(ex);
                }
            }
            finally
            {
                // Disposes the passed-in writer whether or not writing succeeded, so callers
                // cannot write to it afterwards.
                using (sr) { }
            }
            return rowCount;
        }

        public static int Export(string fileName, string[] header, IEnumerable<string[]> data, Action<Exception> doIfError = null)
        {
            try
            {
                StreamWriter sr;
                using (var file = IsolatedStorageFile.GetUserStoreForApplication().OpenFile(fileName, FileMode.Create))
                using (sr = new StreamWriter(file))
                {
                    return Export(sr, header, data, doIfError);
                }
            }
            catch (Exception ex)
            {
                if (doIfError != null) 
                {
                    doIfError(ex);
                }
            }
            return 0;
        }



        public static int Export(StreamWriter sr, string[] header, IEnumerable<string[]> data, Action<Exception> doIfError = null)
        {
            return Export(sr, header, data, (s)=>s, doIfError);
        }

        /// <summary>
        /// Each value is wrapped in double quotes and values are joined by the semicolon, so a and
        /// b"c become "a";"bc" followed by a newline. A null value becomes an empty quoted field,
        /// and a null or empty array writes nothing.
        /// </summary>
        private static void WriteCsvLine(StreamWriter sr, params object[] values)
        {
            StringBuilder line = new StringBuilder();
            if (values != null && values.Length > 0)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    line.Append("\"");
                    if (values[i] != null)
                    {
                        line.Append(ModifyValueToCsvValue(values[i].ToString()));
                    }
                    line.Append("\"");
                    line.Append(Delimter);
                }
                if (line.Length > 0)
                {
                    line.Remove(line.Length - Delimter.Length, Delimter.Length);
                }
                line.Append(Environment.NewLine);
            }
            sr.Write(line.ToString());
        }

        /// <summary>
        /// Quotes are removed rather than doubled, and only the exact Environment.NewLine sequence
        /// is replaced with " -- ".
        /// </summary>
        private static string ModifyValueToCsvValue(string input)
        {
            return input.Replace("\"", "").Replace(Environment.NewLine, " -- ");
        }
    }
}
