/*
 * Abstract base for settings classes that wraps the application's IsolatedStorageSettings
 * dictionary with typed reads that fall back to defaults, add-or-replace writes and key removal.
 * Writes only change the in-memory dictionary until Save is called. UniqueId creates and stores a
 * Guid on first request. The library's per-message show flags live under keys built from a format
 * string.
 */
using System;
using System.IO.IsolatedStorage;

namespace CALSARIO.Library
{
    public abstract class SettingsManager
    {
        private const string UniqueIdKey = "__UniqueID";
        private const string MessageIDKey_CALSARIO_Library = "Msg_{0}_DontShowAgain_CALSARIO_Library";

        protected SettingsManager()
        {
        }

        public void Save()
        {
            IsolatedStorageSettings.ApplicationSettings.Save();
        }

        protected T TryGetValue<T>(string key, T returnIfNotSaved)
        {
            T t;
            if (IsolatedStorageSettings.ApplicationSettings.TryGetValue<T>(key, out t))
                return t;
            else
                return returnIfNotSaved;
        }
        protected void SaveValue<T>(string key, T value)
        {
            if (!IsolatedStorageSettings.ApplicationSettings.Contains(key))
                IsolatedStorageSettings.ApplicationSettings.Add(key, value);
            else
                IsolatedStorageSettings.ApplicationSettings[key] = value;
        }

        protected bool ContainsKey(string key)
        {
            return IsolatedStorageSettings.ApplicationSettings.Contains(key);
        }

        public Guid UniqueId()
        {
            Guid result;
            if (IsolatedStorageSettings.ApplicationSettings.TryGetValue(UniqueIdKey, out result))
                return result;

            result = Guid.NewGuid();
            // The new Guid is put into the dictionary, but Save is not called here. Later calls in
            // the same run still return this value.
            SaveValue(UniqueIdKey, result);
            return result;
        }

        protected void RemoveKey(string key)
        {
            if (IsolatedStorageSettings.ApplicationSettings.Contains(key))
            {
                IsolatedStorageSettings.ApplicationSettings.Remove(key);
            }
        }

        internal bool GetShowMessage_CALSARIO_Library(string msgId)
        {
            // Example: msgId "Rate" gives the key Msg_Rate_DontShowAgain_CALSARIO_Library. With no
            // stored value the result is true, so the message shows until its flag is set to
            // false.
            return TryGetValue<bool>(string.Format(MessageIDKey_CALSARIO_Library, msgId), true);
        }

        internal void SetShowMessage_CALSARIO_Library(string msgId, bool showAgain)
        {
            SaveValue<bool>(string.Format(MessageIDKey_CALSARIO_Library, msgId), showAgain);
        }
    }
}
