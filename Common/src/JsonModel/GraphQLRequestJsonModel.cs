/*
 * Holds a GraphQL request body and derives two log-friendly strings from it: the query text cut
 * off before its fragment definitions, and the variables flattened into key=value pairs.
 */
using System.Collections.Generic;
using System.Linq;

namespace Common.JsonModel
{
    public class GraphQLRequestJsonModel
    {
        public string OperationName { get; set; }

        public string Query { get; set; }

        public string QueryWithoutFragments
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Query))
                {
                    return null;
                }

                string result = Query;
                if (result.Contains("fragment")) { 
                    result = Query.Substring(0, Query.IndexOf("fragment"));
                }

                if (result.Contains("\n\n"))
                {
                    result = Query.Substring(0, Query.IndexOf("\n\n"));
                }

                return result;
            }
        }

        public Dictionary<string, object> Variables { get; set; }

        /// <summary>
        /// Joins the variables with semicolons, so {id: 5, name: null} gives "id=5;name=", and a
        /// null dictionary gives an empty string.
        /// </summary>
        public string VariablesValues => Variables == null ? "" : string.Join(";", Variables.Select(x => x.Key + "=" + x.Value?.ToString()).ToArray());
    }
}
