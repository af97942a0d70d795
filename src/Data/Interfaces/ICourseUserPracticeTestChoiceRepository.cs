/*
 * Stores a learner's practice-test choice records, keyed to the master id of their course-user
 * practice-test question for both listing and insert; Update takes the record alone.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ICourseUserPracticeTestChoiceRepository : IRepository<CourseUserPracticeTestChoice>
  {
    IList<CourseUserPracticeTestChoice> FindByCourseUserPracticeTestQuestionId(Guid cuPracticeTestQuestionMasterId);

    void Insert(Guid courseUserPracticeTestQuestionMasterId, CourseUserPracticeTestChoice choice);

    void Update(CourseUserPracticeTestChoice choice);
  }
}
