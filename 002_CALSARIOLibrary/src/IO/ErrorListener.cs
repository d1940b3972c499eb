/*
 * Appends an exception report to error.txt through IsoStore.Append. The report holds the current
 * date, the message and the stack trace, then the inner exception's message and trace when there
 * is one, and each block ends with a "---" line.
 */
using System;

namespace CALSARIO.Library.IO
{
    public class ErrorListener
    {
        public static void Log(Exception ex)
        {
            IsoStore.Append("error.txt", (sr) =>
                                             {
                                                 // ToLongDateString gives only the date, so entries
                                                 // from the same day cannot be ordered by time.
                                                 sr.WriteLine(DateTime.Now.ToLongDateString());
                                                 sr.WriteLine(ex.Message);
                                                 sr.WriteLine(ex.StackTrace);
                                                 sr.WriteLine("---");
                                                 // Only one level of inner exception is written, and
                                                 // any deeper ones are left out.
                                                 if (ex.InnerException != null)
                                                 {
                                                     sr.WriteLine(ex.InnerException.Message);
                                                     sr.WriteLine(ex.InnerException.StackTrace);
                                                     sr.WriteLine("---");
                                                 }
                                             }, false);  
        }
    }
}
