namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    #region

    using Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit.Interfaces;
    using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
    using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;
    using Zalrivel.Sitefinity.LMS.Data.Entities;
    using Zalrivel.Sitefinity.LMS.Data.Interfaces;

    #endregion

    /// <summary>
    /// The lifecycle factory.
    /// </summary>
    public class LifecycleFactory : ILifecycleFactory
    {
        /// <summary>
        /// The course user initializer.
        /// </summary>
        private readonly ICourseUserInitializer _courseUserInitializer;

        /// <summary>
        /// The login session.
        /// </summary>
        private readonly ILoginSession _loginSession;

        /// <summary>
        /// The repo factory.
        /// </summary>
        private readonly IRepositoryFactory _repoFactory;

        /// <summary>
        /// The section complete setter.
        /// </summary>
        private readonly ISectionCompleteSetter _sectionCompleteSetter;

        /// <summary>
        /// The subsection complete setter.
        /// </summary>
        private readonly ISubsectionCompleteSetter _subsectionCompleteSetter;

        /// <summary>
        /// The content page complete setter.
        /// </summary>
        private readonly IContentPageCompleteSetter _contentPageCompleteSetter;

        /// <summary>
        /// The test timer.
        /// </summary>
        private readonly ITestTimer _testTimer;

        /// <summary>
        /// The course finalizer.
        /// </summary>
        private readonly ICourseFinalizer _courseFinalizer;

        /// <summary>
        /// Initializes a new instance of the <see cref="LifecycleFactory" /> class.
        /// </summary>
        /// <param name="courseUserInitializer">
        /// The course user initializer.
        /// </param>
        /// <param name="loginSession">
        /// The login session.
        /// </param>
        /// <param name="repoFactory">
        /// The repository factory.
        /// </param>
        /// <param name="sectionCompleteSetter">
        /// The section complete setter.
        /// </param>
        /// <param name="subsectionCompleteSetter">
        /// The subsection complete setter.
        /// </param>
        /// <param name="contentPageCompleteSetter">
        /// The content page complete setter.
        /// </param>
        /// <param name="testTimer">
        /// The test timer.
        /// </param>
        /// <param name="courseFinalizer">
        /// The course finalizer.
        /// </param>
        public LifecycleFactory(
            ICourseUserInitializer courseUserInitializer,
            ILoginSession loginSession,
            IRepositoryFactory repoFactory,
            ISectionCompleteSetter sectionCompleteSetter,
            ISubsectionCompleteSetter subsectionCompleteSetter,
            IContentPageCompleteSetter contentPageCompleteSetter,
            ITestTimer testTimer,
            ICourseFinalizer courseFinalizer)
        {
            // Unlike the lifecycle types, this constructor does not check its arguments; a null
            // dependency only fails when a created object checks it or uses it.
            _courseUserInitializer = courseUserInitializer;
            _loginSession = loginSession;
            _repoFactory = repoFactory;
            _sectionCompleteSetter = sectionCompleteSetter;
            _subsectionCompleteSetter = subsectionCompleteSetter;
            _contentPageCompleteSetter = contentPageCompleteSetter;
            _testTimer = testTimer;
            _courseFinalizer = courseFinalizer;
        }

        /// <summary>
        /// Gets a lifecycle course object.
        /// </summary>
        /// <param name="course">
        /// The course.
        /// </param>
        /// <returns>
        /// The lifecycle course.
        /// </returns>
        public ILifecycleCourse GetLifecycleCourse(Course course)
        {
            // The factory passes itself into every object it builds, so sections, subsections,
            // tests and their children all share the same factory and repositories.
            return new LifecycleCourse(course, _loginSession, _courseUserInitializer, _repoFactory, this, _courseFinalizer);
        }

        /// <summary>
        /// Gets a lifecycle section object.
        /// </summary>
        /// <param name="courseUser">
        /// The course user.
        /// </param>
        /// <param name="section">
        /// The section.
        /// </param>
        /// <returns>
        /// The lifecycle section object.
        /// </returns>
        public ILifecycleSection GetLifecycleSection(CourseUser courseUser, CourseUserSection section)
        {
            // Each call creates a new wrapper object; nothing is cached here, so callers that need
            // a single instance must keep it themselves.
            return new LifecycleSection(courseUser, section, this, _repoFactory, _sectionCompleteSetter);
        }

        /// <summary>
        /// Gets a lifecycle subsection object.
        /// </summary>
        /// <param name="courseUser">
        /// The course user.
        /// </param>
        /// <param name="section">
        /// The section.
        /// </param>
        /// <param name="subsection">
        /// The subsection.
        /// </param>
        /// <returns>
        /// The lifecycle subsection.
        /// </returns>
        public ILifecycleSubsection GetLifecycleSubsection(CourseUser courseUser, CourseUserSection section, CourseUserSubsection subsection)
        {
            return new LifecycleSubsection(courseUser, section, subsection, _subsectionCompleteSetter, _repoFactory, this);
        }

        /// <summary>
        /// Gets a lifecycle content page object.
        /// </summary>
        /// <param name="courseUser">
        /// The course user.
        /// </param>
        /// <param name="section">
        /// The section.
        /// </param>
        /// <param name="subsection">
        /// The subsection.
        /// </param>
        /// <param name="contentPage">
        /// The content page.
        /// </param>
        /// <returns>
        /// The lifecycle content page.
        /// </returns>
        public ILifecycleContentPage GetLifecycleContentPage(CourseUser courseUser, CourseUserSection section, CourseUserSubsection subsection, CourseUserContentPage contentPage)
        {
            // Content pages receive only the completion setter and no factory, so the object tree
            // ends at this level.
            return new LifecycleContentPage(courseUser, section, subsection, contentPage, _contentPageCompleteSetter);
        }

        /// <summary>
        /// Gets the lifecycle practice test.
        /// </summary>
        /// <param name="subsection">
        /// The subsection.
        /// </param>
        /// <returns>
        /// The lifecycle practice test.
        /// </returns>
        public ILifecyclePracticeTest GetLifecyclePracticeTest(ILifecycleSubsection subsection)
        {
            return new LifecyclePracticeTest(subsection, _repoFactory, this);
        }

        /// <summary>
        /// Gets the lifecycle practice test group.
        /// </summary>
        /// <param name="test">
        /// The test.
        /// </param>
        /// <param name="group">
        /// The group.
        /// </param>
        /// <returns>
        /// The lifecycle practice test group.
        /// </returns>
        public ILifecyclePracticeTestGroup GetLifecyclePracticeTestGroup(ILifecyclePracticeTest test, CourseUserPracticeTestGroup group)
        {
            return new LifecyclePracticeTestGroup(test, group, _repoFactory, this);
        }

        /// <summary>
        /// Gets the lifecycle practice test question.
        /// </summary>
        /// <param name="group">
        /// The group.
        /// </param>
        /// <param name="question">
        /// The question.
        /// </param>
        /// <returns>
        /// The lifecycle practice test question.
        /// </returns>
        public ILifecyclePracticeTestQuestion GetLifecyclePracticeTestQuestion(ILifecyclePracticeTestGroup group, CourseUserPracticeTestQuestion question)
        {
            return new LifecyclePracticeTestQuestion(group, question, _repoFactory, this);
        }

        /// <summary>
        /// Gets the lifecycle practice test question choice.
        /// </summary>
        /// <param name="question">
        /// The question.
        /// </param>
        /// <param name="choice">
        /// The choice.
        /// </param>
        /// <returns>
        /// The lifecycle practice test question choice.
        /// </returns>
        public ILifecyclePracticeTestQuestionChoice GetLifecyclePracticeTestQuestionChoice(ILifecyclePracticeTestQuestion question, CourseUserPracticeTestChoice choice)
        {
            // Choices and multiple choice answers are leaves of the tree, built without repository
            // or factory.
            return new LifecyclePracticeTestQuestionChoice(question, choice);
        }

        /// <summary>
        /// Gets the lifecycle test.
        /// </summary>
        /// <param name="course">
        /// The course.
        /// </param>
        /// <returns>
        /// The lifecycle test.
        /// </returns>
        public ILifecycleTest GetLifecycleTest(ILifecycleCourse course)
        {
            // The shared test timer is handed to every final test this factory creates.
            return new LifecycleTest(course, _repoFactory, this, _testTimer);
        }

        /// <summary>
        /// Gets the lifecycle question group.
        /// </summary>
        /// <param name="test">
        /// The test.
        /// </param>
        /// <param name="questionGroup">
        /// The question group.
        /// </param>
        /// <returns>
        /// The lifecycle question group.
        /// </returns>
        public ILifecycleQuestionGroup GetLifecycleQuestionGroup(ILifecycleTest test, CourseUserQuestionGroup questionGroup)
        {
            return new LifecycleQuestionGroup(test, questionGroup, _repoFactory, this);
        }

        /// <summary>
        /// Gets the lifecycle question.
        /// </summary>
        /// <param name="questionGroup">
        /// The question group.
        /// </param>
        /// <param name="question">
        /// The question.
        /// </param>
        /// <returns>
        /// The lifecycle question.
        /// </returns>
        public ILifecycleQuestion GetLifecycleQuestion(ILifecycleQuestionGroup questionGroup, CourseUserQuestion question)
        {
            return new LifecycleQuestion(questionGroup, question, _repoFactory, this);
        }

        /// <summary>
        /// Gets the lifecycle multiple choice answer.
        /// </summary>
        /// <param name="question">
        /// The question.
        /// </param>
        /// <param name="answer">
        /// The answer.
        /// </param>
        /// <returns>
        /// The lifecycle multiple choice answer.
        /// </returns>
        public ILifecycleMultipleChoiceAnswer GetLifecycleMultipleChoiceAnswer(ILifecycleQuestion question, CourseUserMultipleChoiceAnswer answer)
        {
            return new LifecycleMultipleChoiceAnswer(question, answer);
        }
    }
}
