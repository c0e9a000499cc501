/*
 * Checks the view-model layer over option lists, checklists, radio groups and composites. Each
 * test builds options from the test host, wraps them with the shared factory and a TreeResolver
 * rooted at the option, then changes the options or view models and checks that the other side
 * follows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection.Checklist;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection.SingleSelection;
using Xunit;

namespace Cyravex.SelectionEngine.Core.Tests
{
    public class ViewModelTests
    {
        /// <summary>
        /// xUnit creates a new class instance per test, so each test gets a fresh factory.
        /// </summary>
        private readonly ViewModelFactory _factory = new ViewModelFactory();

        [Fact]
        public void ListViewModelFollowsTheList()
        {
            var list = new ListOption<Item> { new Item("a") };
            var viewModel = new ListOptionViewModel(list, _factory) { OptionResolver = new TreeResolver(list) };
            // The factory turns each list item into an ItemViewModel.
            Assert.IsType<ItemViewModel>(Assert.Single(viewModel.Children));
            var changes = new List<ChangeType>();
            viewModel.ChildChanged += (_, e) => changes.Add(e.ChangeType);

            var added = new Item("b");
            list.Add(added);
            Assert.Equal(2, viewModel.Children.Count);
            // HasGuid finds nested guids, such as the new item's Flag, not only the item's own.
            Assert.True(viewModel.HasGuid(added.Flag.Guid));
            list.Remove(added);
            Assert.Single(viewModel.Children);
            Assert.False(viewModel.HasGuid(added.Guid));
            // Clear empties the children and is reported as a single Removed change, giving Added,
            // Removed, Removed overall.
            list.Clear();
            Assert.Empty(viewModel.Children);

            Assert.Equal(new[] { ChangeType.Added, ChangeType.Removed, ChangeType.Removed }, changes);
            // Children cannot be replaced from outside; the setter throws.
            Assert.Throws<Exception>(() => viewModel.Children = new ObservableCollection<IOptionViewModel>());

            var source = new ReplaceableList { Items = { new Item("a") } };
            var replacing = new ListOptionViewModel(source, _factory) { OptionResolver = new TreeResolver(source) };
            var replacement = new Item("b");
            // Replacing an entry in place swaps the child for one carrying the replacement's guid.
            source.Items[0] = replacement;
            Assert.Equal(replacement.Guid, Assert.Single(replacing.Children).OptionGuid);
        }

        [Fact]
        public void ChecklistViewModelWritesBackWhatWasChecked()
        {
            var list = new ListOption<Item> { new Item("a") };
            var checklist = list.AsCheckList(x => x.Flag);
            var viewModel = new ChecklistOptionViewModel(checklist, _factory) { OptionResolver = new TreeResolver(checklist) };
            var checkable = Assert.IsType<CheckableViewModel>(Assert.Single(viewModel.Children));
            // Each checklist child wraps the item's view model as its Target.
            Assert.IsType<ItemViewModel>(checkable.Target);

            // Checking writes through at once, so no difference remains until Flag is changed
            // behind the view model's back.
            checkable.IsChecked = true;
            Assert.True(list.First().Flag);
            Assert.False(viewModel.IsValueDifferentFromConfiguration());

            list.First().Flag.Value = false;
            Assert.True(viewModel.IsValueDifferentFromConfiguration());
            // Writing back restores the checked state the view model still holds.
            viewModel.WriteValueIntoConfiguration();
            Assert.True(list.First().Flag);
        }

        [Fact]
        public void RadioViewModelSharesTheGroupAndUnchecksOthers()
        {
            var list = new ListOption<Item> { new Item("a"), new Item("b") };
            var radio = list.AsRadioButtons(x => x.Flag);
            var viewModel = new SingleSelectionListOptionViewModel(radio, _factory) { OptionResolver = new TreeResolver(radio) };
            Assert.Equal(radio.GroupName, viewModel.GroupName);

            var children = viewModel.Children.Cast<CheckableViewModel>().ToList();
            // Checking the second child in the view model unchecks the first.
            children[1].IsChecked = true;
            Assert.False(children[0].IsChecked);
            Assert.True(children[1].IsChecked);
        }

        [Fact]
        public void CompositeViewModelFindsThePartOfAProperty()
        {
            var item = new Item("a");
            var viewModel = new ItemViewModel(item, _factory) { OptionResolver = new TreeResolver(item) };
            // FlagPart resolves to the child for Flag, and DisplayName comes from the name given
            // to Item.
            Assert.Equal(item.Flag.Guid, viewModel.FlagPart.OptionGuid);
            Assert.Equal("a", viewModel.DisplayName);
        }
    }
}
