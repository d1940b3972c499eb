/*
 * Starts a set of storyboards together and, once every one has raised Completed, calls the action
 * given to Run and then raises OnFinished. Run attaches a shared completion handler to each
 * storyboard before beginning it. Each completion detaches the handler and increments a counter,
 * and Finish runs when the counter equals the list size. An empty list finishes at once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Animation
{
    public class StoryBoardCollection
    {
        public List<Storyboard> List { get; private set; }

        public StoryBoardCollection()
        {
            List = new List<Storyboard>();
        }

        public StoryBoardCollection(List<Storyboard> storyboards)
        {
            List = storyboards;
        }

        public event EventHandler OnFinished;

        private Action doOnFinished;

        private int currentCompletedAnimationCount;

        public void Run(Action doOnFinished)
        {
            this.doOnFinished = doOnFinished;
            // Reset so a repeated Run counts from zero.
            currentCompletedAnimationCount = 0;

            foreach (var s in List)
            {
                s.Completed += new EventHandler(s_Completed);
                s.Begin();
            }

            if (List.Count == 0)
                Finish();
        }

        private void s_Completed(object sender, EventArgs e)
        {
            (sender as Storyboard).Completed -= new EventHandler(s_Completed);
            currentCompletedAnimationCount++;
            if (currentCompletedAnimationCount == List.Count)
                Finish();
        }

        private void Finish()
        {
            if (doOnFinished != null)
                doOnFinished();
            if (OnFinished != null)
            {
                OnFinished(this, EventArgs.Empty);
            }
        }
    }
}
