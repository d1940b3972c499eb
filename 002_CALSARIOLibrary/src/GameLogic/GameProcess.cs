/*
 * Session timer for play time. Start runs a stopwatch and a one-second DispatcherTimer that
 * reports the running total through DoOnTick. Stop folds the session's elapsed time into the
 * stored total, fires a last tick and then calls DoOnStop. The total persists as a tick count
 * through Save and the BinaryReader constructor, which must read what Save wrote.
 */
using System;
using System.Windows.Threading;
using System.IO;
using System.Diagnostics;
namespace CALSARIO.Library.GameLogic
{
   public  class GameProcess
    {
       private DispatcherTimer timer;
       public Action<TimeSpan> DoOnTick { get; set; }
       public Action DoOnStart { get; set; }
       public Action<TimeSpan> DoOnStop { get; set; }
      private Stopwatch stopWatch = new Stopwatch();
      private TimeSpan currentSessionTime;
      public TimeSpan CurrentSessionTime
      {
         get { return currentSessionTime; }
      } 

       private TimeSpan startTimeSpan;
       /// <summary>
       /// Stored total plus the running session; for example, 10 minutes stored with 2 minutes
       /// running gives 12 minutes.
       /// </summary>
       public TimeSpan CurrentTimeSpan { get{return startTimeSpan.Add(stopWatch.Elapsed);}}
      
       public GameProcess()
       {
       }

       public GameProcess(BinaryReader br):this()
       {
           this.Load(br);
       }

       public bool GameStarted { get; private set; }
       public virtual void Start()
       {
           if (timer != null)
               timer.Stop();
           this.GameStarted = true;
           // A session still running is added to the total before the reset.
           this.startTimeSpan = this.startTimeSpan.Add(stopWatch.Elapsed);
           stopWatch.Reset();
           this.stopWatch.Start();
           timer = new DispatcherTimer();
           // Ticks every second on the dispatcher (UI) thread, so the callbacks may touch UI
           // elements.
           timer.Interval = new TimeSpan(0, 0, 0, 1); 
           this.timer.Tick += new EventHandler(timer_Tick);
          
           timer.Start();
           if (DoOnStart != null)
               this.DoOnStart();
       }

       protected virtual void timer_Tick(object sender, EventArgs e)
       {
           if(DoOnTick!=null)
               DoOnTick(this.CurrentTimeSpan);
       }

       public virtual void Stop(){
           // Stopping when no game is running changes nothing except the GameStarted flag.
           if (timer != null && this.GameStarted)
           {
               timer.Stop();
               this.stopWatch.Stop();
               // The session is added to the total before the stopwatch reset; reversing these two
               // steps would lose the session.
               this.startTimeSpan = this.startTimeSpan.Add(this.stopWatch.Elapsed);
               this.currentSessionTime = stopWatch.Elapsed;
               this.stopWatch.Reset();
               // This last tick reports the updated total, because CurrentTimeSpan now equals
               // startTimeSpan.
               this.timer_Tick(this, EventArgs.Empty);
               if (this.DoOnStop!=null)
                   this.DoOnStop(this.CurrentTimeSpan);
               
           }
           this.GameStarted= false;
       }
       protected virtual void Save(BinaryWriter br)
       {
           // Writes only the stored total, as one Int64 of ticks, so a running session counts only
           // after Stop.
           br.Write(this.startTimeSpan.Ticks);
       }

       private void Load(BinaryReader br)
       {
           this.startTimeSpan = new TimeSpan(br.ReadInt64());
       }
    }
}
