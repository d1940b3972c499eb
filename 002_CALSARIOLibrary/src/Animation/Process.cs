/*
 * Runs a queue of steps one after another. Each step is either a plain action or a set of
 * storyboards started together, with optional callbacks before and after it. Add queues the steps.
 * Run resets the index, raises OnStartProcess and calls NextStep, which hands each item to
 * RunAction or RunStoryboard. Action steps run at once and call NextStep directly. Storyboard
 * steps move on only when s_Completed has counted a Completed event from every storyboard, which
 * it tracks in the shared current* fields. OnEndProcess is raised when the index reaches the list
 * count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Animation
{
  public class Process
  {
    /// <summary>
    /// An item whose storyBoards is null is run as an action step; otherwise all of its storyboards
    /// are begun together.
    /// </summary>
    private class AnimationItem
    {
      public Action doBefore;
      public Action doAfter;
      public Action theAction;
      public Storyboard[] storyBoards;
    }
    
    public Process()
    {
      this.AnimationItems = new List<AnimationItem>();
      
    }
    
    private List<AnimationItem> AnimationItems { get; set; }

    public event EventHandler OnStartProcess;
    public event EventHandler OnEndProcess;

    public void ClearProcesses()
    {
      this.AnimationItems.Clear();
    }

    public bool NoAnimation { get; set; }

    public bool ProcessIsRunning { get; private set; }

    public void Add(Action doBeforeAction, Action theAction, Action doAfterAction)
    {
      AnimationItem item = new AnimationItem();
      item.doBefore = doBeforeAction;
      item.doAfter = doAfterAction;
      item.theAction = theAction;
      AddItem(item);
    }

    public void Add(Action doBeforeAction, Storyboard[] parallelStoryboards, Action doAfterAction)
    {
      if (parallelStoryboards == null)
      {
        throw new ArgumentNullException("parallelStoryboards");
      }
      AnimationItem item = new AnimationItem();
      item.doBefore = doBeforeAction;
      item.doAfter = doAfterAction;
      item.storyBoards = parallelStoryboards;
      this.AddItem(item);
    }

    public void Add(Action doBeforeAction, Storyboard storyboard, Action doAfterAction)
    {
      if (storyboard == null)
      {
        throw new ArgumentNullException("storyboard");
      }
      AnimationItem item = new AnimationItem();
      item.doBefore = doBeforeAction;
      item.doAfter = doAfterAction;
      item.storyBoards = new Storyboard[] { storyboard };
      this.AddItem(item);
    }

    private void AddItem(AnimationItem item)
    {
      this.AnimationItems.Add(item);
    }

    public void Run()
    {
      ProcessIsRunning = true;
      // Starts at -1 because NextStep increments before it reads, so the first step taken is index
      // 0.
      currentIndex = -1;
      if (OnStartProcess != null)
      {
        OnStartProcess(this, EventArgs.Empty);
      }
      NextStep();
    }

    private int currentIndex;

    private int currentStoryboardCounter;
    private Storyboard[] currentStoryboard;
    private AnimationItem currentAnimationItem;

    private void NextStep()
    {
      currentIndex++;
      // With an empty list Run lands here at once, so ProcessIsRunning turns false and
      // OnEndProcess fires right after OnStartProcess.
      if (currentIndex == AnimationItems.Count)
      {
        ProcessIsRunning = false;
        if (OnEndProcess != null)
        {
          OnEndProcess(this, EventArgs.Empty);
          return;
        }
      }
      else
      {
        AnimationItem item = AnimationItems[currentIndex];
        if (item.storyBoards == null)
        {
          RunAction(item);
        }
        else
        {
          RunStoryboard(item);
        }
      }
    }

    private void RunAction(AnimationItem item)
    {
      if (item.doBefore != null)
      {
        item.doBefore();
      }
      if (item.theAction != null)
      {
        item.theAction();
      }
      if (item.doAfter != null)
      {
        item.doAfter();
      }
      // This is a recursive call, so a run of consecutive action steps nests one NextStep frame
      // per step on the stack.
      NextStep();
    }

    private void RunStoryboard(AnimationItem item)
    {
      currentAnimationItem = item;
      if (item.doBefore != null)
      {
        item.doBefore();
      }
      // NoAnimation skips only the storyboards; doBefore and doAfter still run, so the state
      // changes they make still happen.
      if (NoAnimation || item.storyBoards.Length == 0)
      {
        if (currentAnimationItem.doAfter != null)
        {
          currentAnimationItem.doAfter();
        }
        NextStep();
      }
      else
      {
        // The counter is reset before any Begin so that only this step's completions are counted.
        currentStoryboardCounter = 0;
        currentStoryboard = item.storyBoards;
        foreach (var s in currentStoryboard)
        {
          // The handler is removed again in s_Completed, so reusing the same storyboard in a later
          // step does not count it twice.
          s.Completed += new EventHandler(s_Completed);
          s.Begin();
        }
      }
    }

    private void s_Completed(object sender, EventArgs e)
    {
      (sender as Storyboard).Completed -= new EventHandler(s_Completed);
      currentStoryboardCounter++;
      // For example, with three parallel storyboards doAfter and the next step run only on the
      // third Completed event.
      if (currentStoryboardCounter == currentStoryboard.Length)
      {
        if (currentAnimationItem.doAfter != null)
        {
          currentAnimationItem.doAfter();
        }
        currentStoryboard = null;
        currentAnimationItem = null;
        NextStep();
      }

    }
  }
}
