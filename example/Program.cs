// Example host for SelectionEngine.Core: a small option tree shown as a checklist and as radio buttons,
// stable GUIDs, and a checklist view model. The generator, factory and resolver below are the host's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Cyravex.SelectionEngine.Core;
using Cyravex.SelectionEngine.Core.Configuration.Options;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection.Checklist;

// Builds a list option of three Person composites and prints their Selected values after each
// step. It checks items first through a checklist view and then through a radio-button view, both
// bound to Selected. It then gives the list hash-derived GUIDs and compares Ada's with a rebuilt
// list's. Last, it builds a checklist view model whose children look up their options by GUID
// through TreeResolver.
var people = new ListOption<Person>("People") { new Person("Ada"), new Person("Brian"), new Person("Carla") };

var checklist = people.AsCheckList(x => x.Selected);
checklist.ElementAt(0).IsChecked = true;
checklist.ElementAt(2).IsChecked = true;
Print("Checklist, Ada and Carla checked", people);

var radio = people.AsRadioButtons(x => x.Selected);
radio.ElementAt(1).IsChecked = true;
Print("Radio buttons, Brian checked", people);

// Replaces the random GUIDs with ones derived from the seed and position; a fresh generator with
// the same seed gives the same GUIDs, because HashGuidGenerator depends only on its seed string
// and the index.
people.ConfigureForPersistence(new HashGuidGenerator("settings"), 0);
var rebuilt = new ListOption<Person>("People") { new Person("Ada") };
rebuilt.ConfigureForPersistence(new HashGuidGenerator("settings"), 0);
// Prints True only when Ada got the same generator path and index in both lists; she is first in
// both.
Console.WriteLine($"Ada's GUID: {people.First().Guid}; the same after a rebuild with the same seed: {people.First().Guid == rebuilt.First().Guid}");

// The resolver searches only from the checklist, so the view model's children can resolve only
// parts reachable from it.
var viewModel = new ChecklistOptionViewModel(checklist, new ViewModelFactory()) { OptionResolver = new TreeResolver(checklist) };
((CheckableViewModel)viewModel.Children[2]).IsChecked = true;
Print("View model checks Carla (the radio buttons uncheck Brian)", people);

// Each person prints as Name=Selected, for example "Ada=True, Brian=False, Carla=True".
static void Print(string title, IEnumerable<Person> people) =>
    Console.WriteLine($"{title}: {string.Join(", ", people.Select(p => $"{p.Name.Value}={p.Selected.Value}"))}");

/// <summary>
/// A composite option whose children are a Name string and a Selected flag, returned by
/// ResolveParts in that order. Property initializers run before the constructor body, so Name
/// already exists when the constructor assigns its value.
/// </summary>
internal sealed class Person : CompositeOption
{
    public Person(string name) : base(name) => Name.Value = name;

    public StringOption Name { get; } = new StringOption(string.Empty, "Name");
    public BoolOption Selected { get; } = new BoolOption(false, "Selected");

    protected override IEnumerable<IConfigurationPart> ResolveParts() => new IConfigurationPart[] { Name, Selected };
}

/// <summary>
/// Derives GUIDs from a seed string, so the same seed and index always give the same GUID.
/// GenerateGuid hashes "seed:index" as UTF-8 with SHA-256 and keeps the first 16 bytes, because the
/// Guid constructor needs exactly 16. Branch appends "/index" to the seed, so nested generators
/// form paths such as "settings/0".
/// </summary>
internal sealed class HashGuidGenerator : ISeededGuidGenerator
{
    private readonly string _seed;

    public HashGuidGenerator(string seed) => _seed = seed;

    public Guid GenerateGuid(int index) => new Guid(SHA256.HashData(Encoding.UTF8.GetBytes($"{_seed}:{index}")).Take(16).ToArray());

    public ISeededGuidGenerator Branch(int index) => new HashGuidGenerator($"{_seed}/{index}");
}

/// <summary>
/// Finds a configuration part by GUID with a depth-first, pre-order walk from the root. It returns
/// the first match or null, and it walks the tree again on every call. All yields each part before
/// its children, descends into a collection's Parts or a wrapper's Target, and treats every other
/// part as a leaf; a part that is both a collection and a wrapper is searched only as a collection.
/// </summary>
internal sealed class TreeResolver : IOptionResolver
{
    private readonly IConfigurationPart _root;

    public TreeResolver(IConfigurationPart root) => _root = root;

    public IConfigurationPart Resolve(Guid guid) => All(_root).FirstOrDefault(part => part.Guid == guid);

    private static IEnumerable<IConfigurationPart> All(IConfigurationPart part) => new[] { part }.Concat(part switch
    {
        ICollectionOption collection => collection.Parts.SelectMany(All),
        IWrappingOption wrapping => All(wrapping.Target),
        _ => Enumerable.Empty<IConfigurationPart>()
    });
}

/// <summary>
/// Chooses a view model by the part's type, testing ICheckable before CompositeOption, so a part
/// that is both gets a CheckableViewModel. The factory passes itself along so nested view models
/// can produce their own children. Any other part gets a ValueViewModel that holds only its GUID.
/// </summary>
internal sealed class ViewModelFactory : IOptionViewModelFactory
{
    public IOptionViewModel Produce(IConfigurationPart part) => part switch
    {
        ICheckable checkable => new CheckableViewModel(checkable, this),
        CompositeOption composite => new CompositeOptionViewModel(composite, this),
        _ => new ValueViewModel(part.Guid)
    };
}

/// <summary>
/// A view model for parts with no editor here: it never reports a difference and writes nothing
/// back.
/// </summary>
internal sealed class ValueViewModel : BaseOptionViewModel<IConfigurationPart>
{
    public ValueViewModel(Guid optionGuid) : base(optionGuid) { }

    public override bool IsValueDifferentFromConfiguration() => false;

    public override void WriteValueIntoConfiguration() { }
}
