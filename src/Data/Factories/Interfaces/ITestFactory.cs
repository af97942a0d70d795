using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces
{
  /// <summary>
  /// Builds test entities from dynamic content items.
  /// </summary>
  public interface ITestFactory : IEntityFactory<Test>
  {
  }
}
