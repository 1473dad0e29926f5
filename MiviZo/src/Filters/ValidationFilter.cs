/*
 * Turns invalid model state into a ValidationErrorException before the action runs, so binding and
 * validation errors reach callers as a list of ValidationError objects keyed by member name.
 */
using Common;
using Common.Exceptions;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using System.Collections.Generic;
using System.Linq;

namespace MiviZo.Filters;

public class ValidationFilter : ActionFilterAttribute
{
    public override void OnActionExecuting(ActionExecutingContext context)
    {
        if (!context.ModelState.IsValid)
        {
            // ToArray runs the lazy iterator once, so Any and the exception use the same list; if
            // the state is invalid but no entry holds an error, the action still runs.
            var errors = GetValidationErrors(context.ModelState).ToArray();
            if (errors.Any())
            {
                throw new ValidationErrorException(errors);
            }
        }
    }

    private IEnumerable<ValidationError> GetValidationErrors(ModelStateDictionary modelState)
    {
        foreach (var (memberName, entry) in modelState)
        {
            foreach (var error in entry.Errors)
            {
                // A message that converts to a ValidationErrorTranslation becomes a translation
                // key with its parameters; any other message is sent as plain text.
                var validationErrorTranslation = error.ErrorMessage.ToObjectOrDefault<ValidationErrorTranslation>();

                ClientMessage clientMessage;
                if (validationErrorTranslation != null)
                {
                    clientMessage = new TranslatedClientMessage(validationErrorTranslation.TranslationKey, validationErrorTranslation.TranslationParams);
                }
                else
                { 
                    clientMessage = new PlainClientMessage(error.ErrorMessage); 
                }

                yield return new ValidationError
                {
                    MemberName = memberName,
                    ClientMessage = clientMessage
                };
            }
        }
    }
}
