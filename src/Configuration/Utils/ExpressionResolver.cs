/*
 * Compiles a member-access lambda such as x => x.A.B into a getter, plus one getter for each
 * intermediate object on the path, outermost first. AddPropertyChangedEventHandler subscribes the
 * handler to the root object and to each intermediate object that raises change notifications. A
 * change anywhere on the path then reaches the handler. The final value itself is not subscribed,
 * only its owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using JetBrains.Annotations;

namespace Cyravex.SelectionEngine.Core.Configuration.Utils
{
    public class ExpressionResolver<T, TResult> : IExpressionResolver<T, TResult>
    {
        [NotNull]
        private readonly Func<T, TResult> _getter;

        [NotNull, ItemNotNull]
        private readonly List<Func<T, object>> _pathGetters = new List<Func<T, object>>();

        public ExpressionResolver([NotNull] Expression<Func<T, TResult>> expression)
        {
            _getter = expression.Compile();

            var parameter = expression.Parameters[0];
            // Only a member-access body yields path getters; any other body leaves the list empty.
            var inner = (expression.Body as MemberExpression)?.Expression;
            // For x => x.A.B.C the loop visits x.A.B and then x.A, inserting each at the front, so
            // the list becomes [x.A, x.A.B]. It stops at the parameter x. For x => x.Selected no
            // getter is added.
            while (inner is MemberExpression member)
            {
                // The conversion boxes value-typed members so every getter can return object.
                _pathGetters.Insert(0, Expression.Lambda<Func<T, object>>(Expression.Convert(member, typeof(object)), parameter).Compile());
                inner = member.Expression;
            }
        }

        public TResult Get(T obj) => _getter(obj);

        public void AddPropertyChangedEventHandler(T obj, PropertyChangedEventHandler handler)
        {
            // The root is subscribed even when the path has no intermediate objects.
            if (obj is INotifyPropertyChanged notifyingObject)
                notifyingObject.PropertyChanged += handler;

            foreach (var pathGetter in _pathGetters)
            {
                var pathObject = pathGetter(obj);
                // A null intermediate stops the walk, because deeper objects cannot be reached and
                // stay unsubscribed.
                if (pathObject == null) return;
                if (pathObject is INotifyPropertyChanged notifyingPathObject)
                    notifyingPathObject.PropertyChanged += handler;
            }
        }
    }
}
