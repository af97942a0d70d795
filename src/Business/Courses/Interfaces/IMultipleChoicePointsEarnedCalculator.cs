namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  /// <summary>
  /// Sets the points earned on one answered multiple-choice question.
  /// </summary>
  public interface IMultipleChoicePointsEarnedCalculator : IPointsEarnedCalculator
  {
  }
}
