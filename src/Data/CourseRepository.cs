/*
 * Reads LMS course content and filters it for listing. GetCourses narrows the query to live,
 * visible courses, applies the date limits in memory, and then runs the post filters. Those
 * filters share a dictionary of each course's live, visible course user children, which is filled
 * before any filter runs and emptied afterwards, even on failure. FindById, GetHeaderImage and
 * GetCertificateDocument each fetch one course, its header image or its certificate document by
 * master id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.RepoArgs;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using Telerik.Sitefinity.DynamicModules.Model;
using Telerik.Sitefinity.GenericContent.Model;
using Telerik.Sitefinity.Libraries.Model;
using Telerik.Sitefinity.Model;
using Telerik.Sitefinity.RelatedData;

namespace Zalrivel.Sitefinity.LMS.Data
{
    public class CourseRepository : Repository<Course>, ICourseRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public CourseRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper dynamicModuleManager, IFactoryContainer factories)
            : base(dynamicModuleManager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        #region Properties

        /// <summary>
        /// Keyed by the course's OriginalContentId, each entry holds that course's live, visible
        /// course user items. The dictionary is instance state and holds entries only during one
        /// ApplyPostFilters call.
        /// </summary>
        private readonly IDictionary<Guid, IList<DynamicContent>> _courseUsersCache = new Dictionary<Guid, IList<DynamicContent>>();

        #endregion

        #region Implementation of Repository<Course>

        public override Type Type
        { 
            get { return _contentTypes.CourseType; }
        }

        /// <summary>
        /// Live, visible courses of the category (courses are children of their category), within
        /// their release and termination dates, then narrowed by the post filters. A null
        /// argument value leaves that filter off, and so does a null date on the course.
        /// </summary>
        public IList<Course> GetCourses(CourseRepoArgs args)
        {
            var query = Data.Where(x => x.Status == ContentLifecycleStatus.Live && x.Visible);

            if (args.CategoryId.HasValue)
            {
                // Copied to a local so the query expression captures a plain Guid rather than
                // reading args inside the expression.
                var categoryId = args.CategoryId.Value;
                query = query.Where(x => x.SystemParentId == categoryId);
            }

            // The date fields are read in memory, because GetValue does not translate to a query.
            IEnumerable<DynamicContent> items = query.ToList();

            if (args.MaxReleaseDate.HasValue)
            {
                var maxReleaseDate = args.MaxReleaseDate.Value;
                // These Where calls are deferred and only run when items.ToList() is called before
                // the post filters. The limits were copied into locals so each lambda keeps the
                // value taken here.
                items = items.Where(x =>
                {
                    var releaseDate = x.GetValue<DateTime?>("ReleaseDate");
                    // Example: with MaxReleaseDate set, a course whose ReleaseDate is later is
                    // dropped. One released on or before it stays, and so does one with no
                    // ReleaseDate.
                    return !releaseDate.HasValue || releaseDate.Value <= maxReleaseDate;
                });
            }

            if (args.MinTerminationDate.HasValue)
            {
                var minTerminationDate = args.MinTerminationDate.Value;
                items = items.Where(x =>
                {
                    var terminationDate = x.GetValue<DateTime?>("TerminationDate");
                    return !terminationDate.HasValue || terminationDate.Value >= minTerminationDate;
                });
            }

            var list = ApplyPostFilters(items.ToList(), args);

            return _factories.CourseFactory.BuildList(list);
        }

        public Course FindById(Guid courseId)
        {
            // courseId is matched against OriginalContentId, so it is the master id. Only the live
            // version matches, and FirstOrDefault gives null when none is live and visible.
            var query = Data.Where(x => x.OriginalContentId == courseId && x.Status == ContentLifecycleStatus.Live && x.Visible);
            return _factories.CourseFactory.BuildList(query).FirstOrDefault();
        }

        public Image GetHeaderImage(Guid courseId)
        {
            var item = DynamicModuleManager.GetDataItemMaster(_contentTypes.CourseType, courseId, true);
            // Null when no master item is found or when the course has no related HeaderImage;
            // only the first related image is returned.
            return item == null ? null : item.GetRelatedItems<Image>("HeaderImage").FirstOrDefault();
        }

        public Document GetCertificateDocument(Guid courseId)
        {
            var item = DynamicModuleManager.GetWrappedDataItem(Type, courseId);

            // Unlike GetHeaderImage, a missing course throws here, while a course with no
            // CertificatePdf still returns null.
            if (item == null)
                throw new NullReferenceException("No course content found with master id = " + courseId);

            return item.GetRelatedItems<Document>("CertificatePdf").FirstOrDefault();
        }

        #endregion

        #region Course post filters

        private IList<DynamicContent> ApplyPostFilters(IList<DynamicContent> list, CourseRepoArgs args)
        {
            // Must run first: every filter indexes the dictionary by course id and would throw
            // KeyNotFoundException for a course that was not loaded.
            LoadCourseUsersCache(list);

            try
            {
                // Each filter returns a new list of the courses it keeps, so later filters see
                // only the survivors. With RegisteredUserId and NotSignedUpUserId both set to the
                // same user, no course passes both.
                list = ApplyCourseUsersDoesntExceedMaxFilter(list, args.CourseUsersDoesntExceedMax);
                list = ApplyRegisteredUserIdFilter(list, args.RegisteredUserId);
                list = ApplyNotSignedUpUserIdFilter(list, args.NotSignedUpUserId);
            }
            finally
            {
                // Clearing in finally stops the next call's Add from failing on leftover keys,
                // even when a filter throws.
                _courseUsersCache.Clear();
            }

            return list;
        }

        private IList<DynamicContent> ApplyCourseUsersDoesntExceedMaxFilter(IList<DynamicContent> courseList, bool courseUsersDoesntExceedMax)
        {
            if (!courseUsersDoesntExceedMax)
                return courseList;

            var listFiltered = new List<DynamicContent>();

            foreach (var course in courseList)
            {
                // count user course content to see if we've exceeded the max capacity
                var userCourseList = _courseUsersCache[course.OriginalContentId];

                // Convert.ToInt32 on a decimal rounds to the nearest integer, and halves go to the
                // even one, so 2.5 becomes 2.
                var maxUsers = Convert.ToInt32(course.GetValue<decimal>("MaxUsersThatCanTakeTest"));
                // A cap of zero or less means no limit. Example: with a cap of 10, a course with 9
                // course users is kept and one with 10 or more is dropped.
                if (maxUsers <= 0 || userCourseList.Count < maxUsers)
                    listFiltered.Add(course);
            }

            return listFiltered;
        }

        private IList<DynamicContent> ApplyNotSignedUpUserIdFilter(IList<DynamicContent> courseList, Guid? notSignedUpUserId)
        {
            if (!notSignedUpUserId.HasValue)
                return courseList;

            var listFiltered = new List<DynamicContent>();

            foreach (var course in courseList)
            {
                // get user course contents for the user
                var courseUsers = _courseUsersCache[course.OriginalContentId];
                // The course is kept only if none of its course users has a UserId equal to the
                // given id.
                var courseUserList = courseUsers.Where(x => x.GetValue<Guid>("UserId") == notSignedUpUserId.Value).ToList();

                // filter for not signed up user
                if (!courseUserList.Any())
                    listFiltered.Add(course);
            }

            return listFiltered;
        }

        private IList<DynamicContent> ApplyRegisteredUserIdFilter(IList<DynamicContent> courseList, Guid? registeredUserId)
        {
            if (!registeredUserId.HasValue)
                return courseList;

            var listFiltered = new List<DynamicContent>();

            foreach (var course in courseList)
            {
                // filter for a specific matching registered user
                var courseUsers = _courseUsersCache[course.OriginalContentId];
                // The reverse of the not-signed-up filter: the course is kept when at least one of
                // its course users has the given UserId.
                var courseUserList = courseUsers.Where(x => x.GetValue<Guid>("UserId") == registeredUserId.Value).ToList();
                if (courseUserList.Any())
                    listFiltered.Add(course);
            }

            return listFiltered;
        }

        private void LoadCourseUsersCache(IList<DynamicContent> courseList)
        {
            foreach (var course in courseList)
            {
                // load the child items for the course and cache them
                var courseUserList = course
                    .GetChildItems(_contentTypes.CourseUserType)
                    .Where(x => x.Visible && x.Status == ContentLifecycleStatus.Live)
                    .ToList();

                // Add throws ArgumentException if two courses in the list share an
                // OriginalContentId.
                _courseUsersCache.Add(course.OriginalContentId, courseUserList);
            }
        }

        #endregion
    }
}
