using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces
{
  /// <summary>
  /// Builds course user multiple choice answer entities from dynamic content items.
  /// </summary>
  public interface ICourseUserMultipleChoiceAnswerFactory : IEntityFactory<CourseUserMultipleChoiceAnswer>
  {
  }
}
