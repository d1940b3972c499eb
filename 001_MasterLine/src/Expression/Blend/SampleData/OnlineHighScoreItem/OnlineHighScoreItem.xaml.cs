using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
namespace Expression.Blend.SampleData.OnlineHighScoreItem
{
    using System; 

// To significantly reduce the sample data footprint in your production application, you can set
// the DISABLE_SAMPLE_DATA conditional compilation constant and disable sample data at runtime.
#if DISABLE_SAMPLE_DATA
    internal class OnlineHighScoreItem { }
#else

    public class OnlineHighScoreItem : System.ComponentModel.INotifyPropertyChanged
    { 
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        private ItemCollection _Collection = new ItemCollection();

        public OnlineHighScoreItem()
        {
            try
            {
                Uri resourceUri = new Uri("/Master Line;component/SampleData/OnlineHighScoreItem/OnlineHighScoreItem.xaml", UriKind.Relative);
                if (Application.GetResourceStream(resourceUri) != null)
                {
                    Application.LoadComponent(this, resourceUri);
                }
            }
            catch (Exception)
            {
            }
        }

        public ItemCollection Collection
        {
            get
            {
                return this._Collection;
            }
        }
    }


    public class Item : System.ComponentModel.INotifyPropertyChanged
    { 
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        private string _Dated = string.Empty;
        
        public string Dated
        {
            get
            {
                return this._Dated;
            }

            set
            {
                if (this._Dated != value)
                {
                    this._Dated = value;
                    this.OnPropertyChanged("Dated");
                }
            }
        }
        
        private double _Points;
        
        public double Points
        {
            get
            {
                return this._Points;
            }

            set
            {
                if (this._Points != value)
                {
                    this._Points = value;
                    this.OnPropertyChanged("Points");
                }
            }
        }
        
        private string _UserName = string.Empty;
        
        public string UserName
        {
            get
            {
                return this._UserName;
            }

            set
            {
                if (this._UserName != value)
                {
                    this._UserName = value;
                    this.OnPropertyChanged("UserName");
                }
            }
        }
    }

    public class ItemCollection : System.Collections.ObjectModel.ObservableCollection<Item>
    { 
    }
#endif        
}
