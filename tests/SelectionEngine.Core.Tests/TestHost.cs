/*
 * Supplies the minimal host types the tests need: an Item composite with three parts, a
 * disposal-tracking option, a list whose entries can be replaced in place, a deterministic guid
 * generator, a counting command, a guid resolver that walks the option tree and a view-model
 * factory. The factory maps each part to a view model by type, and the resolver lets view models
 * find options by id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Input;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.SingleSelection;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection.Checklist;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection.SingleSelection;

namespace Cyravex.SelectionEngine.Core.Tests
{
    // The host's part, kept as small as the tests need: options, a generator, a command, a resolver and a factory.
    internal sealed class Item : CompositeOption
    {
        /// <summary>
        /// Counts ResolveParts calls so tests can check the parts are resolved only once.
        /// </summary>
        public int Resolved;

        /// <summary>
        /// The name goes both to the base and to the Name part; the view-model tests expect it as
        /// DisplayName.
        /// </summary>
        public Item(string name) : base(name)
        {
            Name.Value = name;
        }

        public StringOption Name { get; } = new StringOption();
        public BoolOption Flag { get; } = new BoolOption();
        public Tracked Extra { get; } = new Tracked();

        protected override IEnumerable<IConfigurationPart> ResolveParts()
        {
            Resolved++;
            return new IConfigurationPart[] { Name, Flag, Extra };
        }
    }

    internal sealed class Tracked : BaseOption
    {
        public bool Disposed;

        /// <summary>
        /// Stores the disposing flag passed in, so Disposed is true only after a disposing call.
        /// </summary>
        protected override void Dispose(bool disposing) => Disposed = disposing;
    }

    internal sealed class ReplaceableList : BaseOption, ICollectionOption
    {
        /// <summary>
        /// Assigning an index raises a Replace change on this ObservableCollection, which lets
        /// tests check replacement handling.
        /// </summary>
        public ObservableCollection<IConfigurationPart> Items { get; } = new ObservableCollection<IConfigurationPart>();

        public IEnumerable<IConfigurationPart> Parts => Items;

        /// <summary>
        /// Handlers are forwarded straight to Items, so subscribers see its raw events.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add => Items.CollectionChanged += value;
            remove => Items.CollectionChanged -= value;
        }
    }

    internal sealed class SeededGuidGenerator : ISeededGuidGenerator
    {
        private readonly string _seed;

        public SeededGuidGenerator(string seed) => _seed = seed;

        /// <summary>
        /// MD5 yields 16 bytes, the size a Guid needs; equal seed and index always give the same
        /// id.
        /// </summary>
        public Guid GenerateGuid(int index) => new Guid(MD5.HashData(Encoding.UTF8.GetBytes(_seed + "/" + index)));

        /// <summary>
        /// Branch extends the seed, e.g. seed "s" with Branch(3) becomes "s.3", whose
        /// GenerateGuid(0) hashes "s.3/0".
        /// </summary>
        public ISeededGuidGenerator Branch(int index) => new SeededGuidGenerator(_seed + "." + index);
    }

    internal sealed class CountingCommand : ICommand
    {
        public int Executed;

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => Executed++;
    }

    internal sealed class TreeResolver : IOptionResolver
    {
        private readonly IConfigurationPart _root;

        public TreeResolver(IConfigurationPart root) => _root = root;

        public IConfigurationPart Resolve(Guid guid) => Find(new[] { _root }, guid);

        /// <summary>
        /// Depth-first search in part order; the first match wins, and null means no part carries
        /// the guid.
        /// </summary>
        private static IConfigurationPart Find(IEnumerable<IConfigurationPart> parts, Guid guid)
        {
            foreach (var part in parts)
            {
                if (part.Guid == guid) return part;
                // Collections descend into their parts and wrappers into their target; any other
                // part has no children here.
                var children = part switch
                {
                    ICollectionOption collection => collection.Parts,
                    IWrappingOption wrapping => new[] { wrapping.Target },
                    _ => Enumerable.Empty<IConfigurationPart>()
                };
                var found = Find(children, guid);
                if (found != null) return found;
            }

            return null;
        }
    }

    internal sealed class ViewModelFactory : IOptionViewModelFactory
    {
        /// <summary>
        /// Arms are tried top to bottom, so the specific cases must stay above the broader
        /// ICollectionOption and fallback arms that could also match; unknown parts get a
        /// LeafViewModel keyed by guid only.
        /// </summary>
        public IOptionViewModel Produce(IConfigurationPart part) => part switch
        {
            SingleSelectionListOption radio => new SingleSelectionListOptionViewModel(radio, this),
            ListOptionWrapper<ICheckable> checklist => new ChecklistOptionViewModel(checklist, this),
            ICheckable checkable => new CheckableViewModel(checkable, this),
            Item item => new ItemViewModel(item, this),
            ICollectionOption list => new ListOptionViewModel(list, this),
            _ => new LeafViewModel(part.Guid)
        };
    }

    internal sealed class ItemViewModel : CompositeOptionViewModel<Item>
    {
        public ItemViewModel(Item item, IOptionViewModelFactory factory) : base(item, factory) { }

        /// <summary>
        /// Expected to yield the child view model whose OptionGuid is the Flag option's guid.
        /// </summary>
        public IOptionViewModel FlagPart => ViewModelPart(x => x.Flag);
    }

    internal sealed class LeafViewModel : BaseOptionViewModel<IConfigurationPart>
    {
        public LeafViewModel(Guid optionGuid) : base(optionGuid) { }

        /// <summary>
        /// Never reports a difference and writes nothing back.
        /// </summary>
        public override bool IsValueDifferentFromConfiguration() => false;

        public override void WriteValueIntoConfiguration() { }
    }
}
