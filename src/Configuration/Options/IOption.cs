/*
 * A marker interface that adds no members to IConfigurationPart.
 */
namespace Cyravex.SelectionEngine.Core.Configuration.Options
{
    public interface IOption : IConfigurationPart
    {
    }
}
