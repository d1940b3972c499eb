/*
 * Runs a list of Animation items either one after another or all at once, then raises
 * AnimationCompleted and calls the supplied callback, in that order. Both modes store a
 * continuation in each item's afterAnimation before calling Start, so progress depends on each
 * item invoking that callback when it ends. The stepwise mode keeps its position and callback in
 * fields, so starting it again resets both.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALSARIO.Library.Animation
{
    public class AnimationCollection
    {
        public event EventHandler AnimationCompleted;
        public event EventHandler AnimationStarted;
        public List<Animation> AnimationItems { get; private set; }

        public AnimationCollection()
        {
            AnimationItems = new List<Animation>();
        }

        private int currentIndex;
        private Action doAfter;
        /// <summary>
        /// Raises AnimationStarted, then begins at index 0. With three items, item 0 runs and its
        /// callback starts item 1, then item 2; the fourth NextStep call finds 3 &gt;= 3 and
        /// finishes.
        /// </summary>
        public void StartStepwise(Action doAfter)
        {
            this.doAfter = doAfter;

            if (AnimationStarted != null)
            {
                AnimationStarted(this, EventArgs.Empty);
            }

            currentIndex = 0;
            NextStep();
        }

        public void StartParallel(Action doAfter)
        {
            // An empty list completes at once. Unlike the stepwise mode, this method never raises
            // AnimationStarted.
            if (AnimationItems.Count == 0)
            {
                if (AnimationCompleted != null)
                {
                    AnimationCompleted(this, EventArgs.Empty);
                }

                if (doAfter != null)
                {
                    doAfter();
                }
            }
            else
            {
                // Counter captured by every item's callback. Only the call that brings it to zero
                // completes, so with two items the first callback returns early and the second
                // finishes.
                int running = AnimationItems.Count;
                for (int i = 0; i < AnimationItems.Count; i++)
                {
                    AnimationItems[i].afterAnimation = new Action(() =>
                    {
                        if (--running > 0)
                        {
                            return;
                        }

                        if (AnimationCompleted != null)
                        {
                            AnimationCompleted(this, EventArgs.Empty);
                        }

                        if (doAfter != null)
                        {
                            doAfter();
                        }
                    });

                    AnimationItems[i].Start();
                }
            }
        }

        private void NextStep()
        {
            // nothing more to do...
            if (currentIndex >= AnimationItems.Count)
            {
                if (AnimationCompleted != null)
                {
                    AnimationCompleted(this, EventArgs.Empty);
                }

                if (doAfter != null)
                {
                    doAfter();
                }
            }
            else
            {
                AnimationItems[currentIndex].afterAnimation = new Action(NextStep);
                AnimationItems[currentIndex++].Start();
            }
        }
    }
}
