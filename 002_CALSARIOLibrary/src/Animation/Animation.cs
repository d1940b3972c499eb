/*
 * Runs a set of storyboards together and fires callbacks around them: the before callback runs
 * just before they begin, and the after callback plus the internal afterAnimation hook run once
 * the number of completed storyboards reaches the array length. When DoNotAnimate is set, or there
 * are no storyboards, all three callbacks run at once in that order and nothing is animated.
 */
using System;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Animation
{
	public class Animation
	{
		int counter = 0;

		private Action doAfterLastAnimation;
		private Action doBeforeFirstAnimation;

		public Storyboard[] StoryBoards { get; private set; }

		public bool DoNotAnimate { get; set; }

        internal Action afterAnimation;

		public Animation(Action doBeforeFirstAnimation,Action doAfterLastAnimation, params Storyboard[] storyBoards)
		{
			StoryBoards = storyBoards;
			this.doAfterLastAnimation = doAfterLastAnimation;
			this.doBeforeFirstAnimation = doBeforeFirstAnimation;
		}


		public void Start()
		{
			counter = 0;
			if (this.DoNotAnimate || this.StoryBoards == null || this.StoryBoards.Length == 0)
			{
				if (this.doBeforeFirstAnimation != null)
					this.doBeforeFirstAnimation();
				if (this.doAfterLastAnimation != null)
					this.doAfterLastAnimation();
				if (this.afterAnimation != null)
					this.afterAnimation();
				return;
			}
			if (this.doBeforeFirstAnimation != null)
				this.doBeforeFirstAnimation();
			if (this.StoryBoards != null && this.StoryBoards.Length > 0)
			{
				for (int i = 0; i < this.StoryBoards.Length; i++)
				{
					// The handler is attached on each Start and removed again when that storyboard
					// completes, so a later Start on finished storyboards does not stack handlers.
					this.StoryBoards[i].Completed += this.Animation_Completed;
					this.StoryBoards[i].Begin();
				}
			}
		}

		private void Animation_Completed(object sender, EventArgs e)
		{
			this.counter++;
			(sender as Storyboard).Completed -= this.Animation_Completed;
			// The counter is reset by Start, so with three storyboards the after callbacks fire on
			// the third completion only.
			if (this.counter == this.StoryBoards.Length)
			{
				if (this.doAfterLastAnimation != null)
					this.doAfterLastAnimation();
				if (this.afterAnimation != null)
					this.afterAnimation();
			}
		}
	}
}
