/*
 * Exercises the library's view-model and animation helpers: property-change notification,
 * background work with its progress indicator and its limit of one task at a time or per id, lazy,
 * filterable and paged lists, a repeating task, and storyboard sequencing. Work that the helpers
 * queue on the dispatcher only runs when a test pumps it, through WaitFor or Pump, so the
 * assertions taken before and after a pump show what happens right away and what is deferred. The
 * animation tests record their callbacks in the shared steps list and compare the order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media.Animation;
using CALSARIO.Library.Animation;
using CALSARIO.Library.ViewModel;
using Anim = CALSARIO.Library.Animation.Animation;
using Microsoft.Phone.Shell;
using Xunit;

namespace MasterLine.Tests
{
    public class LibraryViewModelTests
    {
        private class Person : NotifyPropertyChangedBase
        {
            private string name;
            public string Name { get { return name; } set { name = value; NotifyPropertyChanged("Name"); } }
        }

        private class Worker : ViewModelBase
        {
            /// <summary>
            /// Exposes the protected helpers; the initial value 1 is what work receives as its
            /// argument, so work that returns arg + 1 gives 2.
            /// </summary>
            public void Run(Func<object, object> work, Action<object> after) { DoInBackgroundWorker(() => 1, work, after); }
            public void RunIndependent(string id, Func<object, object> work, Action<object> after) { RunIndependendBackgroundWorker(id, () => 1, work, after); }
            public void OnDispatcher(Action action) { DoInDispatcher(action); }
        }

        /// <summary>
        /// Polls for up to three seconds, pumping the dispatcher in 5 ms slices between checks so
        /// that queued work can run, then asserts so that a timeout fails the test.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            var end = DateTime.UtcNow.AddSeconds(3);
            while (!condition() && DateTime.UtcNow < end)
                Deployment.Current.Dispatcher.PumpFor(TimeSpan.FromMilliseconds(5));
            Assert.True(condition());
        }

        private static void Pump()
        {
            Deployment.Current.Dispatcher.PumpUntilIdle(TimeSpan.FromSeconds(2));
        }

        [Fact]
        public void NotifyPropertyChangedBaseTellsTheChangedProperty()
        {
            var person = new Person();
            var changed = new List<string>();
            person.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            person.Name = "Ada";
            Assert.Equal(new[] { "Name" }, changed);
        }

        [Fact]
        public void BackgroundWorkShowsProgressRunsOneTaskAtATimeAndHidesProgress()
        {
            var vm = new Worker();
            var gate = new ManualResetEventSlim();
            var results = new ConcurrentQueue<object>();
            // The gate holds this task in its work until the test releases it, so the second Run
            // arrives while the first is still busy.
            vm.Run(arg => { gate.Wait(); return (int)arg + 1; }, r => results.Enqueue(r));
            Assert.True(SystemTray.ProgressIndicator.IsVisible);

            // Because only one task may run at once by default, this call is dropped rather than
            // queued, which is why 99 never shows up in the results.
            vm.Run(arg => 99, r => results.Enqueue(r));
            gate.Set();
            WaitFor(() => !SystemTray.ProgressIndicator.IsVisible);
            // The only result is 2, from 1 + 1 in the first task.
            Assert.Equal(new object[] { 2 }, results.ToArray());
        }

        [Fact]
        public void SecondTaskRunsWhenNotLimitedToOneAndIndependentTasksAreLimitedPerId()
        {
            var vm = new Worker { OneBackgroundTaskAtOnce = false };
            var gate = new ManualResetEventSlim();
            var results = new ConcurrentQueue<object>();
            vm.Run(arg => { gate.Wait(); return "a"; }, r => results.Enqueue(r));
            vm.Run(arg => "b", r => results.Enqueue(r));
            // Within one id the limit still holds: the second "x" call arrives while the first is
            // blocked and is dropped, while "y" has a separate id and runs.
            vm.RunIndependent("x", arg => { gate.Wait(); return "x1"; }, r => results.Enqueue(r));
            vm.RunIndependent("x", arg => "x2", r => results.Enqueue(r));
            vm.RunIndependent("y", arg => "y", r => results.Enqueue(r));
            gate.Set();
            WaitFor(() => results.Count == 4);
            // Results are sorted because the tasks finish in no fixed order; a, b, x1 and y
            // arrive, and x2 never does.
            Assert.Equal(new object[] { "a", "b", "x1", "y" }, results.OrderBy(r => r).ToArray());
        }

        [Fact]
        public void FailedBackgroundWorkHidesProgressAndLetsTheNextTaskRun()
        {
            var vm = new Worker();
            var results = new ConcurrentQueue<object>();
            // The work throws, and the test checks that the progress indicator is still hidden
            // afterwards.
            vm.Run(arg => { throw new InvalidOperationException(); }, r => results.Enqueue(r));
            WaitFor(() => !SystemTray.ProgressIndicator.IsVisible);
            vm.RunIndependent("x", arg => { throw new InvalidOperationException(); }, r => results.Enqueue(r));
            WaitFor(() => !SystemTray.ProgressIndicator.IsVisible);
            vm.Run(arg => "a", r => results.Enqueue(r));
            // Both calls run after the earlier failures, so neither the shared busy state nor the
            // busy state for "x" was left set.
            vm.RunIndependent("x", arg => "x", r => results.Enqueue(r));
            WaitFor(() => results.Count == 2);
            Assert.Equal(new object[] { "a", "x" }, results.OrderBy(r => r).ToArray());
        }

        [Fact]
        public void DispatcherWorkRunsWhenTheDispatcherRuns()
        {
            var vm = new Worker();
            bool ran = false;
            vm.OnDispatcher(() => ran = true);
            // DoInDispatcher queues the action instead of running it inline, so it has not run
            // until the dispatcher is pumped.
            Assert.False(ran);
            Pump();
            Assert.True(ran);
        }

        [Fact]
        public void LazyListLoadsTheNextItemsAndTellsWhenAllAreLoaded()
        {
            // Loads two items per LoadNext from the five in the source.
            var list = new LazyListViewModel<int>(2, Enumerable.Range(1, 5));
            list.LoadNext();
            list.LoadNext();
            Assert.Equal(new[] { 1, 2, 3, 4 }, list.ViewData);
            // Visible means more items remain; after 4 of the 5 it is still Visible.
            Assert.Equal(Visibility.Visible, list.CompletelyLoadedToVisibility);
            // The third call loads only item 5 and reaches the end, so the list is complete and
            // the indicator is collapsed.
            list.LoadNext();
            Assert.True(list.CompletelyLoaded);
            Assert.Equal(Visibility.Collapsed, list.CompletelyLoadedToVisibility);
        }

        [Fact]
        public void LazyListRemovingAShownItemSkipsNoneOfTheRest()
        {
            var list = new LazyListViewModel<int>(2, Enumerable.Range(1, 5));
            list.LoadNext();
            // After 1 and 2 are shown, removing 1 leaves one shown item; the next load still
            // starts at 3, so 3 and 4 follow 2 and no item is skipped.
            list.Remove(1);
            list.LoadNext();
            Assert.Equal(new[] { 2, 3, 4 }, list.ViewData);
        }

        [Fact]
        public void FilterableListShowsTheFirstItemsLoadsMoreAndFilters()
        {
            // Shows 10 items at first and 5 more on each lazy step, out of 25 in the source.
            var list = new FilterableLazyListViewModel<int>(Enumerable.Range(1, 25)) { ItemsToLoadInitial = 10, ItemsToLoadPerLazyStep = 5 };
            list.ResetFilter();
            Assert.Equal(Enumerable.Range(1, 10), list.Items);
            list.LoadLazyNext();
            // 10 + 5 = 15 of 25 are shown, so more remain.
            Assert.Equal(15, list.Items.Count);
            Assert.True(list.ExistsMore);

            list.Filter(i => i % 2 == 0);
            Assert.True(list.IsInFilterState);
            // Of 1 to 25, the evens 2 to 24 make 12 matches, of which the first 10 are shown.
            Assert.Equal(12, list.CountItems);
            Assert.Equal(new[] { 2, 4, 6, 8, 10, 12, 14, 16, 18, 20 }, list.Items);
            list.LoadLazyNext();
            // The next step needs only the 2 remaining matches, after which no more exist.
            Assert.Equal(new[] { 22, 24 }, list.Items.Skip(10));
            Assert.False(list.ExistsMore);

            list.ResetFilter();
            Assert.False(list.IsInFilterState);
            // Clearing the filter brings the count back to all 25 items.
            Assert.Equal(25, list.CountItems);
        }

        [Fact]
        public void FilterableListShowsItsItemsUnfilteredAfterTheConstructorAndInit()
        {
            var list = new FilterableLazyListViewModel<int>(Enumerable.Range(1, 25)) { ItemsToLoadPerLazyStep = 5 };
            // No ResetFilter call is made, yet the first 10 items are already shown after the
            // constructor alone.
            Assert.Equal(Enumerable.Range(1, 10), list.Items);
            list.LoadLazyNext();
            Assert.Equal(15, list.Items.Count);
            list.Filter(i => i % 2 == 0);
            list.ResetFilter();
            // Init replaces the source, and the earlier lazy step and filter leave no trace:
            // exactly the three new items are shown with nothing more to load.
            list.Init(new[] { 7, 8, 9 });
            Assert.Equal(new[] { 7, 8, 9 }, list.Items);
            Assert.Equal(3, list.CountItems);
            Assert.False(list.ExistsMore);
        }

        [Fact]
        public void FilterWithNoMatchReplacesTheShownItemsByNone()
        {
            var list = new FilterableLazyListViewModel<int>(Enumerable.Range(1, 5));
            list.ResetFilter();
            Assert.Equal(5, list.Items.Count);
            Assert.False(list.ExistsMore);
            // No item exceeds 10, so the list is still in the filter state but shows nothing,
            // instead of keeping the earlier five.
            list.Filter(i => i > 10);
            Assert.True(list.IsInFilterState);
            Assert.Empty(list.Items);
            Assert.False(list.ExistsMore);
        }

        [Fact]
        public void PagesGoToTheNextAndPreviousPage()
        {
            var pages = new PageingViewModel<int>(10, Enumerable.Range(1, 25));
            // 25 items at 10 a page need 3 pages, the last holding 21 to 25.
            Assert.Equal(3, pages.PageCount);
            Assert.Equal(1, pages.CurrentPage);
            Assert.False(pages.HasPrevPage);

            pages.ShowPage(pages.CurrentPage + 1);
            Assert.Equal(Enumerable.Range(11, 10), pages.ElementsInPage);
            pages.ShowPage(pages.CurrentPage + 1);
            Assert.Equal(new[] { 21, 22, 23, 24, 25 }, pages.ElementsInPage);
            Assert.False(pages.HasNextPage);
            pages.ShowPage(pages.CurrentPage - 1);
            Assert.Equal(2, pages.CurrentPage);
            Assert.True(pages.HasPrevPage);
        }

        [Theory]
        [InlineData(20, 2, 5, 2)]
        [InlineData(21, 3, -1, 1)]
        [InlineData(0, 1, 7, 1)]
        public void PageCountAndClampedPage(int count, int pageCount, int showPage, int shownPage)
        {
            // Pages hold 10 items: 20 items make 2 pages, so page 5 clamps to 2; 21 items make 3
            // pages and -1 clamps to 1; no items still count as 1 page, so 7 clamps to 1.
            var pages = new PageingViewModel<int>(10, Enumerable.Range(1, count));
            pages.ShowPage(showPage);
            Assert.Equal(pageCount, pages.PageCount);
            Assert.Equal(shownPage, pages.CurrentPage);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RepeatedTaskRepeatsUntilAbortedOrDisposed(bool dispose)
        {
            int runs = 0;
            // The action runs again and again, with 5 passed as the second constructor argument,
            // until the task is stopped.
            var task = new RepeatedTaskViewModel(() => Interlocked.Increment(ref runs), 5);
            WaitFor(() => Volatile.Read(ref runs) >= 3);
            if (dispose) task.Dispose(); else task.Abort();
            // The first sleep lets a run already under way finish before the count is taken; the
            // second proves that no further run starts.
            Thread.Sleep(30);
            int stopped = Volatile.Read(ref runs);
            Thread.Sleep(30);
            Assert.Equal(stopped, Volatile.Read(ref runs));
        }

        /// <summary>
        /// xUnit creates a new class instance for each test, so this list starts empty in every
        /// test.
        /// </summary>
        private readonly List<string> steps = new List<string>();

        private Action Step(string name)
        {
            return () => steps.Add(name);
        }

        [Fact]
        public void AnimationRunsBeforeThenStoryboardsInParallelThenAfter()
        {
            var a = new Storyboard();
            var b = new Storyboard();
            a.Completed += (s, e) => Step("a")();
            b.Completed += (s, e) => Step("b")();
            // Start runs the before action at once, while the storyboards complete only when the
            // dispatcher is pumped.
            new Anim(Step("before"), Step("after"), a, b).Start();
            Assert.Equal(new[] { "before" }, steps);
            Pump();
            Assert.Equal(new[] { "before", "a", "b", "after" }, steps);

            steps.Clear();
            // With DoNotAnimate, before and after run at once with no pump, and the storyboard
            // never raises Completed, so "a" is absent.
            new Anim(Step("before"), Step("after"), a) { DoNotAnimate = true }.Start();
            Assert.Equal(new[] { "before", "after" }, steps);
        }

        [Fact]
        public void AnimationCollectionRunsStepwiseAndInParallel()
        {
            var collection = new AnimationCollection();
            collection.AnimationItems.Add(new Anim(Step("1"), Step("1 done"), new Storyboard()));
            collection.AnimationItems.Add(new Anim(Step("2"), Step("2 done"), new Storyboard()));
            collection.AnimationCompleted += (s, e) => Step("completed")();
            // Stepwise mode starts each item only after the previous one has finished, then raises
            // AnimationCompleted before calling the end action.
            collection.StartStepwise(Step("end"));
            Pump();
            Assert.Equal(new[] { "1", "1 done", "2", "2 done", "completed", "end" }, steps);

            steps.Clear();
            var parallel = new AnimationCollection();
            // One new item is made for each of the two earlier ones, each with no before action.
            parallel.AnimationItems.AddRange(collection.AnimationItems.Select(a => new Anim(null, Step("done"), new Storyboard())));
            parallel.StartParallel(Step("end"));
            // Nothing runs synchronously in parallel mode while every item has a storyboard.
            Assert.Empty(steps);
            Pump();
            Assert.Equal(new[] { "done", "done", "end" }, steps);

            steps.Clear();
            var mixed = new AnimationCollection();
            mixed.AnimationItems.Add(new Anim(null, Step("animated"), new Storyboard()));
            mixed.AnimationItems.Add(new Anim(null, Step("not animated")) { DoNotAnimate = true });
            mixed.StartParallel(Step("end"));
            Pump();
            // The item with DoNotAnimate finishes at Start, so its after action comes before the
            // animated item's, which needs the pump.
            Assert.Equal(new[] { "not animated", "animated", "end" }, steps);
        }

        [Fact]
        public void ProcessRunsItsStepsInTurn()
        {
            var board = new Storyboard();
            board.Completed += (s, e) => Step("board")();
            var process = new Process();
            process.OnEndProcess += (s, e) => Step("end")();
            // Each step is a before action, then an action or a storyboard, then an after action;
            // steps run in the order they were added.
            process.Add(Step("before 1"), Step("action"), Step("after 1"));
            process.Add(Step("before 2"), board, Step("after 2"));
            process.Add(null, Step("last"), null);
            process.Run();
            // The process is still running after Run returns, since the storyboard step finishes
            // only when the dispatcher is pumped.
            Assert.True(process.ProcessIsRunning);
            Pump();
            Assert.Equal(new[] { "before 1", "action", "after 1", "before 2", "board", "after 2", "last", "end" }, steps);
            Assert.False(process.ProcessIsRunning);

            steps.Clear();
            process.NoAnimation = true;
            // With NoAnimation the whole process runs within Run, with no pump, and the
            // storyboard's Completed is never raised, so "board" is missing.
            process.Run();
            Assert.Equal(new[] { "before 1", "action", "after 1", "before 2", "after 2", "last", "end" }, steps);
            // The cast selects the storyboard overload, and a null storyboard is rejected with
            // ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => process.Add(null, (Storyboard)null, null));
        }

        [Fact]
        public void StoryBoardCollectionCallsBackWhenAllHaveCompleted()
        {
            var collection = new StoryBoardCollection();
            collection.List.Add(new Storyboard());
            collection.List.Add(new Storyboard());
            collection.OnFinished += (s, e) => Step("finished")();
            // The storyboards complete only on the pump; the callback passed to Run then comes
            // before the OnFinished event.
            collection.Run(Step("done"));
            Assert.Empty(steps);
            Pump();
            Assert.Equal(new[] { "done", "finished" }, steps);

            // An empty collection has nothing to wait for, so the callback runs inside Run without
            // a pump.
            new StoryBoardCollection().Run(Step("empty done"));
            Assert.Equal("empty done", steps.Last());
        }
    }
}
