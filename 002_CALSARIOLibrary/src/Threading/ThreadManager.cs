/*
 * Runs actions on new background threads through one shared instance and keeps a locked list of
 * the ones still running, so callers can ask how many are active and read their descriptions. Each
 * thread removes its own entry when it ends, whether it finished or failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace CALSARIO.Library.Threading
{
    public class ThreadManager
    {
        private class ThreadRepresentation
        {
            public Thread Thread { get; set; }
            public Action DoWhat { get; set; }
            public Action DoWhenFinished { get; set; }
            public Action DoWhenAborted { get; set; }
            public string Description { get; set; }

        }

        /// <summary>
        /// Created when the class is first used; the private constructor leaves Instance as the
        /// only way to reach it.
        /// </summary>
        private static readonly ThreadManager instance = new ThreadManager();

        private ThreadManager()
        {
            
        }

        public static ThreadManager Instance
        {
            get { return instance; }
        }

        private List<ThreadRepresentation> threadRepresentations = new List<ThreadRepresentation>();
        private readonly object locker = new object();

        /// <summary>
        /// The shorter overloads pass null for the missing callbacks and run the finished callback
        /// on the UI dispatcher.
        /// </summary>
        public void AddThread(Action doWhat)
        {
            AddThread(doWhat, null, null, null, true);
        }

        public void AddThread(Action doWhat, string description)
        {
            AddThread(doWhat, description, null, null, true);
        }

        public void AddThread(Action doWhat, string description, Action doWhenFinished)
        {
            AddThread(doWhat, description, doWhenFinished, null, true);
        }

        public void AddThread(Action doWhat, string description, Action doWhenFinished, Action doWhenAborted, bool doWhenFinishedInDispatcher)
        {
            ThreadRepresentation tr = new ThreadRepresentation();
            tr.DoWhenAborted = doWhenAborted;

            tr.DoWhenFinished = doWhenFinished;
            tr.Description = description;
            // Runs on the new thread: first doWhat, then the finished callback, either queued to
            // the UI dispatcher or called directly on this thread. An exception from doWhat, or
            // from a directly called finished callback, is swallowed and reported only through
            // DoWhenAborted, if set. An exception thrown inside DoWhenAborted escapes the thread,
            // but the finally block still removes the entry.
            tr.DoWhat = delegate
            {
                try
                {
                    doWhat();
                    if (tr.DoWhenFinished != null)
                    {
                        if (doWhenFinishedInDispatcher)
                        {
                            Deployment.Current.Dispatcher.BeginInvoke(doWhenFinished);
                        }
                        else
                        {
                            tr.DoWhenFinished();
                        }

                    }
                }
                catch (Exception)
                {
                    if (tr.DoWhenAborted != null)
                        tr.DoWhenAborted();
                }
                finally
                {
                    lock (locker)
                    {
                        threadRepresentations.Remove(tr);
                    }
                }
            };

            tr.Thread =new Thread(new ThreadStart(tr.DoWhat));
            // The entry is added before the thread starts, so its removal in the finally block can
            // never happen first.
            lock (locker)
            {
                threadRepresentations.Add(tr);
            }
            tr.Thread.Start();
        }

        public int CountActiveThreads
        {
            get
            {
                lock (locker)
                {
                    return threadRepresentations.Count;
                }
            }
        }

        /// <summary>
        /// Returns an array built under the lock; entries without a description give null.
        /// </summary>
        public string[] ActiveThreadsDescriptions()
        {
            lock (locker)
            {
                return threadRepresentations.Select(tr => tr.Description).ToArray();
            }
        }
    }
}
