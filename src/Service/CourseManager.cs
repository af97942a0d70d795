using System;
using System.Collections.Generic;
using System.IO;
using Zalrivel.Sitefinity.LMS.Business.Courses;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.LMS.Service.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Service
{
    /// <summary>
    /// A facade over the course services. Every method hands off to one collaborator, so the
    /// behaviour lives in those services and not here.
    /// </summary>
    public class CourseManager : ICourseManager
    {
        private readonly IDirectionalNavigationCalculator _directionalNavCalculator;
        private readonly IDisplayContentLoader _displayContentLoader;
        private readonly ILifecycleFactory _lifecycleFactory;
        private readonly ILoginSession _loginSession;
        private readonly INavTreeBuilder _navTreeBuilder;
        private readonly ITargetLoader _targetLoader;
        private readonly IPracticeTestAnswerSaver _practiceTestAnswerSaver;
        private readonly ITestGroupAnswerSaver _testGroupAnswerSaver;
        private readonly ITestResultProcessor _testResultProcessor;
        private readonly IIncompleteAddressFinder _incompleteAddressFinder;
        private readonly ITestResetter _testResetter;
        private readonly ICertificateBuilder _certificateBuilder;
        private readonly ICourseListFactory _courseListFactory;
        private readonly IRepositoryFactory _repositoryFactory;

        public CourseManager(
            ILoginSession loginSession,
            ILifecycleFactory lifecycleFactory,
            INavTreeBuilder navTreeBuilder,
            IDisplayContentLoader displayContentLoader,
            IDirectionalNavigationCalculator directionalNavCalculator,
            ITargetLoader targetLoader,
            IPracticeTestAnswerSaver practiceTestAnswerSaver,
            ITestGroupAnswerSaver testGroupAnswerSaver,
            ITestResultProcessor testResultProcessor,
            IIncompleteAddressFinder incompleteAddressFinder,
            ITestResetter testResetter,
            ICertificateBuilder certificateBuilder,
            ICourseListFactory courseListFactory,
            IRepositoryFactory repositoryFactory)
        {
            // Every dependency is checked here so that a wiring mistake fails when the object is
            // built, not halfway through a request.
            _loginSession = loginSession ?? throw new ArgumentNullException("loginSession");
            _lifecycleFactory = lifecycleFactory ?? throw new ArgumentNullException("lifecycleFactory");
            _navTreeBuilder = navTreeBuilder ?? throw new ArgumentNullException("navTreeBuilder");
            _displayContentLoader = displayContentLoader ?? throw new ArgumentNullException("displayContentLoader");
            _directionalNavCalculator = directionalNavCalculator ?? throw new ArgumentNullException("directionalNavCalculator");
            _targetLoader = targetLoader ?? throw new ArgumentNullException("targetLoader");
            _practiceTestAnswerSaver = practiceTestAnswerSaver ?? throw new ArgumentNullException("practiceTestAnswerSaver");
            _testGroupAnswerSaver = testGroupAnswerSaver ?? throw new ArgumentNullException("testGroupAnswerSaver");
            _testResultProcessor = testResultProcessor ?? throw new ArgumentNullException("testResultProcessor");
            _incompleteAddressFinder = incompleteAddressFinder ?? throw new ArgumentNullException("incompleteAddressFinder");
            _testResetter = testResetter ?? throw new ArgumentNullException("testResetter");
            _certificateBuilder = certificateBuilder ?? throw new ArgumentNullException("certificateBuilder");
            _courseListFactory = courseListFactory ?? throw new ArgumentNullException("courseListFactory");
            _repositoryFactory = repositoryFactory ?? throw new ArgumentNullException("repositoryFactory");
        }

        /// <summary>
        /// Gets the course list for the specified category.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="type">The course list type.</param>
        public ICourseList GetCourseList(Guid categoryId, CourseListTypes type)
        {
            return _courseListFactory.CreateCourseList(categoryId, type);
        }

        /// <summary>
        /// Gets the course with the specified id.
        /// </summary>
        /// <param name="courseId">The course id.</param>
        public ILifecycleCourse GetCourse(Guid courseId)
        {
            // The id is looked up in the course repository. An unknown id gives null instead of an
            // exception, so callers must check the result.
            var entity = _repositoryFactory.CourseRepository.FindById(courseId);

            // The entity is wrapped by the lifecycle factory only when it exists.
            return (entity == null) ? null : _lifecycleFactory.GetLifecycleCourse(entity);
        }

        /// <summary>
        /// Gets the display content.
        /// </summary>
        /// <param name="course">The course.</param>
        /// <param name="cuSectionId">The cu section id.</param>
        /// <param name="cuSubsectionId">The cu subsection id.</param>
        /// <param name="cuContentPageId">The cu content page id.</param>
        /// <returns></returns>
        public DisplayContent GetDisplayContent(ILifecycleCourse course, Guid? cuSectionId, Guid? cuSubsectionId,
            Guid? cuContentPageId)
        {
            // Any of the three ids may be null; the loader decides how missing levels are
            // resolved.
            return _displayContentLoader.GetDisplayContent(course, cuSectionId, cuSubsectionId, cuContentPageId);
        }

        /// <summary>
        /// Gets the nav tree.
        /// </summary>
        /// <param name="course">The course.</param>
        public NavTreeItem GetNavTree(ILifecycleCourse course)
        {
            return _navTreeBuilder.GetNavTree(course);
        }

        /// <summary>
        /// Gets the directional navigation.
        /// </summary>
        /// <param name="course">The course.</param>
        /// <param name="cuSectionId">The cu section id.</param>
        /// <param name="cuSubsectionId">The cu subsection id.</param>
        /// <param name="cuContentPageId">The cu content page id.</param>
        public DirectionalNavigationItem GetDirectionalNavigation(ILifecycleCourse course, Guid? cuSectionId,
            Guid? cuSubsectionId, Guid? cuContentPageId)
        {
            // The ids describe the current position, and the calculator works out previous and
            // next from it.
            return _directionalNavCalculator.BuildNav(course, cuSectionId, cuSubsectionId, cuContentPageId);
        }

        /// <summary>
        /// Gets the lifecycle section.
        /// </summary>
        /// <param name="course">The course.</param>
        /// <param name="cuSectionId">The cu section id.</param>
        public ILifecycleSection GetLifecycleSection(ILifecycleCourse course, Guid cuSectionId)
        {
            return _targetLoader.FindSection(course, cuSectionId);
        }

        /// <summary>
        /// Gets the lifecycle subsection.
        /// </summary>
        /// <param name="course">The course.</param>
        /// <param name="cuSectionId">The cu section id.</param>
        /// <param name="cuSubsectionId">The cu subsection id.</param>
        public ILifecycleSubsection GetLifecycleSubsection(ILifecycleCourse course, Guid cuSectionId, Guid cuSubsectionId)
        {
            return _targetLoader.FindSubsection(course, cuSectionId, cuSubsectionId);
        }

        /// <summary>
        /// Gets the lifecycle content page.
        /// </summary>
        /// <param name="course">The course.</param>
        /// <param name="cuSectionId">The cu section id.</param>
        /// <param name="cuSubsectionId">The cu subsection id.</param>
        /// <param name="cuContentPageId">The cu content page id.</param>
        public ILifecycleContentPage GetLifecycleContentPage(ILifecycleCourse course, Guid cuSectionId, Guid cuSubsectionId,
            Guid cuContentPageId)
        {
            return _targetLoader.FindContentPage(course, cuSectionId, cuSubsectionId, cuContentPageId);
        }

        /// <summary>
        /// Saves the practice test answers.
        /// </summary>
        /// <param name="group">The test.</param>
        /// <param name="selectedCourseUserPracticeTestChoiceMasterIds">The selected course user practice test choice master ids.</param>
        public void SavePracticeTestAnswers(ILifecyclePracticeTestGroup group, IList<Guid> selectedCourseUserPracticeTestChoiceMasterIds)
        {
            // The ids are choice master ids, not course-user ids. An empty list is passed to the
            // saver unchanged.
            _practiceTestAnswerSaver.UpdateAnswers(group, selectedCourseUserPracticeTestChoiceMasterIds);
        }

        /// <summary>
        /// Saves the test answers.
        /// </summary>
        /// <param name="group">The test.</param>
        /// <param name="selectedCourseUserMCAnswerIds">The selected course user MC answer ids.</param>
        /// <param name="freeTextAnswers">The free text answers.</param>
        public void SaveTestAnswers(ILifecycleQuestionGroup group, IList<Guid> selectedCourseUserMCAnswerIds,
            IList<FreeTextAnswer> freeTextAnswers)
        {
            // Multiple-choice selections and free-text answers are saved together for one question
            // group.
            _testGroupAnswerSaver.SaveAnswers(group, selectedCourseUserMCAnswerIds, freeTextAnswers);
        }

        /// <summary>
        /// Processes the test results.
        /// </summary>
        /// <param name="course">The course.</param>
        public void ProcessTestResults(ILifecycleCourse course)
        {
            // Scores the course's test. It should run after the answers have been saved.
            _testResultProcessor.ProcessTestResults(course);
        }

        /// <summary>
        /// Finds the first incomplete address.
        /// Returns null if all elements are complete.
        /// </summary>
        /// <param name="course">The course.</param>
        public CourseAddress FindFirstIncompleteAddress(ILifecycleCourse course)
        {
            // A null result means every element is complete, which callers can treat as permission
            // to finish.
            return _incompleteAddressFinder.FindFirstIncomplete(course);
        }

        /// <summary>
        /// Resets the test.
        /// </summary>
        /// <param name="course">The course.</param>
        public void ResetTest(ILifecycleCourse course)
        {
            // The reset is delegated entirely to the resetter, including which data gets cleared.
            _testResetter.ResetTest(course);
        }

        /// <summary>
        /// Gets the certificate stream.
        /// </summary>
        /// <param name="course">The course.</param>
        public MemoryStream GetCertificateStream(ILifecycleCourse course)
        {
            // The caller owns the returned stream and must dispose it.
            return _certificateBuilder.GetCertificate(course);
        }

        /// <summary>
        /// Determines whether the specified course user has a certificate.
        /// </summary>
        /// <param name="courseUserId">The course user id.</param>
        public bool HasCertificateDocument(Guid courseUserId)
        {
            // Only checks whether a document exists; the certificate content is never loaded for
            // this check.
            var document = _repositoryFactory.CourseUserRepository.GetCertificateDocument(courseUserId);

            return (document != null);
        }
    }
}
