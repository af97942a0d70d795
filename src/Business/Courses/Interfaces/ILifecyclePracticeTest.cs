/*
 * Practice test inside one subsection, split into groups with current, next and previous
 * navigation.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ILifecyclePracticeTest
  {
    ILifecycleSubsection Subsection { get; }

    IList<ILifecyclePracticeTestGroup> Groups { get; }

    ILifecyclePracticeTestGroup CurrentGroup { get; }
    ILifecyclePracticeTestGroup NextGroup { get; }
    ILifecyclePracticeTestGroup PreviousGroup { get; }

    /// <summary>
    /// Selects the current group by the id of a course-user practice-test group record.
    /// </summary>
    void SetCurrentGroup(Guid cuPracticeTestGroupId);
  }
}
