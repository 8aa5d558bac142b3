/*
 * Prepares and tears down application services for App. For each AppSettings property whose name
 * contains "Directory", it creates the folder if it is missing. It registers helpers with
 * IoCProvider: some as single objects created here, others by type. On shutdown it clears both
 * registrations.
 */
using Cyrerio.Common;
using Cyrerio.Common.IoC;
using Cyrerio.Define;
using Cyrerio.Define.Document;
using Cyrerio.Define.Helper;
using Cyrerio.UiModule.Helper;
using Cyrerio.View;
using Cyrerio.View.Document;
using Cyrerio.View.Helper;
using System;
using System.IO;
using System.Linq;
using System.Windows;

namespace Cyrerio
{
    public class BootStrapper
    {
        public void CheckDefaultDirectory()
        {
            // The name test is case-sensitive. Each matching value is read from the shared
            // AppSettings instance and converted to a string.
            var propertyList = typeof(AppSettings).GetProperties().Where(property => property.Name.Contains("Directory"));

            foreach (var property in propertyList)
            {
                var directoryPath = Convert.ToString(property.GetValue(Singleton<AppSettings>.Instance));

                if (!Directory.Exists(directoryPath))
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(directoryPath);
                }
            }
        }

        public void RegisterManagers()
        {
            RegisterInstance();
            RegisterSingleton();
        }

        private void RegisterSingleton()
        {
            // These objects are created once here, and the same objects are registered for the
            // whole run.
            IoCProvider.RegisterSingleton<IImageHelper>(new ImageHelper());
            IoCProvider.RegisterSingleton<IDispatherService>(new DispatcherService());
            IoCProvider.RegisterSingleton<IFontHelper>(new FontHelper());
        }

        private void RegisterInstance()
        {
            // Only types are passed here, not objects.
            IoCProvider.RegisterInstance<IPrintDocument>(typeof(PrintDocument));
            IoCProvider.RegisterInstance<IWindowService>(typeof(WindowService));
            IoCProvider.RegisterInstance<IOpenFileDialog>(typeof(OpenFileDialogView));
            IoCProvider.RegisterInstance<IThumbnailHelper>(typeof(ThumbnailHelper));
        }

        public void UnregisterManagers()
        {
            IoCProvider.ClearInstance();
            IoCProvider.ClearSingleton();
        }
    }
}
