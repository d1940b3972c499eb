/*
 * Fills one of five fixed rows of a high-score display with a formatted score and a formatted play
 * date and duration. The caller passes a rank and an entry. The rank picks which pair of text
 * blocks is written, and the localized format strings on Language decide how each line reads.
 */
using System.Windows.Controls;
using Master_Line.Languages;
using CALSARIO.Library;

namespace Master_Line.HighScore
{
    public partial class HighScoreItemControl : UserControl
    {
        public HighScoreItemControl()
        {
            InitializeComponent();
        }

        public void SetHighScoreItems(int ranking, HighScoreItem hsi)
        {
            // A null entry leaves the row's text as it was, so rows without an entry keep what
            // they showed before.
            if (hsi == null) return;
           
            // Ranks outside 1 to 5 match no case and are ignored without error.
            switch (ranking)
            {
                case 1:
                    rank1.Text = string.Format(Master_Line.Languages.Language.HighScoreScoreItem, hsi.Score);
                    // The date uses the current culture's short date form. The duration goes
                    // through the TimeSpanToHoursMinutesSeconds extension method, and both values
                    // feed one format string.
                    rank1Time.Text = string.Format(Master_Line.Languages.Language.HighScorePlayDateAndTimeItem, hsi.PlayDate.ToShortDateString(),hsi.PlayTime.TimeSpanToHoursMinutesSeconds());                    
                    break;
                case 2:
                    rank2.Text = string.Format(Master_Line.Languages.Language.HighScoreScoreItem, hsi.Score);
                    rank2Time.Text = string.Format(Master_Line.Languages.Language.HighScorePlayDateAndTimeItem, hsi.PlayDate.ToShortDateString(),hsi.PlayTime.TimeSpanToHoursMinutesSeconds());                    
                    break;
                case 3:
                    rank3.Text = string.Format(Master_Line.Languages.Language.HighScoreScoreItem, hsi.Score);
                    rank3Time.Text = string.Format(Master_Line.Languages.Language.HighScorePlayDateAndTimeItem, hsi.PlayDate.ToShortDateString(),hsi.PlayTime.TimeSpanToHoursMinutesSeconds());                    
                    break;
                case 4:
                    rank4.Text = string.Format(Master_Line.Languages.Language.HighScoreScoreItem, hsi.Score);
                    rank4Time.Text = string.Format(Master_Line.Languages.Language.HighScorePlayDateAndTimeItem, hsi.PlayDate.ToShortDateString(),hsi.PlayTime.TimeSpanToHoursMinutesSeconds());
                    break;
                case 5:
                    rank5.Text = string.Format(Master_Line.Languages.Language.HighScoreScoreItem, hsi.Score);
                    rank5Time.Text = string.Format(Master_Line.Languages.Language.HighScorePlayDateAndTimeItem, hsi.PlayDate.ToShortDateString(),hsi.PlayTime.TimeSpanToHoursMinutesSeconds());
                    break;
               
            }
        }
    }
}
