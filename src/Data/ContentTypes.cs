/*
 * Maps each LMS dynamic content type to its runtime Type. Every type has a full-name constant
 * built from one shared prefix. A matching property resolves that name through the injected
 * ITypeResolutionService and hands the result to GetInstance under a key of its own. The
 * repositories get their own Type and their parents' types from these properties, such as
 * CourseType for course queries and CourseUserType for the child items counted per course. A name
 * that cannot be resolved throws, because every lookup passes true for throwOnError.
 */
using System;
using System.ComponentModel.Design;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Objects;

namespace Zalrivel.Sitefinity.LMS.Data
{
    public class ContentTypes : CachedInstanceContainer, IContentTypes
    {
        #region Properties

        /// <summary>
        /// Prefix shared by every type name below: each name is this prefix, a dot and the type's
        /// own name, so changing it renames all of them at once.
        /// </summary>
        public const string BaseTypeName = "Telerik.Sitefinity.DynamicTypes.Model.LearningManagementSystem";
        /// <summary>
        /// Example: this becomes the prefix followed by ".RegisteredUser". Being const, these
        /// strings are copied at compile time into any assembly that reads them, so a change here
        /// needs those callers rebuilt too.
        /// </summary>
        public const string RegisteredUserTypeName = BaseTypeName + ".RegisteredUser";
        /// <summary>
        /// CategoryType resolves this name, and CategoryRepository uses that property as its Type.
        /// </summary>
        public const string CategoryTypeName = BaseTypeName + ".Category";
        /// <summary>
        /// Resolved by CourseType, which CourseRepository uses both for its own queries and for the
        /// master lookup in GetHeaderImage.
        /// </summary>
        public const string CourseTypeName = BaseTypeName + ".Course";
        public const string LearningPackageTypeName = BaseTypeName + ".LearningPackage";
        public const string LearningPackageSectionTypeName = BaseTypeName + ".LearningPackageSection";
        public const string MultipleChoiceAnswerTypeName = BaseTypeName + ".MultipleChoiceAnswer";
        public const string QuestionTypeName = BaseTypeName + ".Question";
        /// <summary>
        /// CourseRepository loads items of this type as children of each course to count seats and
        /// find who has signed up.
        /// </summary>
        public const string CourseUserTypeName = BaseTypeName + ".CourseUser";
        public const string CourseUserMultipleChoiceAnswerTypeName = BaseTypeName + ".CourseUserMultipleChoiceAnswer";
        public const string CourseUserQuestionTypeName = BaseTypeName + ".CourseUserQuestion";
        public const string CourseUserSectionTypeName = BaseTypeName + ".CourseUserSection";
        /// <summary>
        /// Subsection items are the parents under which CourseUserPracticeTestGroupRepository
        /// inserts its groups.
        /// </summary>
        public const string CourseUserSubsectionTypeName = BaseTypeName + ".CourseUserSubsection";
        public const string TestTypeName = BaseTypeName + ".Test";
        public const string LearningPackageSubsectionTypeName = BaseTypeName + ".LearningPackageSubsection";
        public const string CourseUserContentPageTypeName = BaseTypeName + ".CourseUserContentPage";
        /// <summary>
        /// The three CourseUserPracticeTest names form a parent and child chain: groups hold
        /// questions, and questions hold choices.
        /// </summary>
        public const string CourseUserPracticeTestChoiceTypeName = BaseTypeName + ".CourseUserPracticeTestChoice";
        public const string CourseUserPracticeTestGroupTypeName = BaseTypeName + ".CourseUserPracticeTestGroup";
        public const string CourseUserPracticeTestQuestionTypeName = BaseTypeName + ".CourseUserPracticeTestQuestion";
        public const string LearningPackageContentPageTypeName = BaseTypeName + ".LearningPackageContentPage";
        public const string PracticeTestChoiceTypeName = BaseTypeName + ".PracticeTestChoice";
        public const string PracticeTestGroupTypeName = BaseTypeName + ".PracticeTestGroup";
        public const string PracticeTestQuestionTypeName = BaseTypeName + ".PracticeTestQuestion";
        public const string QuestionGroupTypeName = BaseTypeName + ".QuestionGroup";
        public const string TestGroupTypeName = BaseTypeName + ".TestGroup";
        /// <summary>
        /// A new type needs both a constant here and a matching property below that resolves it.
        /// </summary>
        public const string CourseUserQuestionGroupTypeName = BaseTypeName + ".CourseUserQuestionGroup";
        #endregion

        #region Fields

        /// <summary>
        /// Resolves the names above to Type objects; it is used only inside the deferred lambdas of
        /// the properties.
        /// </summary>
        private readonly ITypeResolutionService _typeResolutionService;

        #endregion

        /// <summary>
        /// No name is resolved here; resolution waits until a property is read.
        /// </summary>
        public ContentTypes(ITypeResolutionService typeResolutionService)
        {
            _typeResolutionService = typeResolutionService;
        }

        #region Implementation of IContentTypes

        /// <summary>
        /// Every property below follows this one: a key equal to the property name and a lambda
        /// that resolves the matching constant.
        /// </summary>
        public Type RegisteredUserType
        {
            // GetType with throwOnError set to true raises an exception for a name it cannot
            // resolve instead of returning null. Apart from the lambda, the key is the only thing
            // that tells this entry apart from the others, so a new property needs a key of its
            // own.
            get { return GetInstance<Type>("RegisteredUserType", () => _typeResolutionService.GetType(RegisteredUserTypeName, true)); }
        }

        public Type CategoryType
        {
            get { return GetInstance<Type>("CategoryType", () => _typeResolutionService.GetType(CategoryTypeName, true)); }
        }

        public Type CourseType
        {
            get { return GetInstance<Type>("CourseType", () => _typeResolutionService.GetType(CourseTypeName, true)); }
        }

        public Type LearningPackageType
        {
            get { return GetInstance<Type>("LearningPackageType", () => _typeResolutionService.GetType(LearningPackageTypeName, true)); }
        }

        public Type LearningPackageSectionType
        {
            get { return GetInstance<Type>("LearningPackageSectionType", () => _typeResolutionService.GetType(LearningPackageSectionTypeName, true)); }
        }

        public Type MultipleChoiceAnswerType
        {
            get { return GetInstance<Type>("MultipleChoiceAnswerType", () => _typeResolutionService.GetType(MultipleChoiceAnswerTypeName, true)); }
        }

        public Type QuestionType
        {
            get { return GetInstance<Type>("QuestionType", () => _typeResolutionService.GetType(QuestionTypeName, true)); }
        }

        /// <summary>
        /// CourseRepository.LoadCourseUsersCache fetches children of this type under each course.
        /// </summary>
        public Type CourseUserType
        {
            get { return GetInstance<Type>("CourseUserType", () => _typeResolutionService.GetType(CourseUserTypeName, true)); }
        }

        public Type CourseUserMultipleChoiceAnswerType
        {
            get { return GetInstance<Type>("CourseUserMultipleChoiceAnswerType", () => _typeResolutionService.GetType(CourseUserMultipleChoiceAnswerTypeName, true)); }
        }

        public Type CourseUserQuestionType
        {
            get { return GetInstance<Type>("CourseUserQuestionType", () => _typeResolutionService.GetType(CourseUserQuestionTypeName, true)); }
        }

        public Type CourseUserSectionType
        {
            get { return GetInstance<Type>("CourseUserSectionType", () => _typeResolutionService.GetType(CourseUserSectionTypeName, true)); }
        }

        /// <summary>
        /// Used as the parent type when a practice test group is inserted.
        /// </summary>
        public Type CourseUserSubsectionType
        {
            get { return GetInstance<Type>("CourseUserSubsectionType", () => _typeResolutionService.GetType(CourseUserSubsectionTypeName, true)); }
        }

        public Type TestType
        {
            get { return GetInstance<Type>("TestType", () => _typeResolutionService.GetType(TestTypeName, true)); }
        }

        public Type LearningPackageSubsectionType
        {
            get { return GetInstance<Type>("LearningPackageSubsectionType", () => _typeResolutionService.GetType(LearningPackageSubsectionTypeName, true)); }
        }

        public Type CourseUserContentPageType
        {
            get { return GetInstance<Type>("CourseUserContentPageType", () => _typeResolutionService.GetType(CourseUserContentPageTypeName, true)); }
        }

        public Type CourseUserPracticeTestChoiceType
        {
            get { return GetInstance<Type>("CourseUserPracticeTestChoiceType", () => _typeResolutionService.GetType(CourseUserPracticeTestChoiceTypeName, true)); }
        }

        /// <summary>
        /// Parent type looked up when a practice test question is inserted.
        /// </summary>
        public Type CourseUserPracticeTestGroupType
        {
            get { return GetInstance<Type>("CourseUserPracticeTestGroupType", () => _typeResolutionService.GetType(CourseUserPracticeTestGroupTypeName, true)); }
        }

        /// <summary>
        /// Parent type looked up when a practice test choice is inserted.
        /// </summary>
        public Type CourseUserPracticeTestQuestionType
        {
            get { return GetInstance<Type>("CourseUserPracticeTestQuestionType", () => _typeResolutionService.GetType(CourseUserPracticeTestQuestionTypeName, true)); }
        }

        public Type LearningPackageContentPageType
        {
            get { return GetInstance<Type>("LearningPackageContentPageType", () => _typeResolutionService.GetType(LearningPackageContentPageTypeName, true)); }
        }

        public Type PracticeTestChoiceType
        {
            get { return GetInstance<Type>("PracticeTestChoiceType", () => _typeResolutionService.GetType(PracticeTestChoiceTypeName, true)); }
        }

        public Type PracticeTestGroupType
        {
            get { return GetInstance<Type>("PracticeTestGroupType", () => _typeResolutionService.GetType(PracticeTestGroupTypeName, true)); }
        }

        public Type PracticeTestQuestionType
        {
            get { return GetInstance<Type>("PracticeTestQuestionType", () => _typeResolutionService.GetType(PracticeTestQuestionTypeName, true)); }
        }

        public Type QuestionGroupType
        {
            get { return GetInstance<Type>("QuestionGroupType", () => _typeResolutionService.GetType(QuestionGroupTypeName, true)); }
        }

        public Type TestGroupType
        {
            get { return GetInstance<Type>("TestGroupType", () => _typeResolutionService.GetType(TestGroupTypeName, true)); }
        }

        public Type CourseUserQuestionGroupType
        {
            get { return GetInstance<Type>("CourseUserQuestionGroupType", () => _typeResolutionService.GetType(CourseUserQuestionGroupTypeName, true)); }
        }

        #endregion
    }
}
