/*
 * Declares the course-level view of one user's progress: section, subsection and content-page
 * totals, completed counts, a percentage, navigation among sections, and the course's final test.
 * It pairs a Course entity with a CourseUser record, and ChangeCourseUser swaps that record by an
 * optional id.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Telerik.Sitefinity.Libraries.Model;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ILifecycleCourse
  {
    Course Course { get; }
    CourseUser CourseUser { get; }
    bool IsRegistered { get; }
    int TotalSections { get; }
    int TotalSubsections { get; }
    int TotalContentPages { get; }
    int TotalSectionsSubsectionsAndContentPages { get; }
    int TotalCompletedSections { get; }
    int TotalCompletedSubsections { get; }
    int TotalCompletedContentPages { get; }
    int TotalCompletedSectionsSubsectionsAndContentPages { get; }
    int PercentComplete { get; }
    Image HeaderImage { get; }

    IList<ILifecycleSection> Sections { get; }

    ILifecycleSection NextSection { get; }
    ILifecycleSection CurrentSection { get; }
    ILifecycleSection PreviousSection { get; }

    ILifecycleTest Test { get; }

    void StartCourse();

    bool IsEnded { get; }
    void EndCourse();

    void SetCurrentSection(Guid courseUserSectionId);
    void ChangeCourseUser(Guid? courseUserId);
    /// <summary>
    /// The certificate download link arrives as a plain string, the same form both test-completed
    /// email interfaces take it in.
    /// </summary>
    void DoFinalize(string downloadCertificateUrl);
  }
}
