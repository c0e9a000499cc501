/*
 * ICheckable used for parts that have no bound bool option. It copies visibility, display name and
 * automation id from the wrapped part once at construction, and it disposes that part when it is
 * disposed.
 */
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection.Checklist
{
    public sealed class CheckableDummy : BaseOption, ICheckable
    {
        private readonly IConfigurationPart _wrappedObject;

        public CheckableDummy([NotNull]
            IConfigurationPart wrappedObject)
        {
            _wrappedObject = wrappedObject;
            IsVisible = _wrappedObject.IsVisible;
            DisplayName = _wrappedObject.DisplayName;
            AutomationId = _wrappedObject.AutomationId;
        }

        /// <summary>
        /// Plain stored flag that is not tied to any member of the wrapped part.
        /// </summary>
        public bool IsChecked { get; set; }

        public IConfigurationPart Target => _wrappedObject;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!disposing) return;
            _wrappedObject?.Dispose();
        }
    }
}
