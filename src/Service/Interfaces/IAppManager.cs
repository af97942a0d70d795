/*
 * Exposes application settings through one read-only property.
 */
using Zalrivel.Sitefinity.LMS.Business.Settings.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Service.Interfaces
{
    public interface IAppManager
    {
        IAppSettings AppSettings { get; }
    }
}
