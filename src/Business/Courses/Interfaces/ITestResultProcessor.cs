/*
 * Processes test results for a whole course wrapper and returns nothing.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ITestResultProcessor
  {
    void ProcessTestResults(ILifecycleCourse course);
  }
}
