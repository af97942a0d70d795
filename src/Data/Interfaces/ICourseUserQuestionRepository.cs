/*
 * Stores a learner's final-test question records, which are listed and inserted under the master
 * id of their course-user question group.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ICourseUserQuestionRepository : IRepository<CourseUserQuestion>
  {
    IList<CourseUserQuestion> FindByCourseUserQuestionGroupId(Guid courseUserQuestionGroupMasterId);

    void Insert(Guid courseUserQuestionGroupMasterId, CourseUserQuestion question);

    void Update(CourseUserQuestion question);
  }
}
