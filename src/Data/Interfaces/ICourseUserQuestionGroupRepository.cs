/*
 * Stores a learner's final-test question groups directly under the course-user master id.
 * Practice-test groups, by contrast, hang off a subsection.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ICourseUserQuestionGroupRepository : IRepository<CourseUserQuestionGroup>
  {
    IList<CourseUserQuestionGroup> FindByCourseUserId(Guid courseUserMasterId);

    void Insert(Guid courseUserMasterId, CourseUserQuestionGroup questionGroup);

    void Update(CourseUserQuestionGroup questionGroup);
  }
}
