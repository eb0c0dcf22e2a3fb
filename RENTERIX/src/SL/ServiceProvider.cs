/*
 * Builds the process-wide service container once. Register returns at once if
 * HostApplicationServices.Current is already set. Otherwise it maps each service interface to its
 * implementation and hands the built provider to HostApplicationServices.Initialize.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using TCADCATCOM.SL;
using TCADCATCOM.UI;
using RENTERIX.SL;


namespace RENTERIX.SL
{
    public class ServiceProvider
    {
        public ServiceProvider()
        {

        }

        public void Register()
        {
            if (HostApplicationServices.Current is not null)
            {
                return;
            }

            var services = new ServiceCollection();

            // Transient means each resolve creates a new object; CatalogSrv still shares loaded
            // catalogs through its static fields.
            services.AddTransient<IFileSrv, FileSrv>();
            services.AddTransient<ICatalogSrv, CatalogSrv>();
            services.AddTransient<IWebServiceSrv, WebServiceSrv>();
            services.AddTransient<IDialogueSrv, DialogueSrv>();
            services.AddTransient<IViewSrv, ViewSrv>();
            // Resolving ILogSrv uses the public constructor, which sets up the application
            // logger as LogSrv.App does.
            services.AddTransient<ILogSrv, LogSrv>();

            HostApplicationServices.Initialize(services.BuildServiceProvider());

        }

    }
}
