/*
 * Runs before each action that has arguments. It picks the argument that looks like a view model
 * and, if model binding failed, short-circuits with the view named after the action. For POST
 * requests it records the action name and that model in HttpContext.Items, where
 * ExceptionHandlingFilter later reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXDELOR.ERV.Web.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.ViewFeatures;

namespace IXDELOR.ERV.Web.Filters
{
    public class ActionHandlingFilter : ActionFilterAttribute
    {
        private readonly IModelMetadataProvider _modelMetadataProvider;

        public ActionHandlingFilter(IModelMetadataProvider modelMetadataProvider)
        {
            _modelMetadataProvider = modelMetadataProvider;
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.ActionArguments.Keys.Count > 0)
            {
                string actionName = filterContext.RouteData.Values["action"].ToString();
                object viewModel = ResolveViewModel(filterContext.ActionArguments);

                if (!filterContext.ModelState.IsValid)
                {
                    // Setting Result stops the action from running; the same view is redisplayed
                    // with the bound model and the ModelState errors.
                    filterContext.Result = new ViewResult
                    {
                        ViewName = actionName,
                        ViewData = new ViewDataDictionary(_modelMetadataProvider, filterContext.ModelState)
                        {
                            Model = viewModel
                        }
                    };
                }

                // This is recorded even when ModelState is invalid, and even when no argument
                // matched, in which case the model is null.
                if (filterContext.HttpContext.Request.Method == "POST")
                {
                    filterContext.HttpContext.SetViewAndViewModelItem(actionName, viewModel);
                }
            }

            base.OnActionExecuting(filterContext);
        }

        private object ResolveViewModel(IDictionary<string, object> actionArguments)
        {
            object model = null;

            // Example: for Edit(int id, NewEditViewModel model), the Int32 value gives "int32" and
            // is skipped, while "neweditviewmodel" contains "viewmodel" and is returned. Null
            // arguments are skipped.
            foreach (var argument in actionArguments)
            {
                var controllerName = argument.Value?.GetType().Name.ToLower();

                if (!string.IsNullOrEmpty(controllerName))
                {
                    if (controllerName.Contains("viewmodel"))
                    {
                        model = argument.Value;
                        break;
                    }
                }
            }

            return model;
        }
    }
}
