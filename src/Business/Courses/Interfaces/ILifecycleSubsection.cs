/*
 * Wraps one user's subsection, carrying the CourseUser and parent section records alongside it,
 * its content pages with current, next and previous navigation, and a practice test.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ILifecycleSubsection
  {
    CourseUser CourseUser { get; }
    CourseUserSection Section { get; }
    CourseUserSubsection Subsection { get; }

    IList<ILifecycleContentPage> ContentPages { get; }

    ILifecycleContentPage CurrentContentPage { get; }

    ILifecycleContentPage NextContentPage { get; }

    ILifecycleContentPage PreviousContentPage { get; }

    ILifecyclePracticeTest PracticeTest { get; }

    void SetCurrentContentPage(Guid courseUserContentPageId);

    /// <summary>
    /// ISubsectionCompleteSetter takes exactly the three records this wrapper exposes.
    /// </summary>
    void MarkComplete();
  }
}
