using EPiServer.Social.Common.Rest.Contracts;
using Newtonsoft.Json;

namespace EPiServer.Social.Common.Rest
{
    /// <summary>
    /// Turns a <see cref="FilterExpression"/> into what a query request holds, and that into a query parameter.
    /// </summary>
    public class FilterExpressionAdapter
    {
        /// <summary>
        /// Adapts a filter expression to its request form, with the value as JSON.
        /// </summary>
        public FilterExpressionRequest Adapt(FilterExpression expression)
        {
            return new FilterExpressionRequest
            {
                Field = expression.Field,
                Value = JsonConvert.SerializeObject(expression.Value)
            };
        }

        /// <summary>
        /// Writes a filter request as a query parameter: the field path, '=', the JSON value.
        /// </summary>
        public string Adapt(FilterExpressionRequest request)
        {
            return request.Field + "=" + request.Value;
        }
    }
}
