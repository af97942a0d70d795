/*
 * Wraps one user's copy of a course section, holding its subsection wrappers and a current, next
 * and previous subsection.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ILifecycleSection
  {
    CourseUser CourseUser { get; }
    CourseUserSection Section { get; }
    IList<ILifecycleSubsection> Subsections { get; }
    ILifecycleSubsection NextSubsection { get; }
    ILifecycleSubsection CurrentSubsection { get; }
    ILifecycleSubsection PreviousSubsection { get; }

    /// <summary>
    /// ISectionCompleteSetter offers a completion call that takes the same section record this
    /// wrapper exposes.
    /// </summary>
    void MarkComplete();

    void SetCurrentSubsection(Guid courseUserSubsectionId);
  }
}
