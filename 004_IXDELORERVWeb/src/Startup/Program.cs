/*
 * Starts the web host with Startup and plugs in ABP's Castle Windsor container, the one
 * IocManager.Instance holds, so ASP.NET Core services and ABP modules share a single container.
 */
using Abp.AspNetCore.Dependency;
using Abp.Dependency;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;

namespace IXDELOR.ERV.Web.Startup
{
    public class Program
    {
        public static void Main(string[] args)
        {
            CreateHostBuilder(args).Build().Run();
        }

        public static IHostBuilder CreateHostBuilder(string[] args)
        {
            return Host.CreateDefaultBuilder(args)
                .ConfigureWebHostDefaults(webBuilder => webBuilder.UseStartup<Startup>())
                .UseCastleWindsor(IocManager.Instance.IocContainer);
        }
    }
}
