namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit.Interfaces;
    using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
    using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;
    using Zalrivel.Sitefinity.LMS.Data;
    using Zalrivel.Sitefinity.LMS.Data.Entities;
    using Zalrivel.Sitefinity.LMS.Data.Interfaces;
    using Zalrivel.Sitefinity.Utils.Exceptions;

    using Telerik.Sitefinity.Libraries.Model;

    #endregion

    /// <summary>
    /// Model that uses a course objects lifecycle.
    /// </summary>
    public class LifecycleCourse : ILifecycleCourse
    {
        /// <summary>
        /// The course.
        /// </summary>
        private readonly Course _course;

        /// <summary>
        /// The course user initializer.
        /// </summary>
        private readonly ICourseUserInitializer _courseUserInitializer;

        /// <summary>
        /// The login session.
        /// </summary>
        private readonly ILoginSession _loginSession;

        /// <summary>
        /// The repository factory.
        /// </summary>
        private readonly IRepositoryFactory _repoFactory;

        /// <summary>
        /// The lifecycle factory
        /// </summary>
        private readonly ILifecycleFactory _lifecycleFactory;

        /// <summary>
        /// The Course Finalizer
        /// </summary>
        private readonly ICourseFinalizer _courseFinalizer;

        /// <summary>
        /// The course user.
        /// </summary>
        private CourseUser _courseUser;

        /// <summary>
        /// The header image.
        /// </summary>
        private Image _headerImage;

        /// <summary>
        /// The total completed sections.
        /// </summary>
        private int? _totalCompletedSections;

        /// <summary>
        /// The total completed subsections.
        /// </summary>
        private int? _totalCompletedSubsections;

        /// <summary>
        /// The total sections.
        /// </summary>
        private int? _totalSections;

        /// <summary>
        /// The total subsections.
        /// </summary>
        private int? _totalSubsections;

        /// <summary>
        /// The total content pages.
        /// </summary>
        private int? _totalContentPages;

        /// <summary>
        /// The total completed content pages.
        /// </summary>
        private int? _totalCompletedContentPages;

        /// <summary>
        /// The sections.
        /// </summary>
        private IList<ILifecycleSection> _sections;

        /// <summary>
        /// The test.
        /// </summary>
        private ILifecycleTest _test;

        /// <summary>
        /// The course user id.
        /// </summary>
        private Guid? _courseUserId;

        /// <summary>
        /// Initializes a new instance of the <see cref="LifecycleCourse" /> class.
        /// </summary>
        /// <param name="course">
        /// The course.
        /// </param>
        /// <param name="loginSession">
        /// The login session.
        /// </param>
        /// <param name="courseUserInitializer">
        /// The course User Initializer.
        /// </param>
        /// <param name="repoFactory">
        /// The repository Factory.
        /// </param>
        /// <param name="lifecycleFactory">
        /// The Lifecycle Factory.
        /// </param>
        /// <param name="courseFinalizer">
        /// The Course Finalizer.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// </exception>
        public LifecycleCourse(Course course, ILoginSession loginSession, ICourseUserInitializer courseUserInitializer, IRepositoryFactory repoFactory, ILifecycleFactory lifecycleFactory, ICourseFinalizer courseFinalizer)
        {
            if (course == null)
            {
                throw new ArgumentNullException("course");
            }

            if (loginSession == null)
            {
                throw new ArgumentNullException("loginSession");
            }

            if (courseUserInitializer == null)
            {
                throw new ArgumentNullException("courseUserInitializer");
            }

            if (repoFactory == null)
            {
                throw new ArgumentNullException("repoFactory");
            }

            if (lifecycleFactory == null)
            {
                throw new ArgumentNullException("lifecycleFactory");
            }

            if (courseFinalizer == null)
            {
                throw new ArgumentNullException("courseFinalizer");
            }

            _course = course;
            _loginSession = loginSession;
            _courseUserInitializer = courseUserInitializer;
            _repoFactory = repoFactory;
            _lifecycleFactory = lifecycleFactory;
            _courseFinalizer = courseFinalizer;
        }

        /// <summary>
        /// Changes the course user that this object works with.
        /// </summary>
        /// <param name="courseUserId">
        /// The course user id.
        /// </param>
        public void ChangeCourseUser(Guid? courseUserId)
        {
            // Switching user drops every cached count, the section list and the test, because each
            // was loaded for the previous course user; a cached value kept here would report
            // another learner's progress.
            _courseUserId = courseUserId;
            _courseUser = null;
            _totalCompletedContentPages = null;
            _totalCompletedSections = null;
            _totalCompletedSubsections = null;
            _totalSections = null;
            _totalSubsections = null;
            _totalContentPages = null;
            _sections = null;
            _test = null;
        }

        /// <summary>
        /// Gets the course user.
        /// </summary>
        /// <value> The course user. </value>
        public virtual CourseUser CourseUser
        {
            get
            {
                // With no explicit course user id and nobody logged in there is no key to look up,
                // so null is returned and every count below falls back to 0.
                if (!_courseUserId.HasValue && !_loginSession.IsLoggedIn)
                {
                    return null;
                }

                // The lookup result is cached, but a null result is not, so an unregistered user
                // causes a repository query on every access.
                if (_courseUser == null)
                {
                    // An explicit id set through ChangeCourseUser takes priority over the
                    // logged-in user, so another learner's record can be viewed without signing in
                    // as them.
                    if (_courseUserId.HasValue)
                    {
                        _courseUser = _repoFactory.CourseUserRepository.FindById(_courseUserId.Value);
                    }
                    else
                    {
                        _courseUser = _repoFactory.CourseUserRepository.FindByCourseIdAndRegisteredUserId(_course.MasterId, _loginSession.CurrentUserId);
                    }
                }

                return _courseUser;
            }
        }

        /// <summary>
        /// Gets the total sections.
        /// </summary>
        /// <value> The total sections. </value>
        public virtual int TotalSections
        {
            get
            {
                if (CourseUser == null)
                {
                    return 0;
                }

                // The count is read once and then cached until ChangeCourseUser clears it; work
                // completed later through this same instance is not reflected.
                if (!_totalSections.HasValue)
                {
                    _totalSections = _repoFactory.CourseUserSectionRepository.GetCountForCourseUser(CourseUser.MasterId, false);
                }

                return _totalSections.Value;
            }
        }

        /// <summary>
        /// Gets the total subsections.
        /// </summary>
        /// <value> The total subsections. </value>
        public virtual int TotalSubsections
        {
            get
            {
                if (CourseUser == null)
                {
                    return 0;
                }

                if (!_totalSubsections.HasValue)
                {
                    _totalSubsections = _repoFactory.CourseUserSubsectionRepository.GetCountForCourseUser(CourseUser.MasterId, false);
                }

                return _totalSubsections.Value;
            }
        }

        /// <summary>
        /// Gets the total content pages.
        /// </summary>
        /// <value> The total content pages. </value>
        public virtual int TotalContentPages
        {
            get
            {
                if (CourseUser == null)
                {
                    return 0;
                }

                if (!_totalContentPages.HasValue)
                {
                    _totalContentPages = _repoFactory.CourseUserContentPageRepository.GetCountForCourseUser(CourseUser.MasterId, false);
                }

                return _totalContentPages.Value;
            }
        }

        /// <summary>
        /// Gets the total sections, subsections and content pages.
        /// </summary>
        /// <value> The total sections, subsections and content pages. </value>
        public virtual int TotalSectionsSubsectionsAndContentPages
        {
            get
            {
                // The denominator for PercentComplete counts sections, subsections and content
                // pages alike, so a section weighs the same as a single page.
                return TotalSections + TotalSubsections + TotalContentPages;
            }
        }

        /// <summary>
        /// Gets the total completed content pages.
        /// </summary>
        /// <value> The total completed content pages. </value>
        public virtual int TotalCompletedContentPages
        {
            get
            {
                if (CourseUser == null)
                {
                    return 0;
                }

                // The second argument true asks the repository for completed items only, while
                // false in the total properties counts all items.
                if (!_totalCompletedContentPages.HasValue)
                {
                    _totalCompletedContentPages = _repoFactory.CourseUserContentPageRepository.GetCountForCourseUser(CourseUser.MasterId, true);
                }

                return _totalCompletedContentPages.Value;
            }
        }

        /// <summary>
        /// Gets the total completed sections, subsections and content pages.
        /// </summary>
        /// <value> The total completed sections, subsections and content pages. </value>
        public virtual int TotalCompletedSectionsSubsectionsAndContentPages
        {
            get
            {
                return TotalCompletedSections + TotalCompletedSubsections + TotalCompletedContentPages;
            }
        }

        /// <summary>
        /// Gets the total completed sections.
        /// </summary>
        /// <value> The total completed sections. </value>
        public virtual int TotalCompletedSections
        {
            get
            {
                if (CourseUser == null)
                {
                    return 0;
                }

                if (!_totalCompletedSections.HasValue)
                {
                    _totalCompletedSections = _repoFactory.CourseUserSectionRepository.GetCountForCourseUser(CourseUser.MasterId, true);
                }

                return _totalCompletedSections.Value;
            }
        }

        /// <summary>
        /// Gets the total completed subsections.
        /// </summary>
        /// <value> The total completed subsections. </value>
        public virtual int TotalCompletedSubsections
        {
            get
            {
                if (CourseUser == null)
                {
                    return 0;
                }

                if (!_totalCompletedSubsections.HasValue)
                {
                    _totalCompletedSubsections = _repoFactory.CourseUserSubsectionRepository.GetCountForCourseUser(CourseUser.MasterId, true);
                }

                return _totalCompletedSubsections.Value;
            }
        }

        /// <summary>
        /// Gets the percent complete.
        /// </summary>
        /// <value> The percent complete. </value>
        public virtual int PercentComplete
        {
            get
            {
                // Guards the division below; with no course user or an empty course this returns 0
                // instead of dividing by zero.
                if (TotalSectionsSubsectionsAndContentPages <= 0)
                {
                    return 0;
                }

                // Rounds up, so any progress shows as at least 1 percent. For example, 1 completed
                // of 3 gives 33.33, reported as 34, and 2 of 3 gives 66.67, reported as 67.
                return Convert.ToInt32(Math.Ceiling(TotalCompletedSectionsSubsectionsAndContentPages / (decimal)TotalSectionsSubsectionsAndContentPages * 100));
            }
        }

        /// <summary>
        /// Gets the course.
        /// </summary>
        /// <value> The course. </value>
        public virtual Course Course
        {
            get
            {
                return _course;
            }
        }

        /// <summary>
        /// Gets a value indicating whether is registered.
        /// </summary>
        /// <value> The is registered. </value>
        public virtual bool IsRegistered
        {
            get
            {
                // Unlike CourseUser, this checks the login first, so a course user chosen through
                // ChangeCourseUser does not count as registered when nobody is logged in.
                if (!_loginSession.IsLoggedIn)
                {
                    return false;
                }

                return CourseUser != null;
            }
        }

        /// <summary>
        /// Starts the course.
        /// </summary>
        /// <exception cref="ValidationException">
        /// throw a validation exception if the user is not logged in or if the user is already registered.
        /// </exception>
        public virtual void StartCourse()
        {
            // Both checks run before the initializer so that course user records are never created
            // twice for the same learner.
            if (!_loginSession.IsLoggedIn)
            {
                throw new ValidationException("A course can not be started with no logged in user.");
            }

            if (IsRegistered)
            {
                throw new ValidationException("The user is already registered for this course.");
            }

            // create all of the course user objects.
            _courseUserInitializer.Initialize(_course, _loginSession.CurrentUserId);
        }

        /// <summary>
        /// Gets the header image.
        /// </summary>
        /// <value> The header image. </value>
        public virtual Image HeaderImage
        {
            get
            {
                if (_headerImage == null)
                {
                    _headerImage = _repoFactory.CourseRepository.GetHeaderImage(_course.MasterId);
                }

                return _headerImage;
            }
        }

        /// <summary>
        /// Gets the sections.
        /// </summary>
        /// <value> The sections. </value>
        public virtual IList<ILifecycleSection> Sections
        {
            get
            {
                // CourseUser is read without a null check, so this property requires a resolved
                // course user. The list is cached and ordered by Section.Order, and
                // SetCurrentSection's neighbour lookup depends on that order.
                if (_sections == null)
                {
                    IList<CourseUserSection> sections = _repoFactory.CourseUserSectionRepository.FindByCourseUserId(CourseUser.MasterId);

                    // order sections by their order property.
                    _sections = sections.Select(x => _lifecycleFactory.GetLifecycleSection(_courseUser, x)).OrderBy(x => x.Section.Order).ToList();
                }

                return _sections;
            }
        }

        /// <summary>
        /// Gets the next section.
        /// </summary>
        /// <value>
        /// The next section.
        /// </value>
        public virtual ILifecycleSection NextSection { get; private set; }

        /// <summary>
        /// Gets the previous section.
        /// </summary>
        /// <value>
        /// The previous section.
        /// </value>
        public virtual ILifecycleSection PreviousSection { get; private set; }

        /// <summary>
        /// Gets the current section.
        /// </summary>
        /// <value>
        /// The current section.
        /// </value>
        public virtual ILifecycleSection CurrentSection { get; private set; }

        /// <summary>
        /// Gets the test.
        /// </summary>
        /// <value>
        /// The test.
        /// </value>
        public ILifecycleTest Test
        {
            get
            {
                if (_test == null)
                {
                    // The factory receives this instance, so the test is built against this
                    // course's current course user.
                    _test = _lifecycleFactory.GetLifecycleTest(this);
                }

                return _test;
            }
        }

        /// <summary>
        /// Gets a value indicating whether is the course ended.
        /// </summary>
        /// <value>
        /// The is the course ended? .
        /// </value>
        public bool IsEnded
        {
            get
            {
                // A course counts as ended only once CourseEnded holds a value; the property
                // requires a resolved course user.
                return CourseUser.CourseEnded.HasValue;
            }
        }

        /// <summary>
        /// Sets the current section.
        /// </summary>
        /// <param name="courseUserSectionId">
        /// The course user section id.
        /// </param>
        /// <exception cref="ArgumentException">
        /// throw an argument exception if the user section id does not exist.
        /// </exception>
        public virtual void SetCurrentSection(Guid courseUserSectionId)
        {
            int currentIndex = -1;
            // Matches on the section's MasterId, so the argument must be a course user section id,
            // not an id of the underlying course section.
            for (int i = 0; i < Sections.Count; i++)
            {
                ILifecycleSection section = Sections[i];
                if (section.Section.MasterId == courseUserSectionId)
                {
                    currentIndex = i;
                    CurrentSection = section;
                    break;
                }
            }

            // CurrentSection is assigned only on a match, so a failed lookup leaves the previous
            // CurrentSection, NextSection and PreviousSection unchanged.
            if (currentIndex == -1)
            {
                throw new ArgumentException("The specified section does not exist for this course.");
            }

            SetNextSection(currentIndex);
            SetPreviousSection(currentIndex);
        }

        /// <summary>
        /// Sets the previous section.
        /// </summary>
        /// <param name="currentIndex">
        /// The current index.
        /// </param>
        private void SetPreviousSection(int currentIndex)
        {
            int previousSectionIndex = currentIndex - 1;

            // At the first section there is no predecessor, so PreviousSection becomes null.
            if (previousSectionIndex >= 0)
            {
                PreviousSection = Sections[previousSectionIndex];
            }
            else
            {
                PreviousSection = null;
            }
        }

        /// <summary>
        /// Sets the next section.
        /// </summary>
        /// <param name="currentIndex">
        /// The current index.
        /// </param>
        private void SetNextSection(int currentIndex)
        {
            int nextSectionIndex = currentIndex + 1;

            // At the last section there is no successor, so NextSection becomes null.
            if (nextSectionIndex < Sections.Count)
            {
                NextSection = Sections[nextSectionIndex];
            }
            else
            {
                NextSection = null;
            }
        }

        /// <summary>
        /// Ends the course.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// </exception>
        public void EndCourse()
        {
            if (IsEnded)
            {
                throw new InvalidOperationException("The course is already ended.");
            }

            // The timestamp uses local server time, and it is persisted right away through Update
            // and SaveChanges.
            CourseUser.CourseEnded = DateTime.Now;
            _repoFactory.CourseUserRepository.Update(CourseUser);
            _repoFactory.SaveChanges();
        }

        /// <summary>
        /// Finalize the user's Course
        /// </summary>
        public void DoFinalize(string downloadCertificateUrl)
        {
            // All finalization work, including use of the certificate link, is delegated to the
            // injected finalizer.
            _courseFinalizer.FinalizeCourse(this, downloadCertificateUrl);
        }
    }
}
