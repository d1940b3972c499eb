/*
 * Builds an on-screen letter keyboard from KeyEntry objects and lays out three rows of eleven keys
 * each through the row1 to row3 ItemsSource bindings. A tap or a mouse press on a key element
 * reads that element's DataContext and passes the KeyEntry to DoOnClick. DoOnClick raises
 * OnEnterSpecialKeyOnVirtualKeyboard for the arrow keys. For any other key it shows the key text,
 * plays ShowKeyAnimation and raises OnEnterSomethingOnVirtualKeyboard with the text. SetLanguage
 * changes the existing entries in place, and the rows update through property change notification.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CALSARIO.Library.Controls.InputBoard;
using SpecialKey = CALSARIO.Library.Controls.VirtualKeyboard.SpecialKey;
namespace CALSARIO.Library.Controls
{
    public partial class VirtualKeyboardEx : UserControl
    {
        /// <summary>
        /// Each key is kept as a field as well as in its row array, so SetLanguage can reach
        /// individual keys after layout.
        /// </summary>
        private KeyEntry q;
        private KeyEntry w;
        private KeyEntry e;
        private KeyEntry r;
        private KeyEntry t;
        private KeyEntry z;
        private KeyEntry u;
        private KeyEntry i;
        private KeyEntry o;
        private KeyEntry p;
        private KeyEntry ü;
        private KeyEntry a;
        private KeyEntry s;
        private KeyEntry d;
        private KeyEntry f;
        private KeyEntry g;
        private KeyEntry h;
        private KeyEntry j;
        private KeyEntry k;
        private KeyEntry l;
        private KeyEntry ö;
        private KeyEntry ä;
        private KeyEntry y;
        private KeyEntry x;
        private KeyEntry c;
        private KeyEntry v;
        private KeyEntry b;
        private KeyEntry n;
        private KeyEntry m;
        private KeyEntry sz;
        private KeyEntry bs;
        private KeyEntry left;
        private KeyEntry right;
        /// <summary>
        /// Array order is the on-screen order within each row.
        /// </summary>
        private KeyEntry[] groupRow1;
        private KeyEntry[] groupRow2;
        private KeyEntry[] groupRow3;

        public VirtualKeyboardEx()
        {
            InitializeComponent();
            InitKeyboard();
            // The keys are already built in the German layout, so this only records the matching
            // language without calling SetLanguage.
            this.Language = Language.German;
        }

        public Language Language { get; private set; }

        /// <summary>
        /// German shows ß, Ä, Ü and Ö and restores the Y/Z labels. English collapses those four
        /// keys and swaps the labels of the y and z entries, so row one reads Q W E R T Y and row
        /// three starts with Z. Any other value only changes the Language property.
        /// </summary>
        public void SetLanguage(Language language)
        {
            this.Language = language;
            if (language == Language.German)
            {
                this.sz.Visibility = Visibility.Visible;
                this.ä.Visibility = this.ü.Visibility = this.ö.Visibility = Visibility.Visible;
                this.y.DisplayText = "Y";
                this.z.DisplayText = "Z";
            }
            else if (language == Language.English)
            {
                this.sz.Visibility = Visibility.Collapsed;
                this.ä.Visibility = this.ü.Visibility = this.ö.Visibility = Visibility.Collapsed;
                // Only the label moves, not the key object; since events carry DisplayText, the
                // key in the sixth place of row one sends "Y" under English.
                this.y.DisplayText = "Z";
                this.z.DisplayText = "Y";
            }
        }

        /// <summary>
        /// Raised with the key's DisplayText for every key that is not special.
        /// </summary>
        public event EventHandler<VirtualKeyboardEventArgs> OnEnterSomethingOnVirtualKeyboard;


        /// <summary>
        /// Raised with the key's SpecialKey value; these keys do not show the animation or send
        /// text.
        /// </summary>
        public event EventHandler<VirtualKeyboardSpecialKeyEventArgs> OnEnterSpecialKeyOnVirtualKeyboard;


        /// <summary>
        /// Must run after InitializeComponent, because it assigns ItemsSource on the row controls
        /// created there.
        /// </summary>
        private void InitKeyboard()
        {
            q = new KeyEntry("Q", DoOnClick);
            w = new KeyEntry("W", DoOnClick);
            e = new KeyEntry("E", DoOnClick);
            r = new KeyEntry("R", DoOnClick);
            t = new KeyEntry("T", DoOnClick);
            z = new KeyEntry("Z", DoOnClick);
            u = new KeyEntry("U", DoOnClick);
            i = new KeyEntry("I", DoOnClick);
            o = new KeyEntry("O", DoOnClick);
            p = new KeyEntry("P", DoOnClick);
            ü = new KeyEntry("Ü", DoOnClick);

            a = new KeyEntry("A", DoOnClick);
            s = new KeyEntry("S", DoOnClick);
            d = new KeyEntry("D", DoOnClick);
            f = new KeyEntry("F", DoOnClick);
            g = new KeyEntry("G", DoOnClick);
            h = new KeyEntry("H", DoOnClick);
            j = new KeyEntry("J", DoOnClick);
            k = new KeyEntry("K", DoOnClick);
            l = new KeyEntry("L", DoOnClick);
            ö = new KeyEntry("Ö", DoOnClick);
            ä = new KeyEntry("Ä", DoOnClick);

            y = new KeyEntry("Y", DoOnClick);
            x = new KeyEntry("X", DoOnClick);
            c = new KeyEntry("C", DoOnClick);
            v = new KeyEntry("V", DoOnClick);
            b = new KeyEntry("B", DoOnClick);
            n = new KeyEntry("N", DoOnClick);
            m = new KeyEntry("M", DoOnClick);
            sz = new KeyEntry("ß", DoOnClick);
            bs = new KeyEntry("-", DoOnClick);
            // Only these two use the special-key constructor, so only they reach the special-key
            // event.
            left = new KeyEntry("◄", DoOnClick, SpecialKey.GoLeftOrUp);
            right = new KeyEntry("►", DoOnClick, SpecialKey.GoRightOrDown);

            groupRow1 = new KeyEntry[] { q, w, e, r, t, z, u, i, o, p, ü };
            groupRow2 = new KeyEntry[] { a, s, d, f, g, h, j, k, l, ö, ä };
            groupRow3 = new KeyEntry[] { y, x, c, v, b, n, m, bs, sz, left, right };


            // The arrays are bound as they stand, so later changes to an entry's DisplayText or
            // Visibility reach the rows through PropertyChanged rather than by rebinding.
            this.row1.ItemsSource = groupRow1;
            this.row2.ItemsSource = groupRow2;
            this.row3.ItemsSource = groupRow3;
        }

        private void DoOnClick(KeyEntry keyEntry)
        {
            if (keyEntry.IsSpecialKey)
            {
                if (this.OnEnterSpecialKeyOnVirtualKeyboard != null)
                    this.OnEnterSpecialKeyOnVirtualKeyboard(this, new VirtualKeyboardSpecialKeyEventArgs(keyEntry.SpecialKey));
            }
            else
            {
                // Sets the large preview text before starting the animation, so the animation
                // shows the key just pressed.
                KeyboardEntryText.Text = keyEntry.DisplayText;
                ShowKeyAnimation.Begin();
                if (this.OnEnterSomethingOnVirtualKeyboard != null)
                    this.OnEnterSomethingOnVirtualKeyboard(this, new VirtualKeyboardEventArgs(keyEntry.DisplayText));
            }

        }

        private void GestureListener_Tap(object sender, Microsoft.Phone.Controls.GestureEventArgs e)
        {
            // The tapped element's DataContext is the KeyEntry that the row's ItemsSource gave it.
            DoOnClick((sender as FrameworkElement).DataContext as KeyEntry);
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DoOnClick((sender as FrameworkElement).DataContext as KeyEntry);
        }
        /// <summary>
        /// View model for one key. DisplayText and Visibility notify the bound element when they
        /// change, while IsSpecialKey and SpecialKey are fixed by the constructor used.
        /// </summary>
        public class KeyEntry : System.ComponentModel.INotifyPropertyChanged
        {
            private string displayText;
            private Visibility visibility;

            /// <summary>
            /// Normal key: IsSpecialKey is false, and SpecialKey keeps its default value.
            /// </summary>
            public KeyEntry(string displayText, Action<KeyEntry> doOnClick)
            {
                this.DisplayText = displayText;
                this.DoOnClick = doOnClick;
                this.IsSpecialKey = false;
            }

            public KeyEntry(string displayText, Action<KeyEntry> doOnClick, SpecialKey specialKey)
            {
                this.DisplayText = displayText;
                this.DoOnClick = doOnClick;
                this.IsSpecialKey = true;
                this.SpecialKey = specialKey;
            }


            public string DisplayText
            {
                get { return displayText; }
                set
                {
                    displayText = value;
                    this.NotifyPropertyChanged("DisplayText");
                }
            }

            /// <summary>
            /// Starts as Visible, the enum's default value, until SetLanguage changes it.
            /// </summary>
            public Visibility Visibility
            {
                get { return visibility; }
                set
                {
                    visibility = value;
                    this.NotifyPropertyChanged("Visibility");
                }
            }

            public Action<KeyEntry> DoOnClick { get; set; }
            public bool IsSpecialKey { get; private set; }
            public SpecialKey SpecialKey { get; private set; }


            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            private void NotifyPropertyChanged(string property)
            {
                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));

            }
        }
    }
}
