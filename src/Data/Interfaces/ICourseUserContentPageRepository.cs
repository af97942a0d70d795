/*
 * Stores a learner's content-page records under a course-user subsection.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ICourseUserContentPageRepository : IRepository<CourseUserContentPage>
  {
    /// <summary>
    /// Counts pages for a whole course user or for a single subsection; completedOnly true limits
    /// the count to completed pages.
    /// </summary>
    int GetCountForCourseUser(Guid courseUserMasterId, bool completedOnly);
    int GetCountForCourseUserSubsection(Guid courseUserSubsectionId, bool completedOnly);

    IList<CourseUserContentPage> FindByCourseUserSubsectionId(Guid courseUserSubsectionMasterId);

    CourseUserContentPage FindById(Guid masterId);

    /// <summary>
    /// Insert takes the parent subsection's master id, which ties the new page to it.
    /// </summary>
    void Insert(Guid courseUserSubsectionMasterId, CourseUserContentPage page);

    void Update(CourseUserContentPage page);
  }
}
