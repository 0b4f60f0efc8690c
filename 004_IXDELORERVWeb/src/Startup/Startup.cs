using System.Globalization;
using Abp.AspNetCore;
using Abp.Dependency;
using IXDELOR.ERV.Identity;
using IXDELOR.ERV.Web.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Localization;
using Microsoft.Extensions.DependencyInjection;

namespace IXDELOR.ERV.Web.Startup
{
    public class Startup
    {
        public void ConfigureServices(IServiceCollection services)
        {
            services.AddControllersWithViews(options =>
            {
                options.Filters.Add(new Microsoft.AspNetCore.Mvc.AutoValidateAntiforgeryTokenAttribute());
                // Model binding's own messages in Croatian: an empty value for a field that can't be
                // empty, and a value that can't be read.
                options.ModelBindingMessageProvider.SetValueMustNotBeNullAccessor(_ => Localization.SourceFiles.ERV.Validation_RequiredField);
                options.ModelBindingMessageProvider.SetAttemptedValueIsInvalidAccessor((_, _) => Localization.SourceFiles.ERV.Validation_InvalidValue);
            }).AddNewtonsoftJson(); // the controllers hand JsonResult Newtonsoft serializer settings
            services.AddAntiforgery(options => options.HeaderName = "X-XSRF-TOKEN");

            // ExceptionHandlingFilter keeps its message in session-backed temp data.
            services.AddDistributedMemoryCache();
            services.AddSession();

            IdentityRegistrar.Register(services);
            services.AddTransient<ISelectListService, SelectListService>();

            // Interceptors stay on, so a service called from a view or a worker still gets its unit
            // of work.
            services.AddAbpWithoutCreatingServiceProvider<ERVWebMvcModule>(
                options => options.IocManager = IocManager.Instance,
                removeConventionalInterceptors: false);
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            app.UseAbp();

            app.UseExceptionHandler("/Error");
            app.UseStatusCodePagesWithReExecute("/Error/NotFound");
            app.UseStaticFiles();
            app.UseSession();
            app.UseRouting();
            app.UseAuthentication();
            // Croatian is the only language, whatever the browser asks for.
            app.UseRequestLocalization(new RequestLocalizationOptions
            {
                DefaultRequestCulture = new RequestCulture("hr"),
                SupportedCultures = new[] { new CultureInfo("hr") },
                SupportedUICultures = new[] { new CultureInfo("hr") }
            });
            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");
            });
        }
    }
}
