using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces
{
  /// <summary>
  /// Builds course user subsection entities from dynamic content items.
  /// </summary>
  public interface ICourseUserSubsectionFactory : IEntityFactory<CourseUserSubsection>
  {
  }
}
