/*
 * Builds the lifecycle wrappers for every level of a course. Course, section, subsection and
 * content-page wrappers are built from entities, and each call receives the CourseUser and every
 * ancestor record. The practice-test and final-test trees are built instead from their parent
 * wrapper plus one record, so each child can hold a reference to its parent. Practice tests hang
 * off a subsection wrapper and the final test hangs off the course wrapper.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
  public interface ILifecycleFactory
  {
    ILifecycleCourse GetLifecycleCourse(Course course);
    ILifecycleSection GetLifecycleSection(CourseUser courseUser, CourseUserSection section);
    ILifecycleSubsection GetLifecycleSubsection(CourseUser courseUser, CourseUserSection section, CourseUserSubsection subsection);
    ILifecycleContentPage GetLifecycleContentPage(CourseUser courseUser, CourseUserSection section, CourseUserSubsection subsection, CourseUserContentPage contentPage);

    ILifecyclePracticeTest GetLifecyclePracticeTest(ILifecycleSubsection subsection);
    ILifecyclePracticeTestGroup GetLifecyclePracticeTestGroup(ILifecyclePracticeTest test, CourseUserPracticeTestGroup group);
    ILifecyclePracticeTestQuestion GetLifecyclePracticeTestQuestion(ILifecyclePracticeTestGroup group, CourseUserPracticeTestQuestion question);
    ILifecyclePracticeTestQuestionChoice GetLifecyclePracticeTestQuestionChoice(ILifecyclePracticeTestQuestion question, CourseUserPracticeTestChoice choice);

    ILifecycleTest GetLifecycleTest(ILifecycleCourse course);
    ILifecycleQuestionGroup GetLifecycleQuestionGroup(ILifecycleTest test, CourseUserQuestionGroup questionGroup);
    ILifecycleQuestion GetLifecycleQuestion(ILifecycleQuestionGroup questionGroup, CourseUserQuestion question);
    ILifecycleMultipleChoiceAnswer GetLifecycleMultipleChoiceAnswer(ILifecycleQuestion question, CourseUserMultipleChoiceAnswer answer);
  }
}
