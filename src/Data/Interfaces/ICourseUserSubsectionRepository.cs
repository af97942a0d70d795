/*
 * Stores a learner's subsection records under a course-user section, with lookup by master id.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ICourseUserSubsectionRepository : IRepository<CourseUserSubsection>
  {
    /// <summary>
    /// Counts span either the whole course user or one section, and completedOnly chooses between
    /// completed records and all records.
    /// </summary>
    int GetCountForCourseUser(Guid courseUserId, bool completedOnly);

    int GetCountForCourseUserSection(Guid courseUserSectionId, bool completedOnly);
    
    IList<CourseUserSubsection> FindByCourseUserSectionId(Guid courseUserSectionId);

    CourseUserSubsection FindById(Guid masterId);

    void Insert(Guid courseUserSectionMasterId, CourseUserSubsection subsection);

    void Update(CourseUserSubsection subsection);
  }
}
