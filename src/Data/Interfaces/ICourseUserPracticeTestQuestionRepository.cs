/*
 * Stores a learner's practice-test question records, which are listed and inserted under the
 * master id of their course-user practice-test group; updates pass only the record.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ICourseUserPracticeTestQuestionRepository : IRepository<CourseUserPracticeTestQuestion>
  {
    IList<CourseUserPracticeTestQuestion> FindByCourseUserPracticeTestGroupId(Guid courseUserPracticeTestGroupMasterId);

    void Insert(Guid courseUserPracticeTestGroupMasterId, CourseUserPracticeTestQuestion question);

    void Update(CourseUserPracticeTestQuestion question);
  }
}
