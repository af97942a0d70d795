/*
 * Resets the final test for the course wrapper it is given.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ITestResetter
  {
    void ResetTest(ILifecycleCourse course);
  }
}
