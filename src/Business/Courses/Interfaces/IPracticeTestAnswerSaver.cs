/*
 * Records which practice-test choices are selected in one group, identified by their master ids.
 */
using System;
using System.Collections.Generic;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface IPracticeTestAnswerSaver
  {
    void UpdateAnswers(ILifecyclePracticeTestGroup group, IList<Guid> selectedCourseUserPracticeTestChoiceMasterIds);
  }
}
