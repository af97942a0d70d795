namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  /// <summary>
  /// Sets the points earned on one answered free-text question.
  /// </summary>
  public interface IFreeTextPointsEarnedCalculator : IPointsEarnedCalculator
  {
  }
}
