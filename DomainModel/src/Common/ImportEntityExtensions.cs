/*
 * Compares import entities by their properties marked with ImportKeyAttribute and builds deletion
 * filters from a property marked with DeletedFlagAttribute. GetImportKeys uses reflection to read
 * the marked properties into a name-to-value dictionary, trimming strings, and HasEqualImportKeys
 * compares two such dictionaries. The generic class turns a filter choice into a predicate
 * expression for use in queries.
 */
using Common.Attributes;
using DomainModel.Common.Entities.Interfaces;
using System.Linq.Expressions;
using System.Reflection;

namespace DomainModel.Common
{
	public static class ImportEntityExtensions
	{
		public enum DeletedFilterResultEnum
		{
			All,
			NotDeleted,
			Deleted
		}

		public static Dictionary<string, object> GetImportKeys(this IImportEntity obj)
		{
			// Strings are trimmed, so " AB " and "AB" produce the same key value; a null string
			// stays null.
			return obj.GetImportPropertyInfos()
				.ToDictionary(
					x => x.Name,
					x => x.PropertyType == typeof(DateTime?) && x.GetValue(obj) == null ? null :
						x.PropertyType == typeof(string) && x.GetValue(obj) != null ? (x.GetValue(obj) as string).Trim() : x.GetValue(obj)
				);
		}

		public static List<PropertyInfo> GetImportPropertyInfos(this IImportEntity obj)
		{
			return obj.GetType().GetProperties()
				.Where(x => x.GetCustomAttribute<ImportKeyAttribute>() != null)
				.ToList();
		}

		public static bool HasEqualImportKeys(this IImportEntity obj, IImportEntity entity)
		{
			var keys = entity.GetImportKeys();

			// Each key of obj must exist in entity with an equal value, compared by Equals when
			// both are non-null, or else both must be null. Keys that only entity has are ignored,
			// and an obj with no marked properties matches any entity.
			return obj.GetImportKeys()
				.All(x => keys.ContainsKey(x.Key) && (keys[x.Key] != null && x.Value != null && keys[x.Key].Equals(x.Value) || keys[x.Key] == x.Value));
		}
	}

	public static class ImportEntityExtensions<T> where T : IImportEntity
	{
		public static Expression<Func<T, bool>> GetEntitiesExpression(ImportEntityExtensions.DeletedFilterResultEnum filter)
		{
			var expression = (Expression<Func<T, bool>>)(x => true);

			if (filter == ImportEntityExtensions.DeletedFilterResultEnum.All)
			{
				return expression;
			}

			// Only the first property carrying DeletedFlagAttribute counts; when there is none,
			// the predicate stays x => true.
			var deleteAttributePropertyInfo = typeof(T).GetProperties().FirstOrDefault(x => x.GetCustomAttribute<DeletedFlagAttribute>() != null);

			if (deleteAttributePropertyInfo != null)
			{
				MemberExpression memberExpression = Expression.Property(expression.Parameters.First(), deleteAttributePropertyInfo);
				Expression updateExpression = null;

				if (deleteAttributePropertyInfo.PropertyType == typeof(bool))
				{
					// For a bool flag, NotDeleted keeps rows where it is false and Deleted keeps
					// rows where it is true.
					updateExpression = Expression.Equal(memberExpression, filter == ImportEntityExtensions.DeletedFilterResultEnum.NotDeleted ? Expression.Constant(false) : Expression.Constant(true));
				}
				else if (deleteAttributePropertyInfo.PropertyType == typeof(DateTime?))
				{
					// For a nullable date flag, NotDeleted keeps rows with no date and Deleted
					// keeps rows with a date set.
					updateExpression = filter == ImportEntityExtensions.DeletedFilterResultEnum.NotDeleted ? Expression.Equal(memberExpression, Expression.Constant(null, typeof(DateTime?))) : Expression.NotEqual(memberExpression, Expression.Constant(null, typeof(DateTime?)));
				}
				else
				{
					// A flagged property of any other type produces no filtering.
					return expression;
				}

				// Update keeps the original parameter, so the new body binds to the same lambda
				// parameter it was built from.
				expression = expression.Update(updateExpression, expression.Parameters);
			}

			return expression;
		}
	}
}
