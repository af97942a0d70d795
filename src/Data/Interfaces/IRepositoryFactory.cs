/*
 * Declares one access point that hands out a typed repository for each LMS entity: categories,
 * courses, learning packages and their sections, subsections and content pages, tests, questions,
 * answers and practice tests. Most of these have a CourseUser-prefixed counterpart alongside them.
 * All repositories are read-only properties, so callers reach them only through the factory and
 * never set them.
 */
namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
    public interface IRepositoryFactory
    {
        ICategoryRepository CategoryRepository { get; }
        ICourseUserRepository CourseUserRepository { get; }
        ICourseUserMultipleChoiceAnswerRepository CourseUserMultipleChoiceAnswerRepository { get; }
        ICourseUserQuestionRepository CourseUserQuestionRepository { get; }
        ICourseRepository CourseRepository { get; }
        ICourseUserSectionRepository CourseUserSectionRepository { get; }
        ICourseUserSubsectionRepository CourseUserSubsectionRepository { get; }
        ICourseUserContentPageRepository CourseUserContentPageRepository { get; }
        ILearningPackageRepository LearningPackageRepository { get; }
        ILearningPackageSectionRepository LearningPackageSectionRepository { get; }
        ILearningPackageSubsectionRepository LearningPackageSubsectionRepository { get; }
        ILearningPackageContentPageRepository LearningPackageContentPageRepository { get; }
        IMultipleChoiceAnswerRepository MultipleChoiceAnswerRepository { get; }
        IQuestionRepository QuestionRepository { get; }
        ITestRepository TestRepository { get; }
        IPracticeTestGroupRepository PracticeTestGroupRepository { get; }
        ICourseUserPracticeTestGroupRepository CourseUserPracticeTestGroupRepository { get; }
        IPracticeTestQuestionRepository PracticeTestQuestionRepository { get; }
        ICourseUserPracticeTestQuestionRepository CourseUserPracticeTestQuestionRepository { get; }
        IPracticeTestChoiceRepository PracticeTestChoiceRepository { get; }
        ICourseUserPracticeTestChoiceRepository CourseUserPracticeTestChoiceRepository { get; }
        ITestGroupRepository TestGroupRepository { get; }
        IQuestionGroupRepository QuestionGroupRepository { get; }
        ICourseUserQuestionGroupRepository CourseUserQuestionGroupRepository { get; }
        /// <summary>
        /// Declared on the factory itself, so a caller can commit once after working through
        /// several of the repositories above.
        /// </summary>
        void SaveChanges();
    }
}
