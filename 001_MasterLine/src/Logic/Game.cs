/*
 * Runs one round of a line-clearing board game. A first tap selects a piece, and a tap on an empty
 * field moves it there if the board's WayFinder finds a path. Each move then runs a chain of step
 * methods joined by callbacks, so optional storyboard animations finish before the next step
 * starts; fields such as from, to, fieldType and the doAfter delegates carry state between those
 * steps. After a move, lines of at least HowManyInARow pieces are removed and scored, and if none
 * were removed new random pieces appear and the check runs again. In the timed modes each timer
 * tick subtracts the elapsed stopwatch time, scoring adds time, and reaching zero or filling the
 * board ends the game.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using CALSARIO.Library;
using CALSARIO.Library.Animation;
using CALSARIO.Library.GameLogic;
using System.Windows.Media.Animation;

namespace Master_Line.Logic
{
    /// <summary>
    /// Builds on GameProcess, which supplies the timer tick, Start/Stop, GameStarted,
    /// CurrentTimeSpan, CurrentSessionTime and the first part of the saved data.
    /// </summary>
    public class Game : GameProcess
    {
        public GameType GameType { get; private set; }

        public event EventHandler UpdateTimeEvent;

        public bool NoAnimation { get; private set; }

        public bool IsInCountDownMode { get; private set; }

        /// <summary>
        /// Backing value for the remaining countdown. The property setter raises UpdateTimeEvent on
        /// every assignment, so each -= and += below also notifies listeners.
        /// </summary>
        private TimeSpan countDownLeftTimeSpan;
        public TimeSpan CountDownLeftTimeSpan
        {
            get
            {
                return countDownLeftTimeSpan;
            }
            set
            {
                countDownLeftTimeSpan = value;
                if (UpdateTimeEvent != null) UpdateTimeEvent.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// True only while a tick is running LoseGame, so any tick that arrives during that call
        /// skips the countdown logic and cannot start LoseGame a second time.
        /// </summary>
        private bool isInTimerDuringLoseGame;

        /// <summary>
        /// Charges the time since the last tick by stopping, subtracting, resetting and restarting
        /// the stopwatch. For example, with 25 s left and 1.2 s since the last tick, 23.8 s remain.
        /// A result at or below zero is clamped to zero before the game is lost. The base tick
        /// always runs afterwards.
        /// </summary>
        protected override void timer_Tick(object sender, EventArgs e)
        {
            if (IsInCountDownMode && !isInTimerDuringLoseGame)
            {
                stopwatch.Stop();
                CountDownLeftTimeSpan -= stopwatch.Elapsed;
                stopwatch.Reset();
                stopwatch.Start();
                if (CountDownLeftTimeSpan <= TimeSpan.Zero)
                {
                    CountDownLeftTimeSpan = TimeSpan.Zero;
                    isInTimerDuringLoseGame = true;
                    LoseGame();
                    isInTimerDuringLoseGame = false;
                }
            }
            base.timer_Tick(sender, e);
        }

        public static readonly TimeSpan TimeNotOkay = new TimeSpan(0, 0, 10);

        /// <summary>
        /// Measures the interval between ticks. It only runs in countdown mode and is reset after
        /// each subtraction, so no time is charged twice.
        /// </summary>
        Stopwatch stopwatch = new Stopwatch();

        /// <summary>
        /// The base process starts first, then the countdown stopwatch, so the first tick measures
        /// from here.
        /// </summary>
        public override void Start()
        {
            base.Start();
            if (IsInCountDownMode)
            {
                stopwatch.Start();
            }
        }

        /// <summary>
        /// Folds the time since the last tick into the countdown before resetting. StopAndSave
        /// relies on this, so the saved remaining time includes that last partial interval.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            if (IsInCountDownMode)
            {
                stopwatch.Stop();
                CountDownLeftTimeSpan -= stopwatch.Elapsed;
                stopwatch.Reset();
            }
        }

        private int score;
        /// <summary>
        /// The setter is private and raises ScoreChanged on every change, including while a saved
        /// score is loaded.
        /// </summary>
        public int Score
        {
            get
            {
                return score;
            }
            private set
            {
                score = value;
                if (ScoreChanged != null) ScoreChanged.Invoke(this, EventArgs.Empty);
            }
        }
        public event EventHandler ScoreChanged;


        public LogicBoard LogicBoard { get; private set; }

        /// <summary>
        /// Countdown mode applies only to the three _Time types, which start from their configured
        /// time. NoAnimation is raised during the first distribution so no storyboards run and the
        /// null callback is simply skipped, and the board is filled before the game starts.
        /// </summary>
        public Game(GameType gameType)
        {
            GameType = gameType;
            if (GameType == GameType.ML_Easy_Time || GameType == GameType.ML_Normal_Time || GameType == GameType.ML_Hard_Time)
            {
                this.IsInCountDownMode = true;
                this.CountDownLeftTimeSpan = ParameterForGameType.TimeSpanToStart(GameType);
            }
            LogicBoard = new LogicBoard(gameType);
            NoAnimation = true;
            DistributeRandomFieldTypes(null);
            NoAnimation = false;
            Start();
        }

        /// <summary>
        /// The base constructor reads its own data from the stream first. Load then continues at
        /// that position, so the order must mirror Save.
        /// </summary>
        public Game(BinaryReader br)
            : base(br)
        {
            Load(br);
            Start();
        }

        public void StartIfNotStarted()
        {
            if (!GameEnded && !GameStarted)
            {
                Start();
            }
        }

        public bool GameEnded { get; private set; }

        private bool isInStepAnimation;

        public event EventHandler OnIsInStepAnimationChanged;

        public bool IsInStepAnimation
        {
            get
            {
                return isInStepAnimation;
            }
            private set
            {
                isInStepAnimation = value;
                if (OnIsInStepAnimationChanged != null) OnIsInStepAnimationChanged.Invoke(this, EventArgs.Empty);
            }
        }

        private LogicField selectedField;

        /// <summary>
        /// Tap handling as a small state machine, ignored once the game has ended or while a move
        /// is animating. Tapping the selected field deselects it. Tapping another occupied field
        /// moves the selection there. Tapping an empty field attempts a move. With nothing
        /// selected, only an occupied field can be selected.
        /// </summary>
        public void CallOnTapOnAField(LogicField field)
        {
            if (!GameEnded && !IsInStepAnimation)
            {
                if (selectedField != null)
                {
                    if (selectedField == field)
                    {
                        selectedField.IsSelected = false;
                        selectedField = null;

                    }
                    else if (field.FieldType != LogicFieldType.None) // Wenn man auf ein Feld tappt, auf dem ein Objekt ist => Selektiertes Objekt wird auf das neue Objekt ändern!
                    {
                        selectedField.IsSelected = false;
                        selectedField = field;
                        field.IsSelected = true;
                    } 
                    else
                    {
                        // A move that completes without animation has already cleared the
                        // selection in NextStep1, hence the null check. A failed or
                        // still-animating move is deselected here.
                        TryNavigateFromTo(selectedField, field);
                        if (selectedField != null)
                        {
                            selectedField.IsSelected = false;
                            selectedField = null;
                        }
                    }
                }
                else if (field.FieldType != LogicFieldType.None)
                {
                    selectedField = field;
                    field.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Move state kept in fields because the steps continue inside animation Completed
        /// handlers, where no arguments can be passed along.
        /// </summary>
        private LogicFieldType fieldType;
        private LogicField from;
        private LogicField to;
        private bool navigationSucceed;

        /// <summary>
        /// Asks the WayFinder whether a path exists. On success the endpoints are stored and the
        /// step chain starts. On failure the device may vibrate, depending on the user setting.
        /// </summary>
        private void TryNavigateFromTo(LogicField fieldFrom, LogicField fieldTo)
        {
            navigationSucceed = LogicBoard.WayFinder.ExistsWay(fieldFrom, fieldTo);
            if (navigationSucceed)
            {
                from = fieldFrom;
                to = fieldTo;
                NavigationStep1();
            }
            else
            {
                if (SettingsManager.Instance.GetVibrateWhenImpossible())
                {
                    Vibration.StartVibration(300);
                }
            }
        }

        /// <summary>
        /// Raises IsInStepAnimation, which blocks taps until NextStep5 clears it. The source field
        /// fades out first only when animations are enabled and the field has a visual; otherwise
        /// the chain continues at once.
        /// </summary>
        private void NavigationStep1()
        {
            IsInStepAnimation = true;
            if (!NoAnimation && GState.DisapearAnimation && from.RepresentationField != null)
            {
                from.RepresentationField.disapearAnimation.Completed += disapearAnimation_Completed;
                from.RepresentationField.disapearAnimation.Begin();
            }
            else
            {
                NavigationStep2();
            }
        }

        /// <summary>
        /// Unsubscribes itself, because the storyboard belongs to the field visual and would call
        /// this handler again on its next run.
        /// </summary>
        void disapearAnimation_Completed(object sender, EventArgs e)
        {
            (sender as Storyboard).Completed -= disapearAnimation_Completed;
            NavigationStep2();
        }

        /// <summary>
        /// Takes the piece kind from the source before emptying it, so NavigationStep3 can place it
        /// on the target.
        /// </summary>
        private void NavigationStep2()
        {
            fieldType = from.FieldType;
            from.FieldType = LogicFieldType.None;
            NavigationStep3();
        }

        /// <summary>
        /// Places the moved piece, then plays the target's appear animation under the same
        /// conditions as the disappear step.
        /// </summary>
        private void NavigationStep3()
        {
            to.FieldType = fieldType;
            if (!NoAnimation && GState.ApearAnimation && to.RepresentationField != null)
            {
                to.RepresentationField.appearAnimation.Completed += appearAnimation_Completed;
                to.RepresentationField.appearAnimation.Begin();
            }
            else
            {
                NavigationStep4();
            }
        }

        void appearAnimation_Completed(object sender, EventArgs e)
        {
            (sender as Storyboard).Completed -= appearAnimation_Completed;
            NavigationStep4();
        }

        private void NavigationStep4()
        {
            NextStep();
        }

        /// <summary>
        /// Sets GameEnded first, which stops NextStep and further taps, then stops the timers. A
        /// high-score record built from the score and the base play time is handed to
        /// GameEndController.
        /// </summary>
        public void LoseGame()
        {
            GameEnded = true;
            Stop();

            Master_Line.HighScore.HighScoreItem highScore = new HighScore.HighScoreItem();
            highScore.Score = Score;
            highScore.PlayDate = DateTime.Now;
            highScore.PlayTime = CurrentTimeSpan;

            Master_Line.Game.GameEndController.EndGame(GameType, highScore);
        }

        public void NextStep()
        {
            if (!GameEnded)
            {
                NextStep1();
            }
        }

        /// <summary>
        /// Any selection is cleared before the turn is evaluated. Setting the flag makes the next
        /// NextStep2 call run the line check.
        /// </summary>
        private void NextStep1()
        {
            if (selectedField != null)
            {
                selectedField.IsSelected = false;
                selectedField = null;
            }
            firstRunOfNextStep2 = true;
            NextStep2();
        }

        private bool firstRunOfNextStep2;

        /// <summary>
        /// First call: check for lines; NextStep2a either spawns pieces (nothing removed) or
        /// returns here. Second call: go on to NextStep3, which checks again so that lines formed
        /// by newly spawned pieces are also removed.
        /// </summary>
        private void NextStep2()
        {
            if (firstRunOfNextStep2)
            {
                firstRunOfNextStep2 = false;
                ControlThingsToRemove(NextStep2a);
            }
            else
            {
                NextStep3();
            }
        }

        private void NextStep2a()
        {
            if (!foundThingsToRemove)
            {
                DistributeRandomFieldTypes(NextStep2);
            }
            else
            {
                NextStep2();
            }
        }

        private void NextStep3()
        {
            ControlThingsToRemove(NextStep4);
        }

        private bool containsOnlyNonEmptyFields;
        private bool containsOnlyEmptyFields;

        /// <summary>
        /// An empty board earns 100 points and, in timed modes, extra time, for example 100 / 7 =
        /// 14 s in ML_Easy_Time. New pieces are then spawned before finishing.
        /// </summary>
        private void NextStep4()
        {
            LogicBoard.ContainsOnlyNonEmptyOrEmptyFields(out containsOnlyNonEmptyFields, out containsOnlyEmptyFields);
            if (containsOnlyEmptyFields)
            {
                Score += 100;
                if (IsInCountDownMode)
                {
                    CountDownLeftTimeSpan += ParameterForGameType.TimeSpanToAddForSolvingRow(GameType, 100);
                }
                DistributeRandomFieldTypes(NextStep5);
            }
            else
            {
                NextStep5();
            }
        }

        /// <summary>
        /// Ends the move animation phase. A board with no empty field left loses the game.
        /// </summary>
        private void NextStep5()
        {
            IsInStepAnimation = false;
            if (containsOnlyNonEmptyFields)
            {
                LoseGame();
            }
        }

        /// <summary>
        /// Callback, result flag and field list shared by the ControlThingsToRemove steps across
        /// animation callbacks.
        /// </summary>
        private Action doAfterControlThingsToRemove;
        private bool foundThingsToRemove;
        private List<LogicField> controlThingsToRemoveFields;

        /// <summary>
        /// Stores the continuation and asks the WayFinder for every field in a line of at least the
        /// mode's minimum length.
        /// </summary>
        public void ControlThingsToRemove(Action doAfter)
        {
            doAfterControlThingsToRemove = doAfter;

            controlThingsToRemoveFields = LogicBoard.WayFinder.FieldsToRemove(ParameterForGameType.HowManyInARow(GameType));

            ControlThingsToRemoveStep1();
        }


        /// <summary>
        /// When there are fields to remove and animations are on, all their disappear storyboards
        /// run together and Step2 follows. A null or empty list records that nothing was found and
        /// continues directly.
        /// </summary>
        private void ControlThingsToRemoveStep1()
        {
            if (controlThingsToRemoveFields != null && controlThingsToRemoveFields.Count > 0)
            {
                if (GState.DisapearAnimation && !NoAnimation)
                {
                    StoryBoardCollection sbc = new StoryBoardCollection();
                    foreach (LogicField field in controlThingsToRemoveFields)
                    {
                        if (field.RepresentationField != null)
                        {
                            sbc.List.Add(field.RepresentationField.disapearAnimation);
                        }
                    }
                    sbc.Run(ControlThingsToRemoveStep2);
                }
                else
                {
                    ControlThingsToRemoveStep2();
                }
            }
            else
            {
                foundThingsToRemove = false;
                if (doAfterControlThingsToRemove != null) doAfterControlThingsToRemove.Invoke();
            }
        }

        /// <summary>
        /// Empties each field in the list and scores 10 per field plus 100 per field beyond the
        /// minimum. For example, in Normal (minimum 4) five fields give 50 + 100 = 150 points, and
        /// in ML_Normal_Time also 150 / 7 = 21 s.
        /// </summary>
        private void ControlThingsToRemoveStep2()
        {
            int addScore = 0;
            foreach (LogicField field in controlThingsToRemoveFields)
            {
                field.FieldType = LogicFieldType.None;
                addScore += 10;
            }

            {
                int count = controlThingsToRemoveFields.Count - ParameterForGameType.HowManyInARow(GameType);

                addScore += 100 * count;
                Score += addScore;
                if (IsInCountDownMode)
                {
                    CountDownLeftTimeSpan += ParameterForGameType.TimeSpanToAddForSolvingRow(GameType, addScore);
                }
                foundThingsToRemove = true;
                if (doAfterControlThingsToRemove != null) doAfterControlThingsToRemove.Invoke();
            }
        }

        private Action doAfterRandomDistribution;

        /// <summary>
        /// Draws a fresh random set of piece kinds for this mode and stores the continuation.
        /// </summary>
        private void DistributeRandomFieldTypes(Action doAfter)
        {
            doAfterRandomDistribution = doAfter;
            TryDistributeFieldTypes(ParameterForGameType.RandomAppearNumberDirectType(GameType));
        }

        private List<LogicField> fiedsToDistributeEmptyFieldsList;

        /// <summary>
        /// Places kinds on distinct random empty fields, each drawn field being removed from the
        /// candidate list. The count is limited to the number of empty fields: with 2 empty fields
        /// and 3 kinds, only the first 2 kinds are placed. The appear animations of the placed
        /// fields run together before the continuation.
        /// </summary>
        private void TryDistributeFieldTypes(params LogicFieldType[] fieldTypes)
        {
            if (fieldTypes != null && fieldTypes.Length > 0)
            {
                fiedsToDistributeEmptyFieldsList = new List<LogicField>();
                List<LogicField> emptyFieldsList = LogicBoard.LogicFieldsWithFieldType(LogicFieldType.None);

                int count = emptyFieldsList.Count > fieldTypes.Length ? fieldTypes.Length : emptyFieldsList.Count;

                int rndIndex;
                for (int i = 0; i < count; i++)
                {
                    rndIndex = GState.Random.Next(0, emptyFieldsList.Count);
                    emptyFieldsList[rndIndex].FieldType = fieldTypes[i];
                    fiedsToDistributeEmptyFieldsList.Add(emptyFieldsList[rndIndex]);
                    emptyFieldsList.RemoveAt(rndIndex);

                }

                if (GState.ApearAnimation && !NoAnimation)
                {
                    StoryBoardCollection sbc = new StoryBoardCollection();
                    foreach (LogicField field in fiedsToDistributeEmptyFieldsList)
                    {
                        if (field.RepresentationField != null)
                        {
                            sbc.List.Add(field.RepresentationField.appearAnimation);
                        }
                    }

                    sbc.Run(doAfterRandomDistribution);
                }
                else
                {
                    if (doAfterRandomDistribution != null) doAfterRandomDistribution.Invoke();
                }
            }
            else
            {
                if (doAfterRandomDistribution != null) doAfterRandomDistribution.Invoke();
            }
        }

        private void TryDistributeFieldTypes()
        {
        }

        /// <summary>
        /// Stop runs first so the countdown and session time are up to date. A finished game has
        /// its save deleted; otherwise the current state is written.
        /// </summary>
        public void StopAndSave()
        {
            Stop();
            SettingsManager.Instance.AddToAbsolutePlayTime(CurrentSessionTime);
            if (GameEnded)
            {
                SettingsManager.DeleteSavedGameIfExists(GameType);
            }
            else
            {
                SettingsManager.DoInSaveGameBinaryWriter(GameType, (br) =>
                {
                    Save(br);
                }, false);
            }
        }

        /// <summary>
        /// Write order: base data, score, game type, board, countdown flag, remaining ticks. Load
        /// reads the same order.
        /// </summary>
        public void Save(BinaryWriter br)
        {
            base.Save(br);
            br.Write(Score);
            br.Write((int)GameType);
            LogicBoard.Save(br);

            br.Write(IsInCountDownMode);
            br.Write(CountDownLeftTimeSpan.Ticks);
        }

        private void Load(BinaryReader br)
        {
            Score = br.ReadInt32();
            GameType = (GameType)br.ReadInt32();
            LogicBoard = new LogicBoard(br);
            // The countdown values are read only if the stream has bytes left; otherwise they keep
            // their defaults of false and zero.
            if (br.BaseStream.Position < br.BaseStream.Length)
            {
                IsInCountDownMode = br.ReadBoolean();
                CountDownLeftTimeSpan = new TimeSpan(br.ReadInt64());
            }
        }
    }
}
