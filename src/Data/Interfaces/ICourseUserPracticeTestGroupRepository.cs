/*
 * Stores a learner's practice-test group records under a course-user subsection master id, which
 * both the listing and the insert require.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ICourseUserPracticeTestGroupRepository : IRepository<CourseUserPracticeTestGroup>
  {
    IList<CourseUserPracticeTestGroup> FindByCourseUserSubsectionId(Guid courseUserSubsectionMasterId);

    void Insert(Guid courseUserSubsectionMasterId, CourseUserPracticeTestGroup group);

    void Update(CourseUserPracticeTestGroup group);
  }
}
