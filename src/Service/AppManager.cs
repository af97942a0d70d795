using Zalrivel.Sitefinity.LMS.Business.Settings.Interfaces;
using Zalrivel.Sitefinity.LMS.Service.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Service
{
    /// <summary>
    /// Exposes the injected application settings to callers that only depend on IAppManager.
    /// </summary>
    public class AppManager : IAppManager
    {
        private readonly IAppSettings _appSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="AppManager"/> class.
        /// </summary>
        /// <param name="appSettings">The application settings.</param>
        public AppManager(IAppSettings appSettings)
        {
            // No null check, so a missing settings instance only shows up when AppSettings is
            // read.
            _appSettings = appSettings;
        }

        /// <summary>
        /// Gets the application settings.
        /// </summary>
        public IAppSettings AppSettings
        {
            get { return _appSettings; }
        }
    }
}
