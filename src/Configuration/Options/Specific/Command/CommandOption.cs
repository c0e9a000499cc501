/*
 * Option that runs an ICommand with a null parameter when Execute is called. Subclasses that use
 * the protected constructor leave the stored command unset and supply one by overriding Command().
 */
using System.Windows.Input;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Command
{
    public class CommandOption : BaseOption
    {
        private readonly ICommand _command;

        public CommandOption(ICommand command, string displayName = "")
        {
            _command = command;
            DisplayName = displayName;
        }

        protected CommandOption(string displayName = "")
        {
            DisplayName = displayName;
        }

        protected virtual ICommand Command()
        {
            return _command;
        }

        public void Execute()
        {
            Command().Execute(null);
        }
    }
}
