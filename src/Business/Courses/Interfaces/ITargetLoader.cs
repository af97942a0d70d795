/*
 * Looks up a section, subsection or content page wrapper inside a course by id, and each deeper
 * lookup also takes every ancestor id.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using System;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ITargetLoader
  {
    ILifecycleContentPage FindContentPage(ILifecycleCourse course, Guid sectionId, Guid subsectionId, Guid contentPageId);
    ILifecycleSubsection FindSubsection(ILifecycleCourse course, Guid sectionId, Guid subsectionId);
    ILifecycleSection FindSection(ILifecycleCourse course, Guid sectionId);
  }
}
