using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces
{
  /// <summary>
  /// Builds learning package section entities from dynamic content items.
  /// </summary>
  public interface ILearningPackageSectionFactory : IEntityFactory<LearningPackageSection>
  {
  }
}
