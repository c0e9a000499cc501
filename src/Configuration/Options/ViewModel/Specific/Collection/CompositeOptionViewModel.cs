/*
 * View models for composite options. The generic variant lets subclasses find the child view model
 * for one property of the composite by passing a property-access expression.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Cyravex.SelectionEngine.Core.Configuration.Options.Specific.Collection;

namespace Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific.Collection
{
    public class CompositeOptionViewModel : BaseCollectionOptionViewModel<CompositeOption>
    {
        public CompositeOptionViewModel(CompositeOption compositeOption, IOptionViewModelFactory viewModelFactory)
            : base(compositeOption, viewModelFactory) { }

        public CompositeOptionViewModel() { }
    }

    public class CompositeOptionViewModel<T> : BaseCollectionOptionViewModel<T> where T : CompositeOption
    {
        public CompositeOptionViewModel(T compositeOption, IOptionViewModelFactory viewModelFactory)
            : base(compositeOption, viewModelFactory) { }

        public CompositeOptionViewModel() { }

        /// <summary>
        /// Reads the expression's property on the current option, then returns the child whose
        /// OptionGuid equals that part's Guid. Any step that fails returns default.
        /// </summary>
        protected TViewModel ViewModelPart<TViewModel>(Expression<Func<T, IConfigurationPart>> propertyExpression)
            where TViewModel : IOptionViewModel
        {
            // Only a direct property access qualifies; other expression bodies, or a member that
            // is a field, give default.
            if (propertyExpression?.Body is not MemberExpression prop || prop.Member is not PropertyInfo propInfo)
                return default;

            var o = Option();

            if (o is null)
                return default;

            var propValue = propInfo.GetValue(o);

            if (propValue is not IConfigurationPart targetSubOption)
                return default;

            // Children whose view model type is not TViewModel are skipped, so a mismatched type
            // argument yields default.
            return Children
                .OfType<TViewModel>()
                .FirstOrDefault(vm => vm.OptionGuid == targetSubOption.Guid);
        }

        protected IOptionViewModel ViewModelPart(Expression<Func<T, IConfigurationPart>> propertyExpression)
            => ViewModelPart<IOptionViewModel>(propertyExpression);
    }
}
