/*
 * Defines ten fixed accent colours with one shared brush each, together with the enum that
 * identifies them, and maps between enum, brush and localized name. The brushes are single static
 * instances, so ColorForBrush and the converter can identify a colour by reference. Name and brush
 * pairs are built once during type initialization, and AllAccentBrushes returns them in a fixed
 * order with the system accent brush last.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using CALSARIO.Library.Languages;

namespace CALSARIO.Library
{
    public class PhoneAccentBrushes
    {
        /// <summary>
        /// Fully opaque colours (A = 255); each one backs exactly one brush below.
        /// </summary>
        public static readonly Color AccentColorBlue = new Color() { A = 255, R = 27, G = 161, B = 226 };
        public static readonly Color AccentColorBrown = new Color() { A = 255, R = 160, G = 80, B = 0 };
        public static readonly Color AccentColorGreen = new Color() { A = 255, R = 51, G = 153, B = 51 };
        public static readonly Color AccentColorLime = new Color() { A = 255, R = 162, G = 193, B = 57 };
        public static readonly Color AccentColorMagenta = new Color() { A = 255, R = 216, G = 0, B = 115 };
        public static readonly Color AccentColorOrange = new Color() { A = 255, R = 240, G = 150, B = 9 };
        public static readonly Color AccentColorPink = new Color() { A = 255, R = 230, G = 113, B = 184 };
        public static readonly Color AccentColorPurple = new Color() { A = 255, R = 162, G = 0, B = 255 };
        public static readonly Color AccentColorRed = new Color() { A = 255, R = 229, G = 20, B = 0 };
        public static readonly Color AccentColorTeal = new Color() { A = 255, R = 0, G = 171, B = 169 };

        /// <summary>
        /// These instances are the identities that ColorForBrush compares against; a brush built
        /// from the same colour elsewhere will not match.
        /// </summary>
        public static readonly SolidColorBrush AccentBrushBlue = new SolidColorBrush(AccentColorBlue);
        public static readonly SolidColorBrush AccentBrushBrown = new SolidColorBrush(AccentColorBrown);
        public static readonly SolidColorBrush AccentBrushGreen = new SolidColorBrush(AccentColorGreen);
        public static readonly SolidColorBrush AccentBrushLime = new SolidColorBrush(AccentColorLime);
        public static readonly SolidColorBrush AccentBrushMagenta = new SolidColorBrush(AccentColorMagenta);
        public static readonly SolidColorBrush AccentBrushOrange = new SolidColorBrush(AccentColorOrange);
        public static readonly SolidColorBrush AccentBrushPink = new SolidColorBrush(AccentColorPink);
        public static readonly SolidColorBrush AccentBrushPurple = new SolidColorBrush(AccentColorPurple);
        public static readonly SolidColorBrush AccentBrushRed = new SolidColorBrush(AccentColorRed);
        public static readonly SolidColorBrush AccentBrushTeal = new SolidColorBrush(AccentColorTeal);

        /// <summary>
        /// AccentColor and any value without a case, for example (AccentBrushColor)15 or the
        /// default value 0, return the system accent brush.
        /// </summary>
        public static SolidColorBrush BrushForAccentColor(AccentBrushColor color)
        {
            switch (color)
            {
                case AccentBrushColor.Blue:
                    return AccentBrushBlue;
                case AccentBrushColor.Brown:
                    return AccentBrushBrown;
                case AccentBrushColor.Green:
                    return AccentBrushGreen;
                case AccentBrushColor.Lime:
                    return AccentBrushLime;
                case AccentBrushColor.Magenta:
                    return AccentBrushMagenta;
                case AccentBrushColor.Orange:
                    return AccentBrushOrange;
                case AccentBrushColor.Pink:
                    return AccentBrushPink;
                case AccentBrushColor.Purple:
                    return AccentBrushPurple;
                case AccentBrushColor.Red:
                    return AccentBrushRed;
                case AccentBrushColor.Teal:
                    return AccentBrushTeal;
                case AccentBrushColor.AccentColor:
                    return PhoneResourceBrushes.PhoneAccentBrush;
                default:
                    return PhoneResourceBrushes.PhoneAccentBrush;
            }
        }

        /// <summary>
        /// Reference comparison against the ten static brushes. Null or any other instance,
        /// including the system accent brush, yields AccentColor.
        /// </summary>
        public static AccentBrushColor ColorForBrush(SolidColorBrush scb)
        {
            if (scb == AccentBrushBlue)
                return AccentBrushColor.Blue;
            if (scb == AccentBrushBrown)
                return AccentBrushColor.Brown;
            if (scb == AccentBrushGreen)
                return AccentBrushColor.Green;
            if (scb == AccentBrushLime)
                return AccentBrushColor.Lime;
            if (scb == AccentBrushMagenta)
                return AccentBrushColor.Magenta;
            if (scb == AccentBrushOrange)
                return AccentBrushColor.Orange;
            if (scb == AccentBrushPink)
                return AccentBrushColor.Pink;
            if (scb == AccentBrushPurple)
                return AccentBrushColor.Purple;
            if (scb == AccentBrushRed)
                return AccentBrushColor.Red;
            if (scb == AccentBrushTeal)
                return AccentBrushColor.Teal;
            return AccentBrushColor.AccentColor;
        }

        /// <summary>
        /// The enum member Orange is labelled with Language.Mango. Unknown values get the
        /// AccentColor label, matching the fallback in BrushForAccentColor.
        /// </summary>
        public static string NameForAccentColor(AccentBrushColor color)
        {
            switch (color)
            {
                case AccentBrushColor.Blue:
                    return Language.Blue;
                case AccentBrushColor.Brown:
                    return Language.Brown;
                case AccentBrushColor.Green:
                    return Language.Green;
                case AccentBrushColor.Lime:
                    return Language.Lime;
                case AccentBrushColor.Magenta:
                    return Language.Magenta;
                case AccentBrushColor.Orange:
                    return Language.Mango;
                case AccentBrushColor.Pink:
                    return Language.Pink;
                case AccentBrushColor.Purple:
                    return Language.Purple;
                case AccentBrushColor.Red:
                    return Language.Red;
                case AccentBrushColor.Teal:
                    return Language.Teal;
                case AccentBrushColor.AccentColor:
                    return Language.AccentColor;
                default:
                    return Language.AccentColor;
            }
        }


        /// <summary>
        /// Immutable pair of a display name and its brush, since both setters are private.
        /// </summary>
        public class AccentBrushesNameTuple
        {
            public AccentBrushesNameTuple(string name, SolidColorBrush brush)
            {
                Name = name;
                Brush = brush;
            }

            public string Name { get; private set; }

            public SolidColorBrush Brush { get; private set; }
        }

        /// <summary>
        /// Static field initializers run in textual order, so these tuples are created after the
        /// brush fields above already hold instances. If they were moved above the brushes, the
        /// tuples would capture null brushes. Names are read from Language once at this point and
        /// are not refreshed afterwards.
        /// </summary>
        public static readonly AccentBrushesNameTuple Blue = SingleAccentBrushTuple(AccentBrushColor.Blue);
        public static readonly AccentBrushesNameTuple Brown = SingleAccentBrushTuple(AccentBrushColor.Brown);
        public static readonly AccentBrushesNameTuple Green = SingleAccentBrushTuple(AccentBrushColor.Green);
        public static readonly AccentBrushesNameTuple Lime = SingleAccentBrushTuple(AccentBrushColor.Lime);
        public static readonly AccentBrushesNameTuple Magenta = SingleAccentBrushTuple(AccentBrushColor.Magenta);
        public static readonly AccentBrushesNameTuple Orange = SingleAccentBrushTuple(AccentBrushColor.Orange);
        public static readonly AccentBrushesNameTuple Pink = SingleAccentBrushTuple(AccentBrushColor.Pink);
        public static readonly AccentBrushesNameTuple Purple = SingleAccentBrushTuple(AccentBrushColor.Purple);
        public static readonly AccentBrushesNameTuple Red = SingleAccentBrushTuple(AccentBrushColor.Red);
        public static readonly AccentBrushesNameTuple Teal = SingleAccentBrushTuple(AccentBrushColor.Teal);
        /// <summary>
        /// Captures whatever PhoneResourceBrushes.PhoneAccentBrush holds when this type is
        /// initialized.
        /// </summary>
        public static readonly AccentBrushesNameTuple Accent = SingleAccentBrushTuple(AccentBrushColor.AccentColor);

        /// <summary>
        /// Builds a new array on every call, but the elements are the same shared tuple instances.
        /// The order is Blue through Teal, then Accent.
        /// </summary>
        public static AccentBrushesNameTuple[] AllAccentBrushes()
        {
            List<AccentBrushesNameTuple> r = new List<AccentBrushesNameTuple>();
            r.Add(Blue);
            r.Add(Brown);
            r.Add(Green);
            r.Add(Lime);
            r.Add(Magenta);
            r.Add(Orange);
            r.Add(Pink);
            r.Add(Purple);
            r.Add(Red);
            r.Add(Teal);
            r.Add(Accent);
            return r.ToArray();
        }

        private static AccentBrushesNameTuple SingleAccentBrushTuple(AccentBrushColor color)
        {
            return new AccentBrushesNameTuple(NameForAccentColor(color), BrushForAccentColor(color));
        }

        /// <summary>
        /// Values are spaced by ten, for example Blue = 10 and Teal = 100, while AccentColor is
        /// 10000. The value 0 is not a member, so an unset field of this type falls to the default
        /// branches.
        /// </summary>
        public enum AccentBrushColor
        {
            Blue = 1 * 10,
            Brown = 2 * 10,
            Green = 3 * 10,
            Lime = 4 * 10,
            Magenta = 5 * 10,
            Orange = 6 * 10,
            Pink = 7 * 10,
            Purple = 8 * 10,
            Red = 9 * 10,
            Teal = 10 * 10,

            AccentColor = 1 * 10000
        }
    }
}
