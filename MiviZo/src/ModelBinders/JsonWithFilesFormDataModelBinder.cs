/*
 * Binds a model posted as multipart form data, where one field carries the model as JSON and file
 * parts fill its file properties. The JSON is deserialized first. Then each property declared
 * exactly as IFormFile or IEnumerable<IFormFile> is bound by the framework's FormFileModelBinder
 * in a nested scope named after that property, and the result is written into the deserialized
 * object.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Common.JsonConverters;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ModelBinding.Binders;
using Microsoft.Extensions.Logging;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;

namespace MiviZo.ModelBinders
{
	public class JsonWithFilesFormDataModelBinder : IModelBinder
	{
		private readonly FormFileModelBinder formFileModelBinder;

		public JsonWithFilesFormDataModelBinder(ILoggerFactory loggerFactory)
		{
			formFileModelBinder = new FormFileModelBinder(loggerFactory);
		}

		public async Task BindModelAsync(ModelBindingContext bindingContext)
		{
			if (bindingContext == null)
			{
				throw new ArgumentNullException(nameof(bindingContext));
			}

			var valueResult = bindingContext.ValueProvider.GetValue(bindingContext.FieldName);
			// With no value under the field name, an error is recorded and Result stays unset, so
			// the action sees binding as failed.
			if (valueResult == ValueProviderResult.None)
			{
				var message = bindingContext.ModelMetadata.ModelBindingMessageProvider.MissingBindRequiredValueAccessor(bindingContext.FieldName);
				bindingContext.ModelState.TryAddModelError(bindingContext.ModelName, message);
				return;
			}

			var serializerOptions = new JsonSerializerOptions
			{
				PropertyNameCaseInsensitive = true,
			};
			serializerOptions.Converters.Add(new TimeSpanJsonConverter());

			var rawValue = valueResult.FirstValue;
			// Property names match regardless of case. Malformed JSON throws out of this method
			// because nothing here catches it.
			var model = JsonSerializer.Deserialize(rawValue, bindingContext.ModelType, serializerOptions);

			var allProperties = bindingContext.ModelMetadata.Properties;

			// The match is on the exact declared type, so a property declared as IFormFile[] or
			// List<IFormFile> is left untouched.
			var filteredProperties = from p in allProperties
									 where p.ModelType == typeof(IFormFile) ||
										   p.ModelType == typeof(IEnumerable<IFormFile>)
									 select p;

			foreach (var property in filteredProperties)
			{
				var fieldName = property.BinderModelName ?? property.PropertyName;
				var modelName = fieldName;

				var propertyModel = property.PropertyGetter(bindingContext.Model);

				ModelBindingResult propertyResult;
				using (bindingContext.EnterNestedScope(
					property,
					fieldName,
					modelName,
					propertyModel))
				{
					await formFileModelBinder.BindModelAsync(bindingContext);
					propertyResult = bindingContext.Result;
				}

				if (propertyResult.IsModelSet)
				{
					property.PropertySetter(model, propertyResult.Model);
				}
				else if (property.IsBindingRequired)
				{
					var message = property.ModelBindingMessageProvider
						.MissingBindRequiredValueAccessor(fieldName);

					bindingContext.ModelState.TryAddModelError(modelName, message);
				}
			}

			// Success is reported even when required file properties added errors, so ModelState
			// carries those failures.
			bindingContext.Result = ModelBindingResult.Success(model);
		}
	}
}
