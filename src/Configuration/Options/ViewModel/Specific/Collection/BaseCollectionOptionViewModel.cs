/*
 * View model for an option made of child parts. It builds one child view model per part through
 * the factory, passes the option resolver to the children, and keeps Children in step with the
 * option's collection-change events. Change detection and write-back are delegated to the
 * children: the collection counts as changed when any child does, and writing touches only changed
 * children. The subscription to collection changes is made only when a resolver is set. Dispose
 * unsubscribes and disposes each child.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection
{
    public abstract class BaseCollectionOptionViewModel<T> : BaseOptionViewModel<T>, ICollectionOptionViewModel where T : class, ICollectionOption
    {
        private readonly IOptionViewModelFactory _viewModelFactory;

        private ObservableCollection<IOptionViewModel> _children;
        public ObservableCollection<IOptionViewModel> Children
        {
            get => _children;
            set
            {
                // Children may be assigned only once. The constructor uses that single assignment,
                // so any later set throws.
                if (_children != null)
                    throw new Exception("Children was set more than once. ListOptionViewModel is not designed to have its Children changed during runtime.");
                
                _children = value;
                OnPropertyChanged(nameof(Children));
            }
        }

        protected BaseCollectionOptionViewModel(ICollectionOption collectionOption, IOptionViewModelFactory viewModelFactory)
            : base(collectionOption.Guid)
        {
            _viewModelFactory = viewModelFactory;
            // Each part of the option gets a view model from the factory, in the option's part
            // order.
            Children = new ObservableCollection<IOptionViewModel>(collectionOption.Parts.Select(viewModelFactory.Produce));
        }

        protected BaseCollectionOptionViewModel() : base(Guid.Empty)
        {
        }

        public override bool IsValueDifferentFromConfiguration()
        {
            return Children.Any(c => c.IsValueDifferentFromConfiguration());
        }

        protected override void SetOptionResolverInternal(IOptionResolver optionResolver)
        {
            base.SetOptionResolverInternal(optionResolver);

            foreach (var child in Children)
            {
                // Children receive the OptionResolver property rather than the argument, so they
                // share whatever the base stored.
                child.OptionResolver = OptionResolver;
            }

            UpdateEventHandler();
        }

        public override void WriteValueIntoConfiguration()
        {
            foreach (var child in Children.Where(c => c.IsValueDifferentFromConfiguration()))
                child.WriteValueIntoConfiguration();
        }

        private void UpdateEventHandler()
        {
            var option = Option();

            if (option is INotifyCollectionChanged notifyCollectionChanged)
            {
                // Removing the handler before adding it keeps a single subscription even when the
                // resolver is set repeatedly.
                notifyCollectionChanged.CollectionChanged -= OptionOnCollectionChanged;
                notifyCollectionChanged.CollectionChanged += OptionOnCollectionChanged;
            }
        }

        private void OptionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // View models built with the parameterless constructor have no factory to build new
            // children, so the first collection change disposes this view model instead.
            if(_viewModelFactory == null)
            {
                Dispose();
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    var added = e.NewItems.OfType<IConfigurationPart>().ToList();
                    // Parts whose Guid already has a child are skipped, so an Add for a part
                    // already shown creates no duplicate. The event still fires, carrying only the
                    // new view models, which may be an empty list.
                    var addedViewModels = added.Where(x => Children.All(c => c.OptionGuid != x.Guid)).Select(_viewModelFactory.Produce).ToList();
                    foreach (var vm in addedViewModels)
                        Children.Add(vm);
                    InvokeChildChanged(new ChildChangedEventArgs(ChangeType.Added, addedViewModels));
                    break;
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    var removedAsList = e.OldItems.OfType<IConfigurationPart>().ToList();
                    // Children are matched to removed parts by Guid, and each one is disposed
                    // after it leaves Children.
                    var removed = Children.Where(x => removedAsList.Any(c => c.Guid == x.OptionGuid)).ToList();

                    foreach (var vm in removed)
                    {
                        Children.Remove(vm);
                        vm.Dispose();
                    }

                    InvokeChildChanged(new ChildChangedEventArgs(ChangeType.Removed, removed));
                    // A Replace is handled as a removal of the old items followed by the Add path
                    // for the new ones.
                    if (e.Action == NotifyCollectionChangedAction.Replace) goto case NotifyCollectionChangedAction.Add;
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Reset Event
                    var oldChildren = Children.ToList();
                    // Reset disposes and clears the children without rebuilding them from the
                    // option, so Children stays empty until later Add events arrive.
                    foreach (var child in Children)
                    {
                        child.Dispose();
                    }
                    
                    Children.Clear();
                    if(oldChildren.Any())       // Only invoke event if something changed
                        InvokeChildChanged(new ChildChangedEventArgs(ChangeType.Removed, oldChildren));
                    
                    break;
            }
        }
        public override bool HasGuid(Guid guid)
        {
            // Matches this view model or any child's HasGuid, which for nested collections reaches
            // deeper levels.
            return base.HasGuid(guid) || Children.Any(c => c.HasGuid(guid));
        }
        public override void Dispose()
        {
            base.Dispose();
            
            // The unsubscription is skipped when Option() returns null.
            if (Option() is { } option)
            {
                option.CollectionChanged -= OptionOnCollectionChanged;
            }
            
            foreach (var child in Children)
            {
                child.Dispose();
            }
        }
        public override string ToString()
        {
            // Produces, for example, {Collection<CompositeOption> "Colors": Count = 3}, with [No
            // GUID] placed before the closing brace when OptionGuid is empty.
            return $"{{Collection<{typeof(T).Name}> \"{DisplayName}\": Count = {Children.Count}{(OptionGuid == Guid.Empty ? "[No GUID]" : string.Empty)}}}";
        }
    }
}
