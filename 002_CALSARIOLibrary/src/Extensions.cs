/*
 * Static helpers used across the library. They cover reading nullable bools, flipping visibility,
 * loop shortcuts over sequences, counts and 2D arrays, and joining sequences into comma-separated
 * text. They also format time spans, convert arrays to and from delimited strings, replace null
 * with empty, trim lists and move focus to the current phone page. The methods are independent and
 * share only the "|" delimiter. That delimiter is used by the ArrayToString and StringToArray
 * overloads without a delimiter argument, so text written by one splits back with the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.Phone.Controls;

namespace CALSARIO.Library
{
    public static class Extensions
    {

        const string Delimeter = "|";

        /// <summary>
        /// Null is read as false.
        /// </summary>
        public static bool Bool(this bool? input)
        {
            if (!input.HasValue)
            {
                return false;
            }
            return input.Value;
        }

        /// <summary>
        /// Null gives true, since it is first read as false.
        /// </summary>
        public static bool NotBool(this bool? input)
        {
            return !input.Bool();
        }

        /// <summary>
        /// Only Collapsed maps to Visible; any other value maps to Collapsed.
        /// </summary>
        public static System.Windows.Visibility ToOpposite(this System.Windows.Visibility visibility)
        {
            if (visibility == System.Windows.Visibility.Collapsed)
            {
                return System.Windows.Visibility.Visible;
            }
            return System.Windows.Visibility.Collapsed;
        }

        public static void Do<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            foreach (var e in enumerable)
            {
                action(e);
            }
        }

        /// <summary>
        /// The index starts at 0 and follows enumeration order.
        /// </summary>
        public static void Do<T>(this IEnumerable<T> enumerable, Action<T, int> action)
        {
            int index = 0;
            foreach (var e in enumerable)
            {
                action(e, index++);
            }
        }

        public static void Do(this int amount, Action<int> action)
        {
            for (int i = 0; i < amount; i++)
            {
                action(i);
            }
        }

        /// <summary>
        /// The first dimension is the outer loop, so a 2x3 array is visited as (0,0), (0,1), (0,2),
        /// (1,0) and so on.
        /// </summary>
        public static void Do<T>(this T[,] items, Action<int, int, T> action)
        {
            for (int x = 0; x < items.GetLength(0); x++)
                for (int y = 0; y < items.GetLength(1); y++)
                    action(x, y, items[x, y]);
        }

        /// <summary>
        /// Same nested loop as Do(outher, inner, action): rows outer, columns inner.
        /// </summary>
        public static void TwoDimensionsRowCols(int rows, int cols, Action<int, int> a)
        {
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    a(row, col);
                }
            }
        }

        public static void Do(int outher, int inner, Action<int, int> action)
        {
            for (int o = 0; o < outher; o++)
            {
                for (int i = 0; i < inner; i++)
                {
                    action(o, i);
                }
            }
        }

        /// <summary>
        /// Each item gets a trailing ", " and the last pair is cut off afterwards, so a, b, c with
        /// maxWords 2 gives "a, b". The -1 default means no limit; 0 or another negative value
        /// never equals the count either, so it also means no limit.
        /// </summary>
        public static string ToSingleText(this IEnumerable<string> input, int maxWords = -1)
        {
            StringBuilder sb = new StringBuilder();
            int amount = 0;
            foreach (var single in input)
            {
                sb.Append(single);
                sb.Append(", ");
                amount++;
                if (maxWords != -1 && maxWords == amount)
                {
                    break;
                }
            }
            if (sb.Length > 0)
            {
                sb.Remove(sb.Length - 2, 2);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same joining as the string overload, using each word's Value.
        /// </summary>
        public static string ToSingleText(this IEnumerable<Controls.InputBoard.Word> input, int maxWords = -1)
        {
            StringBuilder sb = new StringBuilder();
            int amount = 0;
            foreach (var word in input)
            {
                sb.Append(word.Value);
                sb.Append(", ");
                amount++;
                if (maxWords != -1 && maxWords == amount)
                {
                    break;
                }
            }
            if (sb.Length > 0)
            {
                sb.Remove(sb.Length - 2, 2);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Items whose converted text is null or empty are left out and do not count toward
        /// maxWords.
        /// </summary>
        public static string ToSingleText<T>(this IEnumerable<T> input, Func<T, string> toString, int maxWords = -1)
        {
            StringBuilder sb = new StringBuilder();
            int amount = 0;
            string temp;
            foreach (var word in input)
            {
                temp = toString(word);
                if (!string.IsNullOrEmpty(temp))
                {
                    sb.Append(temp);
                    sb.Append(", ");
                    amount++;
                }
                
                if (maxWords != -1 && maxWords == amount)
                {
                    break;
                }
            }
            if (sb.Length > 0)
            {
                sb.Remove(sb.Length - 2, 2);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Hours come from TotalHours, so longer spans keep counting: 1 day, 2 hours, 3 minutes and
        /// 4 seconds gives 26:03:04.
        /// </summary>
        public static string TimeSpanToHoursMinutesSeconds(this TimeSpan timeSpan)
        {
            return ((int)timeSpan.TotalHours).ToString("00") + ":" + timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
        }

        /// <summary>
        /// Units are listed from the first non-zero one down to seconds, which always appear. Each
        /// unit gets the singular or plural word from Languages.Language. For example, 90 seconds
        /// yields 1 with Minute, then 30 with Seconds. Exactly one day yields 1 day, 0 hours, 0
        /// minutes, 0 seconds.
        /// </summary>
        public static string TimeSpanToDetailedLongTimeSpan(this TimeSpan timeSpan, bool replaceTimeSpanBy0IfNegative = true)
        {
            StringBuilder builder = new StringBuilder();

            // By default a negative span prints as 0 seconds.
            if (replaceTimeSpanBy0IfNegative && timeSpan < TimeSpan.Zero)
            {
                timeSpan = TimeSpan.Zero;
            }
            
            if (timeSpan.Days != 0)
            {
                builder.Append(timeSpan.Days.ToString());
                builder.Append(" ");
                builder.Append(timeSpan.Days == 1 ? Languages.Language.Day : Languages.Language.Days);
                builder.Append(", ");
            }
            if (timeSpan.Hours != 0 || timeSpan.Days > 0)
            {
                builder.Append(timeSpan.Hours.ToString());
                builder.Append(" ");
                builder.Append(timeSpan.Hours == 1 ? Languages.Language.Hour : Languages.Language.Hours);
                builder.Append(", ");
            }
            if (timeSpan.Minutes != 0 || timeSpan.Days > 0 || timeSpan.Hours > 0)
            {
                builder.Append(timeSpan.Minutes.ToString());
                builder.Append(" ");
                builder.Append(timeSpan.Minutes == 1 ? Languages.Language.Minute : Languages.Language.Minutes);
                builder.Append(", ");
            }

            builder.Append(timeSpan.Seconds.ToString());
            builder.Append(" ");
            builder.Append(timeSpan.Seconds == 1 ? Languages.Language.Second : Languages.Language.Seconds);

            return builder.ToString();
        }

        /// <summary>
        /// Flattens row by row; with removeWhenDefaultValue set, null cells are skipped, since
        /// default(T) of a class is null.
        /// </summary>
        public static List<T> TwoDimensionArrayToList<T>(this T[,] array, bool removeWhenDefaultValue) where T : class
        {
            List<T> list = new List<T>();
            for (int i = 0; i < array.GetLength(0); i++)
            {
                for (int x = 0; x < array.GetLength(1); x++)
                {
                    if (removeWhenDefaultValue)
                    {
                        if (array[i, x] == default(T))
                        {
                            continue;
                        }
                    }
                    list.Add(array[i, x]);
                }
            }
            return list;
        }

        /// <summary>
        /// Null or empty arrays give an empty string. Otherwise each element's ToString is followed
        /// by the delimiter and the last delimiter is cut off, so {1, 2, 3} with "|" gives "1|2|3".
        /// </summary>
        public static string ArrayToString<T>(T[] ts, string delimeter)
        {
            if (ts == null || ts.Length == 0)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            foreach (var i in ts)
            {
                sb.Append(i.ToString());
                sb.Append(delimeter);
            }
            if (!string.IsNullOrEmpty(delimeter))
            {
                sb.Remove(sb.Length - delimeter.Length, delimeter.Length);
            }
            return sb.ToString();
        }

        public static string ArrayToString<T>(T[] ts)
        {
            return ArrayToString(ts, Delimeter);
        }

        /// <summary>
        /// Null or empty input gives an empty array, and RemoveEmptyEntries drops empty pieces, so
        /// "1||2" converts to two elements.
        /// </summary>
        public static T[] StringToArray<T>(string input, Func<string, T> convertMethod, string delimeter)
        {
            if (!string.IsNullOrEmpty(input))
            {
                var splitted = input.Split(new string[] { delimeter }, StringSplitOptions.RemoveEmptyEntries);
                if (splitted != null && splitted.Length > 0)
                {
                    List<T> result = new List<T>();
                    foreach (var s in splitted)
                    {
                        result.Add(convertMethod(s));
                    }
                    return result.ToArray();
                }
            }
            return new T[] { };
        }

        public static T[] StringToArray<T>(string input, Func<string, T> convertMethod)
        {
            return StringToArray(input, convertMethod, Delimeter);
        }

        public static int[] StringToIntArray(string input)
        {
            // int.Parse throws on any piece that is not a valid integer.
            return StringToArray<int>(input, (s) => int.Parse(s));
        }

        /// <summary>
        /// Elements are joined by ", " except the last two, which get andText between them: a, b, c
        /// with "and" gives "a, b and c". A single element is returned as its own text.
        /// </summary>
        public static string ToCommaAndAndString<T>(T[] en, string andText)
        {
            if (en == null || en.Length == 0)
            {
                return string.Empty;
            }
            if (en.Length == 1)
            {
                return en[0].ToString();
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < en.Length; i++)
            {
                if (i >= en.Length - 2)
                {
                    if (i == en.Length - 2)
                    {
                        sb.Append(en[i].ToString());
                        sb.Append(" ");
                        sb.Append(andText);
                        sb.Append(" ");
                    }
                    else
                    {
                        sb.Append(en[i].ToString());
                    }
                }
                else
                {
                    sb.Append(en[i].ToString() + ", ");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the input itself unless it is null, in which case a new empty array is returned.
        /// </summary>
        public static IEnumerable<T> ToNotNull<T>(this IEnumerable<T> en)
        {
            if (en == null)
            {
                return new T[] { };
            }
            else
            {
                return en;
            }
        }
        public static T[] ToNotNull<T>(this T[] t)
        {
            if (t == null)
            {
                return new T[] { };
            }
            else
            {
                return t;
            }
        }

        /// <summary>
        /// Only "DE" in any letter case maps to German; null, empty and every other key map to
        /// English.
        /// </summary>
        public static Controls.InputBoard.Language ToLanguage(this string languageKey)
        {
            if (string.IsNullOrEmpty(languageKey))
            {
                return Controls.InputBoard.Language.English;
            }
            if (languageKey.ToUpper() == "DE")
            {
                return Controls.InputBoard.Language.German;
            }
            return Controls.InputBoard.Language.English;
        }

        /// <summary>
        /// Keeps the first maxEntries items; a list already at or under the limit is left
        /// untouched.
        /// </summary>
        public static void Reduce<T>(this List<T> list, int maxEntries)
        {
            if (list.Count <= maxEntries)
            {
                return;
            }
            list.RemoveRange(maxEntries, list.Count - maxEntries);
        }

        public static void RemoveEntriesThatAreInHashSet<T>(this List<T> list, Collections.HashSet<T> hs)
        {
            // Loops over a copy so the list can be changed meanwhile. Every occurrence is visited
            // in the copy and List.Remove takes one per visit, so all entries the set reports as
            // contained are removed.
            foreach (var e in list.ToArray())
            {
                if (hs.Contains(e))
                {
                    list.Remove(e);
                }
            }
        }

        /// <summary>
        /// Longer strings are cut to maxLenght - 3 characters plus "...", so the result is exactly
        /// maxLenght long: a 17-character string with the default 15 keeps its first 12 characters.
        /// Null, empty and strings of three characters or less come back unchanged.
        /// </summary>
        public static string Shorten(string value, int maxLenght = 15)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            if (value.Length <= maxLenght || value.Length <= 3)
            {
                return value;
            }
            return value.Substring(0, maxLenght - 3) + "...";
        }

        /// <summary>
        /// A missing key returns default(TV), such as null or 0, instead of throwing.
        /// </summary>
        public static TV GetValueOrDefault<TK, TV>(this Dictionary<TK, TV> dic, TK key)
        {
            if (!dic.ContainsKey(key))
            {
                return default(TV);
            }
            else
            {
                return dic[key];
            }
        }

        /// <summary>
        /// give focus to the current page
        /// it should be used when searchbox looses focus
        /// </summary>
        /// <param name="frame"></param>
        public static void FocusOnPage(this PhoneApplicationFrame frame)
        {
            var page = frame.Content as PhoneApplicationPage;
            // Nothing happens when the frame shows something other than a PhoneApplicationPage.
            if (page != null)
            {
                page.Focus();
            }
        }

        public static void FocusOnPage()
        {
            // Expects the application's root visual to be a PhoneApplicationFrame.
            PhoneApplicationFrame frame = Application.Current.RootVisual as PhoneApplicationFrame;
            frame.FocusOnPage();
        }

        public static void FocusOnPageIfKeyIsEnter(this System.Windows.Input.KeyEventArgs e)
        {
            // Only Enter moves focus; other keys are ignored.
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                FocusOnPage();
            }
        }

        /// <summary>
        /// cuts the string to a maxLength
        /// if str.lengt is already smaller or equals maxLength then nothing happens
        /// </summary>
        /// <param name="str"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public static string MaxLengthControl(this string str, int maxLength)
        {
            // str must not be null, since Length is read directly.
            if (str.Length <= maxLength)
            {
                return str;
            }
            return str.Substring(0, maxLength);
        }
    }
}
