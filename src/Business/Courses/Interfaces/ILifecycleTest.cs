/*
 * The course's final test: question groups with navigation, scoring totals, timing and start and
 * end state.
 */
using System;
using System.Collections.Generic;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ILifecycleTest
  {
    ILifecycleCourse Course { get; }
    IList<ILifecycleQuestionGroup> QuestionGroups { get; }

    void SetCurrentQuestionGroup(Guid courseUserQuestionGroupId);
    ILifecycleQuestionGroup CurrentQuestionGroup { get; }

    ILifecycleQuestionGroup NextQuestionGroup { get; }

    ILifecycleQuestionGroup PreviousQuestionGroup { get; }

    decimal TotalPoints { get; }

    decimal PercentAchieved { get; }

    TimeSpan? TimeTaken { get; }

    bool IsStarted { get; }
    bool IsEnded { get; }
    bool HasTest { get; }

    void BeginTest();
    void EndTest();
    /// <summary>
    /// Time remaining is nullable, and ITestTimer exposes the same two queries, taking the course
    /// wrapper instead.
    /// </summary>
    TimeSpan? GetTimeRemaining();
    bool GetIsTimedOut();
  }
}
