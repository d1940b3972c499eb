/*
 * Wraps the application's isolated storage in helpers that open a file, hand a stream, reader or
 * writer to a caller-supplied action and dispose it afterwards. Errors from opening the file or
 * from the action are caught and passed to an optional callback. They are rethrown only when
 * throwException is true, so by default a failure is silent. DoInBinaryWriterContext and
 * DoInBinaryReaderContext use the same encoding, so files written by one can be read back by the
 * other.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text;

namespace CALSARIO.Library.IO
{
    public static class IsoStore
    {
        /// <summary>
        /// Obtained once, when the class is first used, and shared by every method; it is never
        /// disposed here.
        /// </summary>
        static IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForApplication();
        
        /// <summary>
        /// FileMode.Create replaces any existing file. Unicode (UTF-16) is used for every string
        /// and char the action writes.
        /// </summary>
        public static void DoInBinaryWriterContext(string fileName, Action<BinaryWriter>  action, bool throwException = false, Action<Exception> doInCaseOfError = null)
        {
            try
            {
                using (var stream = isolatedStorageFile.OpenFile(fileName, FileMode.Create))
                {

                    using (BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode))
                    {
                        action(writer);
                    }
                }
            }
            catch (Exception ex)
            {                            
                if (doInCaseOfError != null) doInCaseOfError(ex);
                // A bare throw keeps the original exception and stack trace, and the error
                // callback always runs before it.
                if (throwException) throw;
            }
        }
        /// <summary>
        /// With createNewIfExists false, the file is opened with CreateNew, which fails if the file
        /// already exists. The action then never runs, and the error is handled like any other.
        /// </summary>
        public static void DoInStreamContext(string fileName, Action<Stream> action, bool createNewIfExists = true, bool throwException = false, Action<Exception> doInCaseOfError = null)
        {
            try
            {
                if (createNewIfExists)
                {
                    using (var stream = isolatedStorageFile.OpenFile(fileName, FileMode.Create))
                    {
                        action(stream);
                        stream.Flush();
                        stream.Close();
                    }
                }
                else
                {
                     using (var stream = isolatedStorageFile.OpenFile(fileName, FileMode.CreateNew))
                    {
                        action(stream);
                        stream.Flush();
                        stream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                if (doInCaseOfError != null) doInCaseOfError(ex);
                if (throwException) throw;
            }
        }

        /// <summary>
        /// A missing file makes FileMode.Open throw, and that is caught like any other error.
        /// </summary>
        public static void DoInBinaryReaderContext(string fileName, Action<BinaryReader> action, bool throwException = false, Action<Exception> doInCaseOfError = null)
        {
            try
            {
                using (var stream = isolatedStorageFile.OpenFile(fileName, FileMode.Open))
                {
                    using (BinaryReader reader = new BinaryReader(stream, Encoding.Unicode))
                    {
                        action(reader);
                    }
                }
            }
            catch (Exception ex)
            {
                if(doInCaseOfError !=null) doInCaseOfError(ex);
                if (throwException) throw;
            }

        }

        public static bool FileExists(string fileName)
        {
            return isolatedStorageFile.FileExists(fileName);
        }

        /// <summary>
        /// Adds to the end of the file, creating it if absent. This uses StreamWriter's default
        /// UTF-8 encoding rather than Unicode, and has no error callback.
        /// </summary>
        public static void Append(string fileName, Action<StreamWriter> action, bool throwException = false)
        {
            try
            {
                using (var stream = isolatedStorageFile.OpenFile(fileName, FileMode.Append))
                {
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        action(writer);
                    }

                }
            }
            catch (Exception)
            {
                if (throwException)
                    throw;
            }
        }

        /// <summary>
        /// Returns true only when a file was actually deleted; an absent file and a swallowed error
        /// both give false.
        /// </summary>
        public static bool DeleteIfExists(string fileName, bool throwException = false)
        {
            try
            {
                if (isolatedStorageFile.FileExists(fileName))
                {
                    isolatedStorageFile.DeleteFile(fileName);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                if (throwException)
                    throw;

                return false;
            }
        }
    }
}
