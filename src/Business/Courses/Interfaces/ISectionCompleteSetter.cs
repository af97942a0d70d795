/*
 * Marks a single user section record complete, given only that record.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ISectionCompleteSetter
  {
    void MarkComplete(CourseUserSection section);
  }
}
