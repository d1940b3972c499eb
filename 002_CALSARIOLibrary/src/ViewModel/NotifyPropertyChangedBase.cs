/*
 * Base for view models that raise PropertyChanged; a derived class calls NotifyPropertyChanged
 * with a property's name after it changes that property.
 */
using System.ComponentModel;

namespace CALSARIO.Library.ViewModel
{
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged

        
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Does nothing while no handler is subscribed.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            }
        }

        #endregion INotifyPropertyChanged
    }
}
