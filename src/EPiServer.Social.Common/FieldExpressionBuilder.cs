using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace EPiServer.Social.Common
{
    /// <summary>
    /// Names a field of <typeparamref name="T"/> from an expression that reads it.
    /// </summary>
    /// <typeparam name="T">The type that holds the field.</typeparam>
    public static class FieldExpressionBuilder<T>
    {
        /// <summary>
        /// Returns the path of the field that <paramref name="field"/> reads, such as "Author.Name" for x => x.Author.Name.
        /// </summary>
        /// <param name="field">An expression that reads a field or property.</param>
        /// <exception cref="ArgumentException">Thrown if the expression does more than read a member.</exception>
        public static string Create(Expression<Func<T, object>> field)
        {
            var body = field.Body;
            if (body.NodeType == ExpressionType.Convert)
                body = ((UnaryExpression)body).Operand;

            var names = new List<string>();
            while (body is MemberExpression member)
            {
                names.Insert(0, member.Member.Name);
                body = member.Expression;
            }

            if (names.Count == 0 || body != field.Parameters[0])
                throw new ArgumentException("The expression must read a field or property of its parameter.");

            return string.Join(".", names);
        }
    }
}
