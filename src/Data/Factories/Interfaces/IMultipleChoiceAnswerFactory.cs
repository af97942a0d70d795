using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces
{
  /// <summary>
  /// Builds multiple choice answer entities from dynamic content items.
  /// </summary>
  public interface IMultipleChoiceAnswerFactory : IEntityFactory<MultipleChoiceAnswer>
  {
  }
}
