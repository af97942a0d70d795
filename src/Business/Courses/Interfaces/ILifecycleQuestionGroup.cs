/*
 * One group of final-test questions, linked to its test and its record.
 */
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ILifecycleQuestionGroup
  {
    ILifecycleTest Test { get; }
    CourseUserQuestionGroup QuestionGroup { get; }
    IList<ILifecycleQuestion> Questions { get; }

    /// <summary>
    /// GroupNumber, TotalGroups and GroupPercent give this group's place among the test's groups as
    /// a number, a count and an integer percent.
    /// </summary>
    int GroupNumber { get; }
    int TotalGroups { get; }
    int GroupPercent { get; }
  }
}
