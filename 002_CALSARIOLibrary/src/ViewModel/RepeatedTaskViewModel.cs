/*
 * Runs an action on its own thread, started in the constructor. The action runs at once, then
 * repeats after a fixed pause until Abort or Dispose sets the abort flag.
 */
using System;
using System.Threading;

namespace CALSARIO.Library.ViewModel
{
  public class RepeatedTaskViewModel : IDisposable
  {
    private Thread Thread { get; set; }
    private Action Action { get; set; }
    private int MillisecondsSleep = 60000;

    public RepeatedTaskViewModel(Action work, int millisecondsBreak = 60000)
    {
      Thread = new Thread(new ThreadStart(Work));
      // The pause is assigned before Start, so the worker sleeps for the requested time from its
      // first pause on.
      MillisecondsSleep = millisecondsBreak;
      Action = work;
      Thread.Start();
    }

    /// <summary>
    /// Volatile, so the worker sees a flag set from another thread. It is checked only between
    /// pauses, so stopping can lag by up to one full pause.
    /// </summary>
    private volatile bool abort = false;

    private void Work()
    {
      while (!abort && Thread.ThreadState != System.Threading.ThreadState.AbortRequested)
      {
        if (Action != null) Action();
        try
        {
          Thread.Sleep(MillisecondsSleep);
        }
        catch
        {
          break;
        }
      }
    }

    public void Abort()
    {
      abort = true;
    }

    public void Dispose()
    {
      try
      {
        Abort();
        // Marking the thread as background keeps it from holding the process open while it
        // finishes its sleep.
        Thread.IsBackground = true;
        Thread = null;
      }
      catch (Exception)
      {
      }
    }
  }
}
