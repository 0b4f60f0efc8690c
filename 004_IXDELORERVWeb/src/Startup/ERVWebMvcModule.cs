/*
 * Top ABP module of the web app. Its dependencies run their PreInitialize before this one, and its
 * own PreInitialize fixes the default connection string and the only language before the EF
 * module's PostInitialize builds the first context. The SQLite path from configuration is resolved
 * against the content root, so the file's location does not depend on the working directory.
 */
using System.IO;
using Abp.AspNetCore;
using Abp.AspNetCore.Configuration;
using Abp.Localization;
using Abp.Modules;
using Abp.Reflection.Extensions;
using IXDELOR.ERV.EntityFrameworkCore;
using IXDELOR.ERV.MultiTenancy;
using IXDELOR.ERV.Roles;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;

namespace IXDELOR.ERV.Web.Startup
{
    [DependsOn(
        typeof(ERVApplicationModule),
        typeof(ERVEntityFrameworkModule),
        typeof(AbpAspNetCoreModule))]
    public class ERVWebMvcModule : AbpModule
    {
        private readonly IConfiguration _configuration;
        private readonly IWebHostEnvironment _environment;

        public ERVWebMvcModule(IConfiguration configuration, IWebHostEnvironment environment)
        {
            _configuration = configuration;
            _environment = environment;
        }

        public override void PreInitialize()
        {
            // ABP hands this string to the DbContext options lambda as options.ConnectionString.
            Configuration.DefaultNameOrConnectionString = ResolveConnectionString();

            // Croatian is the only language and is marked as the default, matching the request
            // culture that Startup fixes.
            Configuration.Localization.Languages.Add(new LanguageInfo("hr", "Hrvatski", isDefault: true));

            // Only the services that the page scripts call (role and tenant dialogs) are also served
            // as HTTP API under /api/services/app/; they check their own permissions.
            Configuration.Modules.AbpAspNetCore()
                .CreateControllersForAppServices(typeof(ERVApplicationModule).GetAssembly())
                .Where(type => type == typeof(RoleAppService) || type == typeof(TenantAppService));
        }

        public override void Initialize()
        {
            IocManager.RegisterAssemblyByConvention(typeof(ERVWebMvcModule).GetAssembly());
        }

        /// <summary>
        /// A relative SQLite file is placed under the content root; its folder is created.
        /// </summary>
        private string ResolveConnectionString()
        {
            // Example: "Data Source=App_Data/erv.db" with content root /srv/site becomes
            // /srv/site/App_Data/erv.db. An already rooted path is kept as it is.
            var builder = new SqliteConnectionStringBuilder(_configuration.GetConnectionString(ERVConsts.ConnectionStringName));
            if (!Path.IsPathRooted(builder.DataSource))
            {
                builder.DataSource = Path.Combine(_environment.ContentRootPath, builder.DataSource);
            }

            // SQLite creates a missing database file but not missing folders. CreateDirectory does
            // nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(builder.DataSource));

            // ToString writes every keyword back out, with the rewritten Data Source.
            return builder.ToString();
        }
    }
}
