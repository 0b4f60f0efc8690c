/*
 * Turns UserFriendlyException, AbpValidationException and EntityNotFoundException from non-AJAX
 * requests into a rendered view instead of an error response; other exceptions and AJAX requests
 * pass through untouched. A missing entity shows the shared NotFound page. The other two re-render
 * the view and model that ActionHandlingFilter stored for the POST, with the current ModelState
 * and a Danger message listing the error texts.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Abp.AspNetCore.Mvc.Extensions;
using Abp.Domain.Entities;
using Abp.Runtime.Validation;
using Abp.UI;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.Common;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Mvc.ViewFeatures.Infrastructure;
using Microsoft.Extensions.DependencyInjection;

namespace IXDELOR.ERV.Web.Filters
{
    public class ExceptionHandlingFilter : ExceptionFilterAttribute
    {
        private readonly IHostingEnvironment _hostingEnvironment;
        private readonly IModelMetadataProvider _modelMetadataProvider;

        public ExceptionHandlingFilter(IHostingEnvironment hostingEnvironment, IModelMetadataProvider modelMetadataProvider)
        {
            _hostingEnvironment = hostingEnvironment;
            _modelMetadataProvider = modelMetadataProvider;
        }

        public override void OnException(ExceptionContext context)
        {
            if (!CanHandleException(context))
            {
                return;
            }

            var result = new ViewResult();

            // The NotFound page gets neither the stored model nor a message.
            if (context.Exception is EntityNotFoundException)
            {
                result.ViewName = "~/Views/Shared/NotFound.cshtml";
            }
            else
            {
                // Only POST actions with arguments record a view, so this branch depends on
                // ActionHandlingFilter having run earlier in the same request.
                result.ViewName = context.HttpContext.GetViewNameItem();
                result.ViewData = new ViewDataDictionary(_modelMetadataProvider, context.ModelState)
                {
                    Model = context.HttpContext.GetViewModelItem()
                };

                var message = new Message
                {
                    Type = MessageType.Danger,
                    Contents = GetExceptionContent(context.Exception)
                };

                // The message goes into a freshly built, session-backed TempData on the result
                // itself, as a Message object rather than the JSON string that
                // ControllerExtensions stores. GetRequiredService throws if no TempDataSerializer
                // is registered.
                result.TempData = new TempDataDictionary(context.HttpContext, new SessionStateTempDataProvider(context.HttpContext.RequestServices.GetRequiredService<TempDataSerializer>()));
                result.TempData.Add(Message.TempDataName, message);
            }

            // Marking the exception handled stops it from propagating further, so the view above
            // becomes the response.
            context.ExceptionHandled = true;
            context.Result = result;
        }

        private bool CanHandleException(ExceptionContext context)
        {
            var exceptionType = context.Exception;

            return !context.HttpContext.Request.IsAjaxRequest() && (exceptionType is UserFriendlyException || exceptionType is AbpValidationException || exceptionType is EntityNotFoundException);
        }

        private List<string> GetExceptionContent(System.Exception exception)
        {
            List<string> contents = null;

            if (exception is UserFriendlyException)
            {
                var ex = (UserFriendlyException)exception;
                // Details is preferred when present; a UserFriendlyException with no Details still
                // shows its Message as the single entry.
                string messageContent = ex.Details ?? ex.Message;
                contents = new List<string> { messageContent };
            }
            else if (exception is AbpValidationException)
            {
                // Every validation error becomes one entry; for example, two failed fields give a
                // two-item list.
                List<ValidationResult> validationResults = ((AbpValidationException)exception).ValidationErrors.ToList();

                contents = new List<string>();
                contents.AddRange(validationResults.Select(x => x.ErrorMessage));
            }

            return contents;
        }
    }
}
