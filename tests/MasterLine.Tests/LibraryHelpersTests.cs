/*
 * Tests the library's non-visual helpers one at a time: attribute bags and grouped lists, a
 * bounded stack, hashing and XOR encryption, the next-run calculation for repeating tasks, date
 * names and unit conversion, statistics, reflection-based copying, isolated-storage files and CSV
 * export, the error log, the thread manager, string and collection extensions, and path geometry.
 * Tests that touch storage wipe it first, and those that change a thread culture restore it in
 * finally. The thread test holds its jobs on a shared gate so they overlap, then pumps the
 * dispatcher to see the callbacks queued there.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using CALSARIO.Library;
using CALSARIO.Library.Collections;
using CALSARIO.Library.Crypto;
using CALSARIO.Library.DateAndTime;
using CALSARIO.Library.GameLogic;
using CALSARIO.Library.GraphPath;
using CALSARIO.Library.IO;
using CALSARIO.Library.Languages;
using CALSARIO.Library.Persistence;
using CALSARIO.Library.Serializer;
using CALSARIO.Library.Statistics;
using CALSARIO.Library.Threading;
using CALSARIO.Library.Units;
using Xunit;
using Path = System.Windows.Shapes.Path;
using InputBoard = CALSARIO.Library.Controls.InputBoard;

namespace MasterLine.Tests
{
    public class LibraryHelpersTests
    {
        [Fact]
        public void AttributableAddsOverwritesReadsDeletesAndLists()
        {
            var bag = new Attributable();
            // Reading a missing key gives null rather than an exception.
            Assert.Null(bag.GetAttribute("a"));
            Assert.Empty(bag.AllAttributes());
            bag.AddAttribute("a", 1);
            bag.AddAttribute("b", "x");
            // Adding an existing key overwrites its value instead of adding a second entry, so a
            // reads 2 and only a is left once b is deleted.
            bag.AddAttribute("a", 2);
            Assert.Equal(2, bag.GetAttribute("a"));
            bag.DeleteAttribute("b");
            Assert.False(bag.ContainsAttribute("b"));
            Assert.Equal(new[] { "a" }, bag.AllAttributes().Select(kv => kv.Key));
        }

        [Fact]
        public void GroupListOrdersByWishedKeysAddsEmptyGroupsAndDropsOthers()
        {
            // Grouping the four words by first letter gives the groups a, c and d, in source
            // order.
            var groups = new[] { "apple", "avocado", "cherry", "date" }.GroupBy(w => w[0])
                .Select(g => new GroupingLayer<char, string>(g)).ToArray();

            Assert.Equal("acd", new string(new GroupList<char, string>(groups).Select(g => g.Key).ToArray()));

            // With wished keys the order follows them: d first, then b, which has no words and
            // gets an empty group, then a. The unwished c is dropped.
            var wished = new GroupList<char, string>(groups, new[] { 'd', 'b', 'a' });
            Assert.Equal("dba", new string(wished.Select(g => g.Key).ToArray()));
            Assert.Empty(wished[1]);
            Assert.Equal(new[] { "apple", "avocado" }, wished[2]);
        }

        [Fact]
        public void LimitedStackDropsTheOldestPastCapacityAndReportsEmptyChanges()
        {
            var stack = new LimitedStack<int>(3);
            var events = new List<bool>();
            stack.OnIsEmptyChanged += (s, e) => events.Add(e.IsEmpty);
            // With capacity 3, pushing 1 to 5 drops 1 and 2, so the pops give 5, 4 and 3.
            for (int i = 1; i <= 5; i++) stack.Push(i);
            Assert.Equal(3, stack.Count);
            Assert.Equal(new[] { 5, 4, 3 }, new[] { stack.Pop(), stack.Pop(), stack.Pop() });
            Assert.True(stack.IsEmpty());
            // OnIsEmptyChanged fires only on transitions: false at the first push and true when
            // the last pop empties the stack, not at every push or pop.
            Assert.Equal(new[] { false, true }, events);
            // Assert.Throws<Exception> matches the exact type, so popping an empty stack must
            // throw a plain Exception.
            Assert.Throws<Exception>(() => stack.Pop());

            stack.Push(7);
            // Reset of a non-empty stack raises the empty event as well.
            stack.Reset();
            Assert.Equal(0, stack.Count);
            Assert.Equal(new[] { false, true, false, true }, events);
        }

        [Fact]
        public void HashCodeHashesAndComparesAndRejectsAWrongPassword()
        {
            // The expected value is a fixed Base64 text, so the hash must be the same on every
            // run.
            var hash = "secret".CalculateHash();
            Assert.Equal("mt4HJVdyhJJ1JjJu9CQfZkGsOU8=", hash);
            Assert.True("secret".CalculateHashAndCompare(hash));
            // The comparison is case-sensitive.
            Assert.False("Secret".CalculateHashAndCompare(hash));
            // An empty text hashes to an empty string and compares as equal to a null stored hash.
            Assert.Equal("", "".CalculateHash());
            Assert.True("".CalculateHashAndCompare(null));
        }

        [Fact]
        public void RandomSecurityIdGivesEightDigitSaltsAndAStableResetCode()
        {
            // Fifty draws must all be eight-digit numbers and must not all be the same.
            var salts = Enumerable.Range(0, 50).Select(i => RandomSecurityID.CalculateRandomSalt()).ToArray();
            Assert.All(salts, s => Assert.InRange(s, 10000000, 99999999));
            Assert.True(salts.Distinct().Count() > 1);
            var code = RandomSecurityID.CalculateResetCode(12345678);
            Assert.Equal(8, code.Length);
            // The reset code depends only on the salt: the same salt gives the same code twice,
            // and the next salt gives a different one.
            Assert.Equal(code, RandomSecurityID.CalculateResetCode(12345678));
            Assert.NotEqual(code, RandomSecurityID.CalculateResetCode(12345679));
        }

        [Fact]
        public void XOrDecryptsBackOnlyWithTheRightPassword()
        {
            // Non-ASCII text round-trips with the right password, while decrypting with the two
            // letters swapped does not give the text back.
            var secret = XOr.EncryptXOR("Grüße, Welt", "pw");
            Assert.NotEqual("Grüße, Welt", secret);
            Assert.Equal("Grüße, Welt", XOr.DecryptXOR(secret, "pw"));
            Assert.NotEqual("Grüße, Welt", XOr.DecryptXOR(secret, "wp"));
        }

        /// <summary>
        /// Plain settable implementation of ITaskRepeatParameter that the theory rows fill in.
        /// </summary>
        private class Task : ITaskRepeatParameter
        {
            public RepeatCylceType RepeatCycle { get; set; }
            public int Dayly_EveryDay { get; set; } public int Weekly_EveryWeek { get; set; }
            public bool Weekly_Day1 { get; set; } public bool Weekly_Day2 { get; set; } public bool Weekly_Day3 { get; set; } public bool Weekly_Day4 { get; set; }
            public bool Weekly_Day5 { get; set; } public bool Weekly_Day6 { get; set; } public bool Weekly_Day7 { get; set; }
            public int Monthly_EveryDay { get; set; } public int Monthly_EveryMonth { get; set; }
            public int Yearly_EveryDay { get; set; } public int Yearly_EveryMonth { get; set; } public int Yearly_EveryYear { get; set; }
        }

        /// <summary>
        /// Daily steps of three from the start land on today when today is one of the steps;
        /// today's time of day is ignored. In the weekly rows Day1 is Monday. When the start date
        /// already falls on the chosen day, the next interval is taken, and with Monday and Friday
        /// flagged and today a Friday, the result is the next Monday. With no day flagged the
        /// result is null. Monthly day 31 clamps to the month's last day, 29 or 28 in February, and
        /// returns to 31 in the month after.
        /// </summary>
        [Theory]
        [InlineData(RepeatCylceType.Dayly, 3, 0, 0, "", "2024-03-01", "2024-03-07 18:30", "2024-03-07")]
        [InlineData(RepeatCylceType.Dayly, 3, 0, 0, "", "2024-02-27", "2024-03-02", "2024-03-04")]
        [InlineData(RepeatCylceType.Weekly, 1, 0, 0, "3", "2024-01-01", "2024-01-01", "2024-01-03")]
        [InlineData(RepeatCylceType.Weekly, 2, 0, 0, "1", "2024-01-01", "2024-01-01", "2024-01-15")]
        [InlineData(RepeatCylceType.Weekly, 1, 0, 0, "15", "2024-01-01", "2024-01-05", "2024-01-08")]
        [InlineData(RepeatCylceType.Weekly, 1, 0, 0, "", "2024-01-01", "2024-01-05", null)]
        [InlineData(RepeatCylceType.Monthly, 1, 31, 0, "", "2024-01-15", "2024-01-31", "2024-02-29")]
        [InlineData(RepeatCylceType.Monthly, 1, 31, 0, "", "2023-01-15", "2023-01-31", "2023-02-28")]
        [InlineData(RepeatCylceType.Monthly, 1, 31, 0, "", "2023-02-15", "2023-02-28", "2023-03-31")]
        [InlineData(RepeatCylceType.Monthly, 3, 15, 0, "", "2024-11-01", "2024-11-20", "2025-02-15")]
        [InlineData(RepeatCylceType.Yearly, 1, 29, 2, "", "2023-03-01", "2023-03-01", "2024-02-29")]
        [InlineData(RepeatCylceType.Yearly, 1, 29, 2, "", "2024-03-01", "2024-03-01", "2025-02-28")]
        [InlineData(RepeatCylceType.None, 1, 1, 1, "", "2024-03-01", "2024-03-01", null)]
        public void NextExecutionDateFollowsTheCycleAcrossMonthEndsAndLeapYears(RepeatCylceType cycle, int every, int day, int month,
            string weekdays, string relativeTo, string now, string expected)
        {
            // Every interval field gets the same value, so only the field the cycle reads matters.
            // Only Weekly_Day1, 3 and 5 are set from the digit string.
            var task = new Task
            {
                RepeatCycle = cycle, Dayly_EveryDay = every, Weekly_EveryWeek = every, Monthly_EveryMonth = every, Yearly_EveryYear = every,
                Monthly_EveryDay = day, Yearly_EveryDay = day, Yearly_EveryMonth = month,
                Weekly_Day1 = weekdays.Contains('1'), Weekly_Day3 = weekdays.Contains('3'), Weekly_Day5 = weekdays.Contains('5'),
            };
            // Both dates are parsed with the invariant culture. Every three months on the 15th,
            // once that day has passed in the start month, gives the 15th three months on. Yearly
            // February 29 gives the 28th in a non-leap year.
            var next = CalculateExecution.NextExecutionDateForTask(task, DateTime.Parse(relativeTo, CultureInfo.InvariantCulture),
                DateTime.Parse(now, CultureInfo.InvariantCulture));
            Assert.Equal(expected == null ? (DateTime?)null : DateTime.Parse(expected, CultureInfo.InvariantCulture), next);
        }

        [Fact]
        public void NextExecutionDateOfNoTaskIsNone()
        {
            // A null task gives null. The overload without dates counts from today, so a task
            // every two days comes out as today plus two.
            Assert.Null(CalculateExecution.NextExecutionDateForTask(null));
            Assert.Equal(DateTime.Today.AddDays(2), CalculateExecution.NextExecutionDateForTask(new Task { RepeatCycle = RepeatCylceType.Dayly, Dayly_EveryDay = 2 }));
        }

        [Fact]
        public void DateAndTimeNamesGiveDayAndMonthNamesNumbersAndUnitWords()
        {
            var before = CultureInfo.CurrentUICulture;
            // Names are read under en-US, and the UI culture is restored afterwards even if an
            // assertion fails.
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            try
            {
                Assert.Equal("Monday", DateAndTimeNames.GetNameOfDay(1));
                    Assert.Equal("December", DateAndTimeNames.GetMonthName(12));
                Assert.Equal("Feb", DateAndTimeNames.GetAbbreviatedMonthName(2));
                // Day numbers run from Monday as 1 to Sunday as 7 and wrap, so 9 maps back to
                // Monday.
                Assert.Equal(DayOfWeek.Monday, DateAndTimeNames.DayNumberToDayOfWeek(9));
                Assert.Equal(7, DateAndTimeNames.DayOfWeekToDayNumber(DayOfWeek.Sunday));
                Assert.Equal(Language.Day, DateAndTimeNames.SingularPluralForTimeUnit(1, TimeUnit.Day));
                // A count of 1 gives the singular word, while 0 and 3 give the plural. The
                // undefined unit gives an empty string.
                Assert.Equal(Language.Years, DateAndTimeNames.SingularPluralForTimeUnit(0, TimeUnit.Year));
                Assert.Equal(Language.Weeks, DateAndTimeNames.SingularPluralForTimeUnit(3, TimeUnit.Week));
                Assert.Equal("", DateAndTimeNames.SingularPluralForTimeUnit(1, TimeUnit.Undef));
            }
            finally
            {
                CultureInfo.CurrentUICulture = before;
            }
        }

        [Fact]
        public void ConverterConvertsWeightsAndSizesRoundsAndNamesTheUnits()
        {
            // 10 kg is about 22.046 lb, rounded to two places as 22.05. With 4 places, 12 inches
            // give exactly 1.0 foot. Converting to the same unit returns the value unchanged.
            Assert.Equal(22.05, Converter.ConvertAndRound(10, WeightUnit.Kilogram, WeightUnit.Pound));
            Assert.Equal(30.48, Converter.ConvertAndRound(1, SizeUnit.Feet, SizeUnit.Centimeter));
            Assert.Equal(1.0, Converter.ConvertAndRound(12, SizeUnit.Inch, SizeUnit.Feet, 4));
            Assert.Equal(1.7, Converter.Convert(1.7, SizeUnit.Meter, SizeUnit.Meter));
            Assert.Equal("Zoll", Converter.TextForUnit(SizeUnit.Inch));
            Assert.Equal("lbs", Converter.TextForUnitShort(WeightUnit.Pound));
        }

        [Fact]
        public void FactorHelperMapsValuesBetweenTheNormalizationFactorAndOneAndWithoutSpreadToZero()
        {
            var helper = new FactorHelper(2, 4, 6, 10);
            // The expected factors fit a straight line from the smallest value, 2, at 0.4 to the
            // largest, 10, at 1: 4 gives 0.4 + 0.6 × (4 − 2) / (10 − 2) = 0.55. Zero lies outside
            // that range and gives 0.
            Assert.Equal(new[] { 0.4, 0.55, 1.0, 0 }, helper.FactorForValues(2, 4, 10, 0).Select(d => Math.Round(d, 4)));
            // With explicit bounds of 0.5 and 0.9, the smallest value maps to the lower bound. The
            // opposite mapping of the largest value is expected at 0.1 after rounding.
            Assert.Equal(0.5, helper.FactorForValue(2, 0.5, 0.9));
            Assert.Equal(0.1, Math.Round(helper.FactorForValueOpposite(10, 0.5, 0.9), 4));
            // With no values, or with every value the same, there is no spread and the factor is
            // 0.
            Assert.Equal(0, new FactorHelper().FactorForValue(3));
            Assert.Equal(0, new FactorHelper(5, 5, 5, 5).FactorForValue(5));
        }

        [Fact]
        public void StatisticHelperGivesAveragesMinMaxAndSumsIgnoringZeros()
        {
            var values = new[] { 4.0, 0, 2, 6 };
            double sum;
            // Zeros are skipped: the sum is 4 + 2 + 6 = 12 over three non-zero values, giving an
            // average of 4 and a minimum of 2 rather than 0.
            Assert.Equal(4, values.CalculateAverage(v => v, out sum));
            Assert.Equal(12, sum);
            Assert.Equal(2, values.CalculateMin(v => v));
            Assert.Equal(6, values.CalculateMax(v => v));
            double min, max, avg;
            // Passing false keeps the zeros, so the minimum drops to 0.
            values.CalculateMinAndMax(v => v, out min, out max, false);
            Assert.Equal(0, min);
            values.CalculateMinAndMaxAndAvgAndSum(v => v, out min, out max, out avg, out sum);
            Assert.Equal(new[] { 2.0, 6, 4, 12 }, new[] { min, max, avg, sum });
            // An empty sequence averages to 0 instead of throwing.
            Assert.Equal(0, new double[0].CalculateAverage(v => v));
        }

        [Fact]
        public void StatisticHelperAveragesSlotsAndAnEmptySlotIsZero()
        {
            var rows = new[] { new[] { 1.0, 0 }, new[] { 3.0, 0 } };
            // Averages are taken per slot across rows: slot 0 gives (1 + 3) / 2 = 2, and slot 1,
            // which holds only zeros, gives 0.
            Assert.Equal(new[] { 2.0, 0 }, rows.CalculateAverage(2, r => r));
        }

        [Fact]
        public void FloatingAverageSmoothsInsideTheWindowWithOrWithoutZeros()
        {
            var input = new[] { 1.0, 2, 0, 4, 5 };
            // Radius 1 averages each value with its neighbours, and the two ends, which lack a
            // full window, stay 0. Zeros are skipped by default, so index 2 gives (2 + 4) / 2 = 3.
            // With false they count, (2 + 0 + 4) / 3 = 2.
            Assert.Equal(new[] { 0, 1.5, 3, 4.5, 0 }, StatisticHelper.FloatingAverage(input, 1));
            Assert.Equal(new[] { 0, 1.0, 2, 3, 0 }, StatisticHelper.FloatingAverage(input, 1, false));
            // With radius 2 no window fits inside three values, so every result is 0.
            Assert.Equal(new double[3], StatisticHelper.FloatingAverage(new[] { 1.0, 2, 3 }, 2));
        }

        [Fact]
        public void MultidimensionalAverageOverSumAveragesThePerKeySums()
        {
            var players = new[] { new[] { "a:2", "b:3" }, new[] { "a:4", "c:0" }, null };
            var avg = players.MultidimensionalAverageOverSum<string, string[], string>(p => p,
                (string s, out string key, out decimal value) => { key = s.Split(':')[0]; value = decimal.Parse(s.Split(':')[1]); });
            // The null player is skipped, and values are summed per key across players: a = 2 + 4
            // = 6, b = 3, c = 0. Only the non-zero sums are averaged, (6 + 3) / 2 = 4.5.
            Assert.Equal(4.5m, avg);
        }

        /// <summary>
        /// The next test compares each sample against a new instance: Items starts as an empty
        /// list, Level as 3, and Secret carries DoNotSerialize.
        /// </summary>
        public class Sample
        {
            public string Name { get; set; }
            public int Count { get; set; }
            public List<int> Items { get; set; }
            [DoNotSerialize] public string Secret { get; set; }
            public int Level = 3;
            public Sample() { Items = new List<int>(); }
        }

        [Fact]
        public void GetWritableAttributesListsOnlyMembersThatDifferFromANewInstance()
        {
            var sample = new Sample { Name = "x", Secret = "s", Level = 5 };
            // Only Name is listed among the properties: Count keeps its default, Items is as empty
            // as a new instance's, and Secret is excluded by its attribute. The field Level
            // differs from its initial 3 and is reported with its value.
            Assert.Equal(new[] { "Name" }, GetWritableAttributes.GetProperties(sample).Select(e => e.PropertyInfo.Name));
            Assert.Equal(5, GetWritableAttributes.GetFields(sample).Single(e => e.FieldInfo.Name == "Level").Value);
            sample.Items.Add(1);
            // Once Items holds an element it differs from a new instance's empty list and becomes
            // the second property listed.
            Assert.Equal(2, GetWritableAttributes.GetProperties(sample).Length);
        }

        [Fact]
        public void GetSetGenericReadsAndWritesPropertiesAndFieldsByName()
        {
            var sample = new Sample();
            // Accessors are built from a member name and work alike for a property and a public
            // field.
            var name = new GetSetGeneric<Sample, string>("Name");
            var level = new GetSetGeneric<Sample, int>("Level");
            name.Set(sample, "y");
            level.Set(sample, 9);
            Assert.Equal("y", sample.Name);
            Assert.Equal(9, level.Get(sample));
            // An accessor built from a PropertyInfo reports a List<int> member as a collection.
            Assert.True(new GetSetGeneric<Sample, List<int>>(typeof(Sample).GetProperty("Items")).CollectionType);
        }

        public class Person
        {
            [Duplicate] public string FullName { get; set; }
            [Duplicate] public int Age { get; set; }
            public string First { get; set; }
        }

        [Fact]
        public void CopyIntoCopiesOnlyTheMarkedProperties()
        {
            var target = new Person();
            // Only the two properties marked Duplicate are copied, so First stays null.
            new Person { FullName = "Ada L", Age = 36, First = "Ada" }.CopyInto(target);
            Assert.Equal(new object[] { "Ada L", 36, null }, new object[] { target.FullName, target.Age, target.First });
            var untouched = new Person();
            // With a predicate that returns false, nothing is copied.
            new Person { FullName = "B" }.CopyInto(untouched, a => false);
            Assert.Null(untouched.FullName);
        }

        /// <summary>
        /// Reads a whole text file from the app's isolated storage, so the tests can see what the
        /// library wrote.
        /// </summary>
        private static string ReadStoreText(string file)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var reader = new StreamReader(store.OpenFile(file, FileMode.Open)))
                return reader.ReadToEnd();
        }

        [Fact]
        public void IsoStoreWritesReadsStreamsAppendsAndDeletes()
        {
            // The store is wiped first so that files left by earlier tests can't affect the
            // checks.
            TestPhone.WipeStore();
            // The trailing flag, when true, makes failures throw, as the next test shows. The
            // binary writer and reader round-trip an int and a non-ASCII string.
            IsoStore.DoInBinaryWriterContext("data.bin", w => { w.Write(42); w.Write("Grüße"); }, true);
            int number = 0; string text = null;
            IsoStore.DoInBinaryReaderContext("data.bin", r => { number = r.ReadInt32(); text = r.ReadString(); }, true);
            Assert.Equal(42, number);
            Assert.Equal("Grüße", text);

            IsoStore.DoInStreamContext("raw.bin", s => s.Write(new byte[] { 1, 2, 3 }, 0, 3), true, true);
            IsoStore.Append("log.txt", w => w.Write("a"));
            // The second Append adds to the file instead of replacing it, so the text reads "ab".
            IsoStore.Append("log.txt", w => w.Write("b"));
            Assert.Equal("ab", ReadStoreText("log.txt"));

            Assert.True(IsoStore.FileExists("raw.bin"));
            // DeleteIfExists returns true only when there was a file to delete.
            Assert.True(IsoStore.DeleteIfExists("raw.bin"));
            Assert.False(IsoStore.FileExists("raw.bin"));
            Assert.False(IsoStore.DeleteIfExists("raw.bin"));
        }

        [Fact]
        public void IsoStoreReportsAMissingFileAndThrowsOnlyWhenAsked()
        {
            TestPhone.WipeStore();
            var errors = new List<Exception>();
            bool ran = false;
            // With the flag false and an error handler given, a missing file skips the action and
            // reports exactly one error instead of throwing.
            IsoStore.DoInBinaryReaderContext("missing.bin", r => ran = true, false, errors.Add);
            Assert.False(ran);
            Assert.Single(errors);
            Assert.ThrowsAny<Exception>(() => IsoStore.DoInBinaryReaderContext("missing.bin", r => { }, true));

            IsoStore.DoInStreamContext("once.bin", s => s.WriteByte(1));
            // A second stream call on the now existing file, with these flags, reports a second
            // error to the handler.
            IsoStore.DoInStreamContext("once.bin", s => s.WriteByte(2), false, false, errors.Add);
            Assert.Equal(2, errors.Count);
            // Appending into a directory that does not exist throws when asked to.
            Assert.ThrowsAny<Exception>(() => IsoStore.Append("no/such/dir.txt", w => w.Write("x"), true));
        }

        [Fact]
        public void CsvExportWritesAQuotedHeaderAndRowsAndCountsThem()
        {
            TestPhone.WipeStore();
            var rows = new[] { new[] { "Ann", "say \"hi\"" }, new[] { "Bob", "two" + Environment.NewLine + "lines" } };
            Assert.Equal(2, CsvExport.Export("out.csv", new[] { "Name", "Text" }, rows));
            // Fields are separated by semicolons and all quoted. Quotes inside a field are removed
            // and a line break becomes " -- ", so say "hi" ends up as say hi. Export returns the
            // number of data rows written.
            Assert.Equal("\"Name\";\"Text\"\n\"Ann\";\"say hi\"\n\"Bob\";\"two -- lines\"\n".Replace("\n", Environment.NewLine), ReadStoreText("out.csv"));

            // The overload with a row selector turns each item into its fields, here one number
            // per row.
            Assert.Equal(1, CsvExport.Export("n.csv", new[] { "N" }, new[] { 7 }, n => new[] { n.ToString() }));
            Exception error = null;
            // When writing fails, the handler receives the exception and the count is 0.
            Assert.Equal(0, CsvExport.Export("no/dir/x.csv", new[] { "N" }, rows, e => error = e));
            Assert.NotNull(error);
        }

        [Fact]
        public void ErrorListenerAppendsEachReportToErrorTxt()
        {
            TestPhone.WipeStore();
            ErrorListener.Log(new InvalidOperationException("first", new ArgumentException("inner one")));
            ErrorListener.Log(new Exception("second"));
            var log = ReadStoreText("error.txt");
            // Reports are appended in order, each outer message before its inner exception's.
            Assert.True(log.IndexOf("first") < log.IndexOf("inner one") && log.IndexOf("inner one") < log.IndexOf("second"));
            // Three separator lines are expected for the three exceptions, the inner one included.
            Assert.Equal(3, log.Split(new[] { Environment.NewLine }, StringSplitOptions.None).Count(l => l == "---"));
        }

        [Fact]
        public void ThreadManagerRunsWorkCountsItAndCallsBackOnTheDispatcherWhenAsked()
        {
            var manager = ThreadManager.Instance;
            var gate = new ManualResetEventSlim();
            int testThread = Thread.CurrentThread.ManagedThreadId, workThread = 0, finishedOn = 0, directOn = 0;
            // All three jobs block on the gate, so they are all counted as active at once. Their
            // descriptions are sorted because their order is not fixed.
            manager.AddThread(() => { workThread = Thread.CurrentThread.ManagedThreadId; gate.Wait(); }, "load", () => finishedOn = Thread.CurrentThread.ManagedThreadId);
            // With false as the last argument, the finished callback runs on the worker thread
            // instead of going through the dispatcher.
            manager.AddThread(() => gate.Wait(), "save", () => directOn = Thread.CurrentThread.ManagedThreadId, null, false);
            bool aborted = false;
            // A job that throws is still counted as done and runs its abort callback.
            manager.AddThread(() => { gate.Wait(); throw new IOException(); }, "fails", null, () => aborted = true, false);
            Assert.Equal(3, manager.CountActiveThreads);
            Assert.Equal(new[] { "fails", "load", "save" }, manager.ActiveThreadsDescriptions().OrderBy(d => d));

            gate.Set();
            SpinWait.SpinUntil(() => manager.CountActiveThreads == 0, 2000);
            Assert.Equal(0, manager.CountActiveThreads);
            Assert.True(aborted);
            Assert.NotEqual(0, directOn);
            Assert.NotEqual(testThread, directOn);
            // The load callback is queued on the dispatcher, so it has not run until the queue is
            // pumped, and then it runs on the test thread.
            Assert.Equal(0, finishedOn);
            Deployment.Current.Dispatcher.PumpUntilIdle(TimeSpan.FromSeconds(1));
            Assert.Equal(testThread, finishedOn);
            Assert.NotEqual(testThread, workThread);
        }

        [Fact]
        public void ExtensionsLoopOverListsNumbersAndGrids()
        {
            var seen = new List<string>();
            new[] { "a", "b" }.Do(s => seen.Add(s));
            new[] { "c" }.Do((s, i) => seen.Add(s + i));
            2.Do(i => seen.Add("n" + i));
            new[,] { { 1, 2 } }.Do((x, y, v) => seen.Add(x + "" + y + v));
            Extensions.TwoDimensionsRowCols(1, 2, (r, c) => seen.Add("r" + r + c));
            Extensions.Do(2, 1, (o, i) => seen.Add("o" + o + i));
            // Trace: the two list items, then the item with its index 0, then 0 and 1 from 2.Do.
            // The 2D array yields x, y and value for 1 and 2, the row and column loop yields 0,0
            // and 0,1, and Do(2, 1) yields outer 0 and 1, each with inner 0.
            Assert.Equal("a b c0 n0 n1 001 012 r00 r01 o00 o10", string.Join(" ", seen));
            // Null cells are dropped and the rest are listed row by row.
            Assert.Equal(new[] { "x", "y" }, new[,] { { "x", null }, { null, "y" } }.TwoDimensionArrayToList(true));
        }

        [Fact]
        public void ExtensionsJoinSplitShortenAndFormatTexts()
        {
            // Only the first two items are joined, with a comma and a space.
            Assert.Equal("a, b", new[] { "a", "b", "c" }.ToSingleText(2));
            Assert.Equal("", new string[0].ToSingleText());
            Assert.Equal("HAUS, BAUM", new[] { new InputBoard.Word("HAUS"), new InputBoard.Word("BAUM") }.ToSingleText());
            // Items the selector maps to null are left out.
            Assert.Equal("1, 3", new[] { 1, 2, 3 }.ToSingleText(i => i == 2 ? null : i.ToString()));
            Assert.Equal("1|2|3", Extensions.ArrayToString(new[] { 1, 2, 3 }));
            // Empty parts between separators are skipped, and an empty text gives no numbers.
            Assert.Equal(new[] { 1, 2, 3 }, Extensions.StringToIntArray("1||2|3"));
            Assert.Empty(Extensions.StringToIntArray(""));
            Assert.Equal("a, b and c", Extensions.ToCommaAndAndString(new[] { "a", "b", "c" }, "and"));
            // Shortening to 10 keeps 7 letters plus three dots. With a limit of 2, "abc" comes
            // back whole, while MaxLengthControl cuts hard without dots.
            Assert.Equal("abcdefg...", Extensions.Shorten("abcdefghijklmnop", 10));
            Assert.Equal("abc", Extensions.Shorten("abc", 2));
            Assert.Equal("abc", "abcdef".MaxLengthControl(3));
            // Hours are counted in total, so one day and three hours shows as 27.
            Assert.Equal("27:03:04", new TimeSpan(1, 3, 3, 4).TimeSpanToHoursMinutesSeconds());
            Assert.Equal("1 " + Language.Day + ", 0 " + Language.Hours + ", 1 " + Language.Minute + ", 2 " + Language.Seconds,
                new TimeSpan(1, 0, 1, 2).TimeSpanToDetailedLongTimeSpan());
            // A negative span shows as 0 seconds unless false is passed, which keeps the sign.
            Assert.Equal("0 " + Language.Seconds, TimeSpan.FromSeconds(-5).TimeSpanToDetailedLongTimeSpan());
            Assert.Equal("-5 " + Language.Seconds, TimeSpan.FromSeconds(-5).TimeSpanToDetailedLongTimeSpan(false));
        }

        [Fact]
        public void ExtensionsHandleBoolsNullsListsDictionariesAndLanguages()
        {
            Assert.False(((bool?)null).Bool());
            Assert.True(((bool?)false).NotBool());
            Assert.Equal(Visibility.Visible, Visibility.Collapsed.ToOpposite());
            Assert.Empty(((IEnumerable<int>)null).ToNotNull());
            var list = new List<int> { 1, 2, 3, 4 };
            // Reduce(3) keeps the first three items, and removing the 2 held in the hash set
            // leaves 1 and 3.
            list.Reduce(3);
            list.RemoveEntriesThatAreInHashSet(new CALSARIO.Library.Collections.HashSet<int> { 2 });
            Assert.Equal(new[] { 1, 3 }, list);
            var dic = new Dictionary<string, int> { { "a", 1 } };
            Assert.Equal(1, Extensions.GetValueOrDefault(dic, "a"));
            // A missing key gives the type's default, 0.
            Assert.Equal(0, Extensions.GetValueOrDefault(dic, "b"));
            Assert.Equal(InputBoard.Language.German, "de".ToLanguage());
            // Any code other than "de" maps to English.
            Assert.Equal(InputBoard.Language.English, "fr".ToLanguage());
        }

        [Fact]
        public void EnterInATextBoxMovesTheFocusToThePage()
        {
            var phone = TestPhone.Start();
            var box = new TextBox();
            // The handler hands each key event to FocusOnPageIfKeyIsEnter. A key other than Enter
            // leaves the focus in the box.
            box.KeyDown += (s, e) => e.FocusOnPageIfKeyIsEnter();
            box.Focus();
            Microsoft.Phone.HostServices.RaiseKeyDown(box, Key.A);
            Assert.Same(box, FocusManager.GetFocusedElement());
            Microsoft.Phone.HostServices.RaiseKeyDown(box, Key.Enter);
            // Enter moves focus to the frame's current content, the page.
            Assert.Same(phone.Frame.Content, FocusManager.GetFocusedElement());
            TestPhone.NoErrors();
        }

        [Fact]
        public void PathHelperMeasuresAPolylineAndFindsPositionAndAngle()
        {
            var segment = new PolyLineSegment();
            foreach (var p in new[] { new Point(0, 0), new Point(3, 4), new Point(3, 10) }) segment.Points.Add(p);
            var figure = new PathFigure();
            figure.Segments.Add(segment);
            var geometry = new PathGeometry();
            geometry.Figures.Add(figure);
            var path = new Path { Data = geometry };

            // The length is 5 from 0,0 to 3,4 plus 6 down to 3,10, 11 in all. A position past that
            // length gives null.
            Assert.Equal(11, PathHelper.GetPathLength(path));
            var at = PathHelper.GetPosition(path, 7);
            Assert.Equal(new Point(3, 10), at.Point);
            Assert.Equal(180, at.Angle);
            Assert.Null(PathHelper.GetPosition(path, 12));
            // A step along positive x is expected at an angle of −90. Distance2D is Euclidean:
            // √(3² + 4²) = 5.
            Assert.Equal(-90, PathHelper.Angle(0, 0, 5, 0));
            Assert.Equal(5, PathHelper.Distance2D(new Point(1, 1), new Point(4, 5)));
        }

        [Fact]
        public void PathCreatorDrawsTheValueSeriesAndItsConverterWrapsIt()
        {
            var open = PathCreator.CreateOpenPath(new[] { 0.5, 0, 1.0 }, 100, 30);
            // A value of 0.5 in a height of 100 starts at y = 50, and a value of 1.0 reaches y =
            // 0, so y runs as height × (1 − value).
            Assert.Equal(new Point(0, 50), open.StartPoint);
            Assert.Equal(new[] { new Point(20, 0) }, open.Segments.Cast<LineSegment>().Select(s => s.Point));
            // Passing false yields two segments for the same values instead of one.
            Assert.Equal(2, PathCreator.CreateOpenPath(new[] { 0.5, 0, 1.0 }, 100, 30, false).Segments.Count);

            // The parameter holds height, step and whether to close, separated by semicolons.
            // Closed, the figure runs down to the bottom at 100, back along it and up to the
            // start.
            var geometry = (PathGeometry)new PathCreatorValueConverter().Convert(new[] { 0.5, 1.0 }, typeof(Geometry), "100;10;true", CultureInfo.InvariantCulture);
            var closed = geometry.Figures.Single();
            Assert.Equal(new Point(0, 50), closed.StartPoint);
            Assert.Equal(new[] { new Point(10, 0), new Point(10, 100), new Point(0, 100), new Point(0, 50) },
                closed.Segments.Cast<LineSegment>().Select(s => s.Point));
            // A single value makes no path, and the converter returns an empty string.
            Assert.Equal("", new PathCreatorValueConverter().Convert(new[] { 0.5 }, typeof(Geometry), "100;10", CultureInfo.InvariantCulture));
        }
    }
}
