/*
 * Marks a user subsection complete, given the owning course-user and section records as well.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ISubsectionCompleteSetter
  {
    void MarkComplete(CourseUser courseUser, CourseUserSection section, CourseUserSubsection subsection);
  }
}
