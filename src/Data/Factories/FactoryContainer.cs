/*
 * Exposes every entity factory in the LMS data layer through one object, with each property typed
 * as that factory's interface. Each property getter hands the concrete factory type and a string
 * key to the inherited CachedInstanceContainer.GetInstance, and then returns the result as the
 * interface. The key is built with nameof, and each property's name matches its concrete class
 * name, so the key text is the same whichever of the two nameof binds to. Repositories take this
 * container as IFactoryContainer, as LearningPackageRepository does, so they can reach any factory
 * from a single dependency.
 */
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Objects;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class FactoryContainer : CachedInstanceContainer, IFactoryContainer
    {
        /// <summary>
        /// Inside this class, TestFactory names both this property and the factory class. Either
        /// way nameof produces the text "TestFactory", so the key is unaffected.
        /// </summary>
        public ITestFactory TestFactory => GetInstance<TestFactory>(nameof(TestFactory));

        /// <summary>
        /// The concrete type argument decides which factory GetInstance produces, and the declared
        /// interface limits what callers can see of it.
        /// </summary>
        public ICourseFactory CourseFactory => GetInstance<CourseFactory>(nameof(CourseFactory));

        public ICourseUserContentPageFactory CourseUserContentPageFactory => GetInstance<CourseUserContentPageFactory>(nameof(CourseUserContentPageFactory));

        public ICourseUserFactory CourseUserFactory => GetInstance<CourseUserFactory>(nameof(CourseUserFactory));

        public ICourseUserMultipleChoiceAnswerFactory CourseUserMultipleChoiceAnswerFactory => GetInstance<CourseUserMultipleChoiceAnswerFactory>(nameof(CourseUserMultipleChoiceAnswerFactory));

        public ICourseUserPracticeTestChoiceFactory CourseUserPracticeTestChoiceFactory => GetInstance<CourseUserPracticeTestChoiceFactory>(nameof(CourseUserPracticeTestChoiceFactory));

        public ICourseUserPracticeTestGroupFactory CourseUserPracticeTestGroupFactory => GetInstance<CourseUserPracticeTestGroupFactory>(nameof(CourseUserPracticeTestGroupFactory));

        public ICourseUserPracticeTestQuestionFactory CourseUserPracticeTestQuestionFactory => GetInstance<CourseUserPracticeTestQuestionFactory>(nameof(CourseUserPracticeTestQuestionFactory));

        public ICourseUserQuestionFactory CourseUserQuestionFactory => GetInstance<CourseUserQuestionFactory>(nameof(CourseUserQuestionFactory));

        public ICourseUserQuestionGroupFactory CourseUserQuestionGroupFactory => GetInstance<CourseUserQuestionGroupFactory>(nameof(CourseUserQuestionGroupFactory));

        public ICourseUserSectionFactory CourseUserSectionFactory => GetInstance<CourseUserSectionFactory>(nameof(CourseUserSectionFactory));

        public ICourseUserSubsectionFactory CourseUserSubsectionFactory => GetInstance<CourseUserSubsectionFactory>(nameof(CourseUserSubsectionFactory));

        /// <summary>
        /// LearningPackageRepository uses this property to build LearningPackage entities from
        /// related dynamic content items.
        /// </summary>
        public ILearningPackageContentPageFactory LearningPackageContentPageFactory => GetInstance<LearningPackageContentPageFactory>(nameof(LearningPackageContentPageFactory));

        public ILearningPackageFactory LearningPackageFactory => GetInstance<LearningPackageFactory>(nameof(LearningPackageFactory));

        public ILearningPackageSectionFactory LearningPackageSectionFactory => GetInstance<LearningPackageSectionFactory>(nameof(LearningPackageSectionFactory));

        public ILearningPackageSubsectionFactory LearningPackageSubsectionFactory => GetInstance<LearningPackageSubsectionFactory>(nameof(LearningPackageSubsectionFactory));

        public IMultipleChoiceAnswerFactory MultipleChoiceAnswerFactory => GetInstance<MultipleChoiceAnswerFactory>(nameof(MultipleChoiceAnswerFactory));

        public IPracticeTestChoiceFactory PracticeTestChoiceFactory => GetInstance<PracticeTestChoiceFactory>(nameof(PracticeTestChoiceFactory));

        public IPracticeTestGroupFactory PracticeTestGroupFactory => GetInstance<PracticeTestGroupFactory>(nameof(PracticeTestGroupFactory));

        public IPracticeTestQuestionFactory PracticeTestQuestionFactory => GetInstance<PracticeTestQuestionFactory>(nameof(PracticeTestQuestionFactory));

        public IQuestionFactory QuestionFactory => GetInstance<QuestionFactory>(nameof(QuestionFactory));

        public IQuestionGroupFactory QuestionGroupFactory => GetInstance<QuestionGroupFactory>(nameof(QuestionGroupFactory));

        public ITestGroupFactory TestGroupFactory => GetInstance<TestGroupFactory>(nameof(TestGroupFactory));

        /// <summary>
        /// A new factory property needs a key that differs from all 24 existing ones. Using nameof
        /// of the property keeps the key in step when the property is renamed.
        /// </summary>
        public ICategoryFactory CategoryFactory => GetInstance<CategoryFactory>(nameof(CategoryFactory));
    }
}
