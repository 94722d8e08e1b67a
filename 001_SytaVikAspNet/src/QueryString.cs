/*
 * Builds a url query by appending each operator and value pair through LinkManager.AppendUrl.
 * ToString puts "?" before the pairs.
 */
using System.Text;

namespace SytaVik.AspNet
{
	/// <summary>
	/// A query to append after a page's url
	/// </summary>
	public class QueryString
	{
		readonly StringBuilder Query = new StringBuilder();

		public QueryString(QueryOperator QueryOperator, object QueryValue)
		{
			Add(QueryOperator, QueryValue);
		}

		public QueryString Add(QueryOperator QueryOperator, object QueryValue)
		{
			// Query.Length == 0 tells AppendUrl whether this is the first pair.
			Query.Append(LinkManager.AppendUrl(QueryOperator, QueryValue, Query.Length == 0));
			return this;
		}

		public override string ToString()
		{
			return "?" + Query;
		}
	}
}
