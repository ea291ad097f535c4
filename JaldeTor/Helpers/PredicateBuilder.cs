/*
 * Builds combined predicate expressions by joining both bodies under the left expression's
 * parameter, with short-circuit AndAlso or OrElse.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace JaldeTor.Helpers
{
    /// <summary>
    /// Combines filter expressions: start from True for an AND chain, False for an OR chain.
    /// </summary>
    public static class PredicateBuilder
    {
        public static Expression<Func<T, bool>> True<T>() => item => true;

        public static Expression<Func<T, bool>> False<T>() => item => false;

        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right) =>
            Combine(left, right, Expression.OrElse);

        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> left, Expression<Func<T, bool>> right) =>
            Combine(left, right, Expression.AndAlso);

        private static Expression<Func<T, bool>> Combine<T>(Expression<Func<T, bool>> left, Expression<Func<T, bool>> right,
            Func<Expression, Expression, BinaryExpression> join)
        {
            // The right lambda is invoked with the left's parameters, so the result has a single
            // parameter. Example: True<T>().And(x => x.A).Or(y => y.B) gives item => (true AndAlso
            // Invoke(x => x.A, item)) OrElse Invoke(y => y.B, item).
            var invokedRight = Expression.Invoke(right, left.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>(join(left.Body, invokedRight), left.Parameters);
        }
    }
}
