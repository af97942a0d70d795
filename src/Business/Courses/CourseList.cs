/*
 * Loads the courses shown in one course category list, optionally narrowed to those the logged-in
 * user has or has not registered for. GetFilters turns the category, the list type and the current
 * time into repository filter arguments. The Courses property queries with them once and keeps
 * only courses that have a learning package. It then sorts them by title, wraps each as a
 * lifecycle course and caches the result for later reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.RepoArgs;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class CourseList : ICourseList
    {
        private readonly Guid _categoryId;
        private readonly ILifecycleFactory _lifecycleFactory;
        private readonly IRepositoryFactory _repositoryFactory;
        private readonly CourseListTypes _listType;
        private readonly ILoginSession _loginSession;
        private IList<ILifecycleCourse> _courses;

        /// <summary>
        /// Registered and unregistered lists need a logged-in session, which ValidateListType
        /// checks at construction. The user id itself is read only when Courses is first accessed.
        /// </summary>
        public CourseList(Guid categoryId, CourseListTypes listType, IRepositoryFactory repositoryFactory, ILoginSession loginSession, ILifecycleFactory lifecycleFactory)
        {
            _loginSession = loginSession ?? throw new ArgumentNullException(nameof(loginSession));
            _lifecycleFactory = lifecycleFactory ?? throw new ArgumentNullException(nameof(lifecycleFactory));
            _repositoryFactory = repositoryFactory ?? throw new ArgumentNullException(nameof(repositoryFactory));
            _listType = listType;
            _categoryId = categoryId;

            this.ValidateListType();
        }

        public IList<ILifecycleCourse> Courses
        {
            get
            {
                if (_courses == null)
                {
                    var filterArgs = this.GetFilters();

                    // The learning package check runs one FindByCourseId lookup for each course
                    // the first query returns.
                    var items = _repositoryFactory.CourseRepository.GetCourses(filterArgs)
                        .Where(x => _repositoryFactory.LearningPackageRepository.FindByCourseId(x.MasterId) != null)
                        .OrderBy(x => x.Title)
                        .ToList();

                    _courses = items.Select(x => _lifecycleFactory.GetLifecycleCourse(x)).ToList();
                }

                return _courses;
            }
        }

        private CourseRepoArgs GetFilters()
        {
            var filterArgs = new CourseRepoArgs();
            filterArgs.CategoryId = this._categoryId;
            filterArgs.CourseUsersDoesntExceedMax = true;
            // The release and termination dates are bounded by the current time at the first
            // Courses read, not at the time the list was built.
            filterArgs.MaxReleaseDate = DateTime.Now;
            filterArgs.MinTerminationDate = DateTime.Now;

            // Any other list type adds no user filter, so every matching course in the category is
            // listed.
            switch (this._listType)
            {
                case CourseListTypes.RegisteredCourses:
                    filterArgs.RegisteredUserId = _loginSession.CurrentUserId;
                    break;

                case CourseListTypes.UnregisteredCourses:
                    filterArgs.NotSignedUpUserId = _loginSession.CurrentUserId;
                    break;
            }

            return filterArgs;
        }

        private void ValidateListType()
        {
            if ((this._listType == CourseListTypes.RegisteredCourses || this._listType == CourseListTypes.UnregisteredCourses) && !this._loginSession.IsLoggedIn)
            {
                throw new ArgumentException("A user must be logged in for the RegisteredCourses list type");
            }
        }
    }
}
