/*
 * Bundles every LMS repository into one object so callers can reach them all through a single
 * dependency, and exposes SaveChanges on the dynamic module manager it was given. The caller
 * supplies all twenty-four repositories plus the manager through the constructor, and each is
 * stored once in a get-only property that is never replaced. The class does no work of its own
 * beyond handing SaveChanges to the manager.
 */
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data
{
    public class RepositoryFactory : IRepositoryFactory
    {
        /// <summary>
        /// Kept only so that SaveChanges has a manager to call; it is not handed to any repository
        /// here.
        /// </summary>
        private readonly IDynamicModuleManagerWrapper _dynamicModuleManager;

        /// <summary>
        /// Each argument is stored as given with no null check, so a null passed in is exactly what
        /// the matching property later returns. When adding a repository, both a parameter and an
        /// assignment are needed, or the get-only property stays null.
        /// </summary>
        public RepositoryFactory(ICategoryRepository categoryRepository,
                                 ICourseUserRepository courseUserRepository,
                                 ICourseUserMultipleChoiceAnswerRepository courseUserMultipleChoiceAnswerRepository,
                                 ICourseUserQuestionRepository courseUserQuestionRepository,
                                 ICourseRepository courseRepository,
                                 ICourseUserSectionRepository courseUserSectionRepository,
                                 ICourseUserSubsectionRepository courseUserSubsectionRepository,
                                 ICourseUserContentPageRepository courseUserContentPageRepository,
                                 ILearningPackageRepository learningPackageRepository,
                                 ILearningPackageSectionRepository learningPackageSectionRepository,
                                 ILearningPackageSubsectionRepository learningPackageSubsectionRepository,
                                 ILearningPackageContentPageRepository learningPackageContentPageRepository,
                                 IMultipleChoiceAnswerRepository multipleChoiceAnswerRepository,
                                 IQuestionRepository questionRepository,
                                 ITestRepository testRepository,
                                 IPracticeTestGroupRepository practiceTestGroupRepository,
                                 ICourseUserPracticeTestGroupRepository courseUserPracticeTestGroupRepository,
                                 IPracticeTestQuestionRepository practiceTestQuestionRepository,
                                 ICourseUserPracticeTestQuestionRepository courseUserPracticeTestQuestionRepository,
                                 IPracticeTestChoiceRepository practiceTestChoiceRepository,
                                 ICourseUserPracticeTestChoiceRepository courseUserPracticeTestChoiceRepository,
                                 ITestGroupRepository testGroupRepository,
                                 IQuestionGroupRepository questionGroupRepository,
                                 ICourseUserQuestionGroupRepository courseUserQuestionGroupRepository,
                                 IDynamicModuleManagerWrapper dynamicModuleManager)
        {
            // The manager is assigned first, but the order has no effect here, since the
            // assignments only copy references.
            _dynamicModuleManager = dynamicModuleManager;
            CategoryRepository = categoryRepository;
            CourseUserRepository = courseUserRepository;
            CourseUserMultipleChoiceAnswerRepository = courseUserMultipleChoiceAnswerRepository;
            CourseUserQuestionRepository = courseUserQuestionRepository;
            CourseRepository = courseRepository;
            CourseUserSectionRepository = courseUserSectionRepository;
            CourseUserSubsectionRepository = courseUserSubsectionRepository;
            CourseUserContentPageRepository = courseUserContentPageRepository;
            LearningPackageRepository = learningPackageRepository;
            LearningPackageSectionRepository = learningPackageSectionRepository;
            LearningPackageSubsectionRepository = learningPackageSubsectionRepository;
            LearningPackageContentPageRepository = learningPackageContentPageRepository;
            MultipleChoiceAnswerRepository = multipleChoiceAnswerRepository;
            QuestionRepository = questionRepository;
            TestRepository = testRepository;
            PracticeTestGroupRepository = practiceTestGroupRepository;
            CourseUserPracticeTestGroupRepository = courseUserPracticeTestGroupRepository;
            PracticeTestQuestionRepository = practiceTestQuestionRepository;
            CourseUserPracticeTestQuestionRepository = courseUserPracticeTestQuestionRepository;
            PracticeTestChoiceRepository = practiceTestChoiceRepository;
            CourseUserPracticeTestChoiceRepository = courseUserPracticeTestChoiceRepository;
            TestGroupRepository = testGroupRepository;
            QuestionGroupRepository = questionGroupRepository;
            CourseUserQuestionGroupRepository = courseUserQuestionGroupRepository;
        }

        /// <summary>
        /// Properties are get-only and set once in the constructor, so a RepositoryFactory keeps
        /// the same repository instances for its whole lifetime.
        /// </summary>
        public ICategoryRepository CategoryRepository { get; }

        public ICourseRepository CourseRepository { get; }

        public ICourseUserMultipleChoiceAnswerRepository CourseUserMultipleChoiceAnswerRepository { get; }

        public ICourseUserQuestionRepository CourseUserQuestionRepository { get; }

        public ICourseUserRepository CourseUserRepository { get; }

        /// <summary>
        /// Most content types appear twice, once plain and once with a CourseUser prefix.
        /// CourseUserSectionRepository, for one, stores its items as children of a course user item
        /// and tracks completion, while LearningPackageSectionRepository reads sections under a
        /// learning package.
        /// </summary>
        public ICourseUserSectionRepository CourseUserSectionRepository { get; }

        public ICourseUserSubsectionRepository CourseUserSubsectionRepository { get; }

        public ILearningPackageRepository LearningPackageRepository { get; }

        public ILearningPackageSectionRepository LearningPackageSectionRepository { get; }

        public ILearningPackageSubsectionRepository LearningPackageSubsectionRepository { get; }

        public IMultipleChoiceAnswerRepository MultipleChoiceAnswerRepository { get; }

        public IQuestionRepository QuestionRepository { get; }

        /// <summary>
        /// TestRepository finds a test through the Test relation of a course rather than through a
        /// parent link.
        /// </summary>
        public ITestRepository TestRepository { get; }

        public ICourseUserContentPageRepository CourseUserContentPageRepository { get; }

        public ILearningPackageContentPageRepository LearningPackageContentPageRepository { get; }

        /// <summary>
        /// The practice test repositories follow the same pairing for groups, questions and
        /// choices.
        /// </summary>
        public IPracticeTestGroupRepository PracticeTestGroupRepository { get; }

        public ICourseUserPracticeTestGroupRepository CourseUserPracticeTestGroupRepository { get; }

        public IPracticeTestQuestionRepository PracticeTestQuestionRepository { get; }

        public ICourseUserPracticeTestQuestionRepository CourseUserPracticeTestQuestionRepository { get; }

        public IPracticeTestChoiceRepository PracticeTestChoiceRepository { get; }

        public ICourseUserPracticeTestChoiceRepository CourseUserPracticeTestChoiceRepository { get; }

        public ITestGroupRepository TestGroupRepository { get; }

        public IQuestionGroupRepository QuestionGroupRepository { get; }

        public ICourseUserQuestionGroupRepository CourseUserQuestionGroupRepository { get; }

        /// <summary>
        /// Only the manager given to the constructor is asked to save. Whether that persists work
        /// done through a repository depends on the repository having been built with the same
        /// manager instance, since each repository receives its own manager argument.
        /// </summary>
        public void SaveChanges()
        {
            _dynamicModuleManager.SaveChanges();
        }
    }
}
