using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.IO.IsolatedStorage;

namespace CALSARIO.Library.ViewModel
{
    public class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        public bool OneBackgroundTaskAtOnce = true;

        private bool isInBackgroundTask = false;
        private object locker = new object();

        // INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        // End end INotifyPropertyChanged

        /// <summary>
        /// Calling when back buttons has pressed.
        /// Subclasses may overwrite it!
        /// </summary>
        /// <returns>True, if backbutton exit should  be handled, False if backbutton exit should handled by phone (exit application)</returns>
        public virtual bool CanExit()
        {
            return true;
        }

        /// <summary>
        /// Administrates the in background running worker.
        /// Only one background worker can run if OneBackgroundTaskAtOnce is true.
        /// </summary>
        /// <param name="doBefore">Methodes to run before background worker starts</param>
        /// <param name="doInBackground">Methodes to run in the background</param>
        /// <param name="doAfter">Methodes to run after background worker finished without error</param>
        protected void DoInBackgroundWorker(Func<Object> doBefore, Func<Object, Object> doInBackground, Action<Object> doAfter)
        {
            if (isInBackgroundTask == false || OneBackgroundTaskAtOnce == false)
            {
                isInBackgroundTask = true;

                ShowProgress(false);

                var worker = new System.ComponentModel.BackgroundWorker();

                object runParameter = null;

                if (doBefore != null)
                    runParameter = doBefore();

                worker.DoWork += (s, eargs) =>
                {
                    if (doInBackground != null)
                    {
                        eargs.Result = doInBackground(eargs.Argument);
                    }
                };
                worker.RunWorkerCompleted += (s, eargs) =>
                 {
                     if (doAfter != null && eargs.Error == null)
                         doAfter(eargs.Result);

                     HideProgress(false);
                     isInBackgroundTask = false;
                 };

                worker.RunWorkerAsync(runParameter);
            }
        }

        private Dictionary<string, bool> runInfo = null;
        protected void RunIndependendBackgroundWorker(string uniqueId, Func<Object> doBefore, Func<Object, Object> doInBackground, Action<Object> doAfter, bool setProgress = true)
        {
            #region CheckInfo
            lock (locker)
            {
                if (runInfo == null)
                    runInfo = new Dictionary<string, bool>();
            }

            lock (locker)
            {
                if (runInfo.ContainsKey(uniqueId))
                {
                    if (runInfo[uniqueId] == true)
                        return;
                    runInfo[uniqueId] = true;
                }
                else
                {
                    runInfo.Add(uniqueId, true);
                }
            }

            if (setProgress)
                ShowProgress(false);
            #endregion

            #region BackgroundWorker
            var worker = new System.ComponentModel.BackgroundWorker();

            object runParameter = null;

            if (doBefore != null)
                runParameter = doBefore();

            worker.DoWork += (s, eargs) =>
            {
                if (doInBackground != null)
                {
                    eargs.Result = doInBackground(runParameter);
                }
            };
            worker.RunWorkerCompleted += (s, eargs) =>
            {
                if (doAfter != null && eargs.Error == null)
                    doAfter(eargs.Result);

                lock (locker)
                {
                    if (runInfo.ContainsKey(uniqueId))
                    {
                        runInfo[uniqueId] = false;
                    }
                }

                if (setProgress)
                    HideProgress(false);
            };

            worker.RunWorkerAsync(runParameter);
            #endregion
        }

        /// <summary>
        /// Show progress indicator with subscript in the system tray
        /// </summary>
        /// <param name="threadSave">Set to true if called in any thread</param>
        public void ShowProgress(bool threadSave = true)
        {
            if (threadSave)
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    ProgressHelper.Show();
                });
            else
            {
                ProgressHelper.Show();
            }
        }
        public void HideProgress(bool threadSave = true)
        {
            if (threadSave)
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    ProgressHelper.Hide();
                });
            else
            {
                ProgressHelper.Hide();
            }
        }


        #region IDisposable Members
        /// <summary>
        /// Dispose method. Subclasses should overload it!
        /// </summary>
        public virtual void Dispose()
        {

        }
        #endregion

        /// <summary>
        /// Execute a action in the dispatcher
        /// </summary>
        /// <param name="action">Action to run in the Dispatcher</param>
        protected void DoInDispatcher(Action action)
        {
            Deployment.Current.Dispatcher.BeginInvoke(action);
        }
    }
}
