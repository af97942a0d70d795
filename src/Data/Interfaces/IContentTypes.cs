/*
 * Supplies the runtime Type for each stored entity, with one property per entity. The entries
 * mirror the factory container's list and add RegisteredUserType. The course-user question group
 * type sits last rather than among the other course-user types.
 */
using System;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface IContentTypes
  {
    Type CategoryType { get; }
    Type CourseType { get; }
    Type CourseUserType { get; }
    Type CourseUserContentPageType { get; }
    Type CourseUserMultipleChoiceAnswerType { get; }
    Type CourseUserPracticeTestChoiceType { get; }
    Type CourseUserPracticeTestGroupType { get; }
    Type CourseUserPracticeTestQuestionType { get; }
    Type CourseUserQuestionType { get; }
    Type CourseUserSectionType { get; }
    Type CourseUserSubsectionType { get; }
    Type LearningPackageType { get; }
    Type LearningPackageContentPageType { get; }
    Type LearningPackageSectionType { get; }
    Type LearningPackageSubsectionType { get; }
    Type MultipleChoiceAnswerType { get; }
    Type PracticeTestChoiceType { get; }
    Type PracticeTestGroupType { get; }
    Type PracticeTestQuestionType { get; }
    Type QuestionType { get; }
    Type QuestionGroupType { get; }
    Type RegisteredUserType { get; }
    Type TestType { get; }
    Type TestGroupType { get; }
    Type CourseUserQuestionGroupType { get; }
  }
}
