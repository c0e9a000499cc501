/*
 * Base for options built from a set of child parts that a subclass supplies through ResolveParts.
 * The parts are resolved on first access and cached, so ResolveParts runs at most once per
 * instance. Persistence setup branches the generator by this option's index and numbers the
 * children 0, 1, 2 and so on in order. Disposal disposes every child, resolving them first if that
 * has not yet happened.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection
{
    public abstract class CompositeOption : BaseOption, ICollectionOption
    {
        private List<IConfigurationPart> _parts;
        protected abstract IEnumerable<IConfigurationPart> ResolveParts();
        [NotNull, ItemNotNull] public IEnumerable<IConfigurationPart> Parts => _parts ?? (_parts = ResolveParts().ToList());

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected CompositeOption(string header = "")
        {
            DisplayName = header;
        }

        public override void ConfigureForPersistence(ISeededGuidGenerator rootGenerator, int index)
        {
            base.ConfigureForPersistence(rootGenerator, index);
            var branchedGenerator = rootGenerator.Branch(index);
            var childIndex = 0;
            foreach (var part in Parts)
            {
                part.ConfigureForPersistence(branchedGenerator, childIndex++);
            }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!disposing) return;
            foreach (var part in Parts)
            {
                part.Dispose();
            }
        }
    }
}
