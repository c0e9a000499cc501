/*
 * Exercises the option model through public behaviour: value options, numeric clamping, predefined
 * choices, lists, checklists, radio groups, list views, composites, commands, read-only views and
 * seeded persistence ids. Most tests attach an event recorder, act on an option and then compare
 * the recorded notifications or the synced state. Test parts such as Item, Tracked and
 * ReplaceableList come from the test host, whose Item exposes Name, Flag and Extra as its parts.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Command;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Predefined;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.ReadOnly;
using Cyravex.SelectionEngine.Core.Configuration.Utils;
using Xunit;

namespace Cyravex.SelectionEngine.Core.Tests
{
    public class OptionTests
    {
        /// <summary>
        /// Subscribes before returning, so the returned list keeps filling with each later
        /// PropertyChanged name, in the order raised; the caller reads it after acting.
        /// </summary>
        private static List<string> Changes(IConfigurationPart part)
        {
            var changes = new List<string>();
            part.PropertyChanged += (_, e) => changes.Add(e.PropertyName);
            return changes;
        }

        /// <summary>
        /// Builds a list with one Item per name, in argument order, so First and Last in the tests
        /// map to the first and last names.
        /// </summary>
        private static ListOption<Item> List(params string[] names)
        {
            var list = new ListOption<Item>();
            foreach (var name in names) list.Add(new Item(name));
            return list;
        }

        [Fact]
        public void ValueOptionsNotifyOncePerRealChangeAndConvert()
        {
            var flag = new BoolOption();
            var changes = Changes(flag);
            var made = 0;
            flag.ChangesMade += (_, _) => made++;
            // The second assignment repeats the value, so the test expects exactly one Value
            // notification and one ChangesMade.
            flag.Value = true;
            flag.Value = true;
            Assert.Equal(new[] { nameof(BoolOption.Value) }, changes);
            Assert.Equal(1, made);
            // Implicit bool conversion is used here; a null BoolOption is expected to convert to
            // false rather than throw.
            Assert.True(flag);
            Assert.False((BoolOption)null);

            var text = new StringOption();
            changes = Changes(text);
            // Of these four assignments the test expects exactly two to count as changes, since
            // each repeat of the same value adds nothing.
            text.Value = null;
            text.Value = null;
            text.Value = "a";
            text.Value = "a";
            Assert.Equal(2, changes.Count);
            Assert.Equal("a", (string)text);
            // A null StringOption is expected to convert to the empty string.
            Assert.Equal(string.Empty, (string)(StringOption)null);
        }

        [Fact]
        public void NumericOptionsClampAndRound()
        {
            // Arguments after the default are read as minimum 0 and maximum 10 by the asserts, so
            // 20 ends as 10 and -1 ends as 0.
            var number = new IntOption(5, "", 0, 10) { Value = 20 };
            Assert.Equal(10, number.Value);
            number.Value = -1;
            Assert.Equal(0, (int)number);

            // With accuracy 2, 0.456 is expected to round to 0.46; out-of-range values clamp to 0
            // and 1.
            var fraction = new DoubleOption(0, "", 0, 1, accuracy: 2) { Value = 0.456 };
            Assert.Equal(0.46, fraction.Value);
            fraction.Value = 3;
            Assert.Equal(1, fraction.Value);
            fraction.Value = -3;
            Assert.Equal(0, fraction.Value);
            // Accuracy is clamped too: 20 becomes 15 and -1 becomes 0.
            fraction.Accuracy = 20;
            Assert.Equal(15, fraction.Accuracy);
            fraction.Accuracy = -1;
            Assert.Equal(0, fraction.Accuracy);
        }

        [Fact]
        public void PredefinedOptionFallsBackToFirstAvailableValue()
        {
            var a = new PredefinedValue<string>("A", "a");
            var b = new PredefinedValue<string>("B", "b");
            var option = new PredefinedStringOption(a, b) { Value = b };
            Assert.Equal("b", option.SelectedValue);

            // Removing the selected value makes the option fall back to the first remaining one,
            // here "a".
            option.AvailableValues.Remove(b);
            Assert.Equal("a", (string)option);

            // Add appends a new value at the end without touching the selection; the Equal on a
            // fresh PredefinedValue relies on it comparing by content.
            option.Add("C", "c");
            Assert.Equal(new PredefinedValue<string>("C", "c"), option.AvailableValues.Last());
            Assert.Equal("a", option.SelectedValue);
        }

        [Fact]
        public void ListOptionReportsChangesAndDisposesItems()
        {
            var list = new ListOption<Tracked>();
            var actions = new List<NotifyCollectionChangedAction>();
            var made = 0;
            list.CollectionChanged += (_, e) => actions.Add(e.Action);
            list.ChangesMade += (_, _) => made++;
            var first = new Tracked();
            var second = new Tracked();
            list.Add(first);
            list.Add(second);
            // Dispose is expected to reach only items still in the list, so the removed first item
            // stays undisposed.
            list.Remove(first);
            list.Dispose();
            Assert.True(second.Disposed);
            Assert.False(first.Disposed);
            // Clear after Dispose still raises a Reset, giving four collection actions and one
            // ChangesMade per action.
            list.Clear();

            Assert.Equal(new[] { NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Remove, NotifyCollectionChangedAction.Reset }, actions);
            Assert.Equal(4, made);
        }

        [Fact]
        public void ChecklistSyncsWithTheItemsBoolOptionAndFollowsTheList()
        {
            var list = List("a", "b");
            var checklist = list.AsCheckList(x => x.Flag);
            var first = checklist.First();
            // Checking writes through to the item's Flag, and setting Flag later flows back to
            // IsChecked with its own notification.
            first.IsChecked = true;
            Assert.True(list.First().Flag);

            var changes = Changes(first);
            list.First().Flag.Value = false;
            Assert.False(first.IsChecked);
            Assert.Contains(nameof(ICheckable.IsChecked), changes);

            // Entries follow list order: adding "c" and removing "a" leaves "b" then "c".
            list.Add(new Item("c"));
            list.Remove(list.First());
            Assert.Equal(new[] { "b", "c" }, checklist.Select(c => c.DisplayName));

            // By default an entry's visibility follows the item itself.
            list.First().IsVisible = false;
            Assert.False(checklist.First().IsVisible);

            list.Clear();
            Assert.Empty(checklist);

            var source = new ReplaceableList { Items = { new Item("a"), new Item("b") } };
            var replacing = new ChecklistOption<Item>(source, new ExpressionResolver<Item, BoolOption>(x => x.Flag));
            // Replacing index 0 is expected to drop "a" and put "c" after "b", so a replaced entry
            // lands at the end, not at its old position.
            source.Items[0] = new Item("c");
            Assert.Equal(new[] { "b", "c" }, replacing.Select(c => c.DisplayName));
        }

        [Fact]
        public void ChecklistVisibilityCanFollowTheBoolOption()
        {
            var list = List("a");
            // With SyncWithTargetOption, visibility follows the Flag option and ignores the item's
            // own IsVisible.
            var checkable = list.AsCheckList(x => x.Flag, SyncBehavior.SyncWithTargetOption).Single();
            list.First().IsVisible = false;
            Assert.True(checkable.IsVisible);
            list.First().Flag.IsVisible = false;
            Assert.False(checkable.IsVisible);
        }

        [Fact]
        public void ChecklistSelectorsThatAreNoMember()
        {
            var list = List("a");
            // A selector that is a cast instead of a member access is rejected, while one that
            // builds a new option yields a CheckableDummy.
            Assert.Throws<ArgumentException>(() => list.AsCheckList(x => (BoolOption)(object)x.Flag));
            Assert.Throws<ArgumentException>(() => list.AsRadioButtons(x => (BoolOption)(object)x.Flag));
            Assert.IsType<CheckableDummy>(list.AsCheckList(x => new BoolOption()).Single());
        }

        [Fact]
        public void RadioButtonsKeepOneItemChecked()
        {
            var list = List("a", "b");
            var radio = list.AsRadioButtons(x => x.Flag);
            // Creating the radio group checks the first item; checking the last unchecks it, and
            // each call gets a distinct group name.
            Assert.True(list.First().Flag);

            radio.Last().IsChecked = true;
            Assert.Equal(new[] { false, true }, list.Select(i => i.Flag.Value));
            Assert.NotEqual(radio.GroupName, list.AsRadioButtons(x => x.Flag).GroupName);
        }

        [Fact]
        public void ListViewFollowsTheListAndRelaysChanges()
        {
            var list = List("a");
            var view = list.ViewAsListOf<IConfigurationPart>();
            list.Add(new Item("b"));
            // Each wrapper's Option is expected to be the list item at the same position,
            // including items added after the view was made.
            Assert.Equal(list, view.Select(w => w.Option));

            var changes = Changes(view.First());
            list.First().DisplayName = "x";
            // A DisplayName change on the item is relayed through its wrapper.
            Assert.Contains(nameof(IConfigurationPart.DisplayName), changes);
        }

        [Fact]
        public void CompositeResolvesPartsOnceAndDisposesThem()
        {
            var item = new Item("a");
            // Parts is read twice but ResolveParts runs once, so the parts are cached after the
            // first read.
            Assert.Equal(3, item.Parts.Count());
            Assert.Equal(3, item.Parts.Count());
            Assert.Equal(1, item.Resolved);

            // Disposing the composite is expected to dispose its Extra part.
            item.Dispose();
            Assert.True(item.Extra.Disposed);
        }

        [Fact]
        public void CommandOptionExecutesItsCommand()
        {
            var command = new CountingCommand();
            new CommandOption(command).Execute();
            Assert.Equal(1, command.Executed);
        }

        [Fact]
        public void ReadOnlyViewsFollowTheirOption()
        {
            var text = new StringOption("a");
            // A StringOption gets the typed ReadOnlyStringOption, which tracks the value and
            // relays its Value notification; a BoolOption gets the general ReadOnlyOption.
            var readOnly = Assert.IsType<ReadOnlyStringOption>(ReadOnlyViewFactory.ToReadOnlyOption(text));
            var changes = Changes(readOnly);
            text.Value = "b";
            Assert.Equal("b", readOnly.Value);
            Assert.Contains(nameof(StringOption.Value), changes);

            Assert.IsType<ReadOnlyOption>(ReadOnlyViewFactory.ToReadOnlyOption(new BoolOption()));
        }

        [Fact]
        public void PersistenceGuidsComeFromTheSeedInOrder()
        {
            var list = List("a");
            var again = List("a");
            // The same seed and index give equal ids for both lists, down to nested parts.
            list.ConfigureForPersistence(new SeededGuidGenerator("s"), 3);
            again.ConfigureForPersistence(new SeededGuidGenerator("s"), 3);
            Assert.Equal(list.Guid, again.Guid);
            Assert.Equal(list.First().Flag.Guid, again.First().Flag.Guid);
            Assert.True(list.CanBePersisted);

            // Items take ids from Branch(3) by their list position, and an item's parts from that
            // branch's Branch(itemIndex) by part position, Name being 0 and Flag 1 as Item lists
            // them.
            var branch = new SeededGuidGenerator("s").Branch(3);
            Assert.Equal(branch.GenerateGuid(0), list.First().Guid);
            Assert.Equal(branch.Branch(0).GenerateGuid(1), list.First().Flag.Guid);

            // An item added after configuration still gets an id, from position 1.
            list.Add(new Item("b"));
            Assert.Equal(branch.GenerateGuid(1), list.Last().Guid);
            Assert.Equal(branch.Branch(1).GenerateGuid(0), list.Last().Name.Guid);
        }
    }
}
