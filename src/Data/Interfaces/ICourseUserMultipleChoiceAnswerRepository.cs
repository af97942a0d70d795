/*
 * Stores a learner's multiple-choice answer records, which are listed and inserted under the
 * master id of their parent course-user question and updated by passing the record itself.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ICourseUserMultipleChoiceAnswerRepository : IRepository<CourseUserMultipleChoiceAnswer>
  {
    IList<CourseUserMultipleChoiceAnswer> FindByCourseUserQuestionId(Guid courseUserQuestionMasterId);

    void Insert(Guid courseUserQuestionMasterId, CourseUserMultipleChoiceAnswer answer);

    void Update(CourseUserMultipleChoiceAnswer answer);
  }
}
