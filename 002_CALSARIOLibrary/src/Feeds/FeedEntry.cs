/*
 * Holds one news item and renders its description, which may carry inline markup: [a:text] shows
 * text in the phone accent colour, [b:text] in bold and [ab:text] in both. DescriptionRuns turns
 * this markup into RichTextBox runs, DescriptionBlank strips it to plain text, and Comparer orders
 * entries by date.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Documents;
using System.Collections.Generic;
using CALSARIO.Library.Controls.InputBoard;

namespace CALSARIO.Library.Feeds
{
    public class FeedEntry
    {
        public Language Language { get; set; }
        public string Title { get; set; }
        public Guid UniqueEntryId { get; set; }
        public string ExternalLink { get; set; }
        public string Description { get; set; }
        public DateTime? EntryDate { get; set; }
        public string TargetApplication { get; set; }

        public string ImageSourceUrl
        {
            get;
            set;
        }

        public string ImageTitle { get; set; }

        public string ImageLinkUrl { get; set; }

        /// <summary>
        /// Removes the markup tokens but keeps their text, so "Hi [ab:there]" becomes "Hi there";
        /// every ']' is removed, including ones outside markup.
        /// </summary>
        public string DescriptionBlank {
            get
            {
                if (String.IsNullOrEmpty(this.Description))
                    return String.Empty;
                return this.Description.Replace("[ab:", "").Replace("[ba:", "").Replace("[a:", "").Replace("[b:", "").Replace("]","");

            }
        }


        /// <summary>
        /// Sorts by EntryDate in ascending order for use as a Comparison delegate; entries without
        /// a date come before dated ones, and two undated entries compare equal.
        /// </summary>
        public static int Comparer(FeedEntry f1, FeedEntry f2)
        {
            if(f1.EntryDate == null && f2.EntryDate == null)
                    return 0;
            if(f1.EntryDate == null && f2.EntryDate != null)
                    return(-1);
            if(f1.EntryDate != null && f2.EntryDate == null)
                    return 1;   
            return f1.EntryDate.Value.CompareTo(f2.EntryDate.Value);
        }


        /// <summary>
        /// Gibt die Descritption als Runs für eine RichTextBox zurück
        /// es können dabei [a: ] bunte [b: ] fette Stellen vorkommen
        /// </summary>
        public List<Run> DescriptionRuns
        {
            // Walks the description once, collecting characters in a buffer and flushing it as a
            // run at each bracket. Trace of "Hi [ab:there] you": '[' flushes "Hi " as a plain run
            // and enters mode; ':' reads "ab", so both colour and bold are set; ']' emits "there"
            // formatted and resets; the end flushes " you" as plain text. The text of an unclosed
            // bracket ends up as a plain run.
            get
            {
                List<Run> runList = new List<Run>();
                if (!string.IsNullOrEmpty(this.Description))
                {
                    bool isColored = false;
                    bool isBold = false;
                    bool isModeActive = false;
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < this.Description.Length; i++)
                    {
                        char c = this.Description[i];
                        switch (c)
                        {
                            // A backslash is kept as an ordinary character and does not escape a
                            // following bracket.
                            case '\\':
                                sb.Append(c);
                                break;
                            case '[':
                                if (sb.Length > 0)
                                {
                                    Run run = new Run();
                                    run.Text = sb.ToString();
                                    runList.Add(run);
                                }
                                sb.Clear();
                                isColored = false;
                                isBold = false;
                                // Formatting flags reset on every '[', so markup does not nest; a
                                // '[' inside a bracket flushes the pending text without
                                // formatting.
                                isModeActive = true;
                                break;
                            case ']':
                                //ein run
                                if (sb.Length > 0)
                                {
                                    Run run = new Run();
                                    run.Text = sb.ToString();
                                    if (isColored)
                                        run.Foreground = PhoneResourceBrushes.PhoneAccentBrush;
                                    if (isBold)
                                        run.FontWeight = System.Windows.FontWeights.Bold;
                                    runList.Add(run);
                                }
                                sb.Clear();
                                isColored = false;
                                isBold = false;
                                isModeActive = false;
                                break;
                            // Outside a bracket a colon is ordinary text. Inside one, the buffered
                            // letters before the first colon name the mode, checked by containment,
                            // so "ab" and "ba" mean the same; later colons are text.
                            case ':':
                                if (isModeActive)
                                {
                                    String mode = sb.ToString();
                                    if (mode.Contains("a")) isColored = true;
                                    if (mode.Contains("b")) isBold = true;
                                    sb.Clear();
                                    isModeActive = false;
                                }
                                else
                                {
                                    sb.Append(c);
                                }
                                break;
                            default:
                                sb.Append(c);
                                break;

                        }
                    }
                    if (sb.Length > 0)
                    {
                        Run run = new Run();
                        run.Text = sb.ToString();
                        runList.Add(run);
                    }
                }
                else
                {
                    // An empty or null description still yields one empty run, so consumers always
                    // receive at least one element.
                    runList.Add(new Run() { Text = string.Empty });
                }
                return runList;
            }
        }
    }

}
