/*
 * Carries the word selected for solving and whether it runs horizontally or vertically. Both
 * values are set once in the constructor and are read-only afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Controls.InputBoard
{
    public class OnNewToSeachWordSelectedEventArgs :EventArgs
    {
        public Word SolutionWord { get; private set; }
        
        public Orientation Orientation { get; private set; }

        public OnNewToSeachWordSelectedEventArgs(Word solutionWord, Orientation orientation)
        {
            this.SolutionWord = solutionWord;
            this.Orientation = orientation;
        }
    }
}
