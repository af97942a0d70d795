/*
 * Gathers one factory per stored entity type behind a single object, so a caller that needs
 * several factories depends on one container. The course-user factories track one learner's copy
 * of sections, subsections, content pages, practice-test items and final-test questions. The rest
 * cover categories, courses, learning packages, questions, practice-test items and tests.
 */
namespace Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces
{
  public interface IFactoryContainer
  {
    ICategoryFactory CategoryFactory { get; }
    ICourseFactory CourseFactory { get; }
    ICourseUserContentPageFactory CourseUserContentPageFactory { get; }
    ICourseUserFactory CourseUserFactory { get; }
    ICourseUserMultipleChoiceAnswerFactory CourseUserMultipleChoiceAnswerFactory { get; }
    ICourseUserPracticeTestChoiceFactory CourseUserPracticeTestChoiceFactory { get; }
    ICourseUserPracticeTestGroupFactory CourseUserPracticeTestGroupFactory { get; }
    ICourseUserPracticeTestQuestionFactory CourseUserPracticeTestQuestionFactory { get; }
    ICourseUserQuestionFactory CourseUserQuestionFactory { get; }
    ICourseUserQuestionGroupFactory CourseUserQuestionGroupFactory { get; }
    ICourseUserSectionFactory CourseUserSectionFactory { get; }
    ICourseUserSubsectionFactory CourseUserSubsectionFactory { get; }
    /// <summary>
    /// From here down the factories build course-content entities rather than course-user records.
    /// </summary>
    ILearningPackageContentPageFactory LearningPackageContentPageFactory { get; }
    ILearningPackageFactory LearningPackageFactory { get; }
    ILearningPackageSectionFactory LearningPackageSectionFactory { get; }
    ILearningPackageSubsectionFactory LearningPackageSubsectionFactory { get; }
    IMultipleChoiceAnswerFactory MultipleChoiceAnswerFactory { get; }
    IPracticeTestChoiceFactory PracticeTestChoiceFactory { get; }
    IPracticeTestGroupFactory PracticeTestGroupFactory { get; }
    IPracticeTestQuestionFactory PracticeTestQuestionFactory { get; }
    IQuestionFactory QuestionFactory { get; }
    IQuestionGroupFactory QuestionGroupFactory { get; }
    ITestGroupFactory TestGroupFactory { get; }
    ITestFactory TestFactory { get; }
  }
}
