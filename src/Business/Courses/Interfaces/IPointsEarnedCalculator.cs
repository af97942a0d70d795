/*
 * Computes points for one final-test question wrapper; the call returns nothing.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface IPointsEarnedCalculator
  {
    void CalculatePointsEarned(ILifecycleQuestion question);
  }
}
