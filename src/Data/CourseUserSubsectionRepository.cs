/*
 * Stores the subsections of a learner's course as dynamic content items, each a child of a course
 * user section. Insert and Update copy title, content, order and completion fields onto the item
 * and publish it. The finders return live, visible subsections through the subsection factory. The
 * count methods read the course user's sections, count each section's subsections through
 * FindByCourseUserSectionId, and add the results.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Sitefinity.GenericContent.Model;
using Telerik.Sitefinity.Model;

namespace Zalrivel.Sitefinity.LMS.Data
{
    public class CourseUserSubsectionRepository : Repository<CourseUserSubsection>, ICourseUserSubsectionRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public CourseUserSubsectionRepository(
            IContentTypes contentTypes,
            IDynamicModuleManagerWrapper dynamicModuleManager,
            IFactoryContainer factories) : base(dynamicModuleManager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type { get => _contentTypes.CourseUserSubsectionType; }

        public void Insert(Guid courseUserSectionMasterId, CourseUserSubsection subsection)
        {
            if (subsection == null)
            {
                throw new ArgumentNullException(nameof(subsection));
            }

            // A missing parent section throws ArgumentException before any item is created.
            var parentCourseUserSection = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserSectionType, courseUserSectionMasterId);

            if (parentCourseUserSection == null)
            {
                throw new ArgumentException($"No course user was found with master id = {courseUserSectionMasterId}");
            }

            var dynamicContentItem = DynamicModuleManager.CreateWrappedDataItem(_contentTypes.CourseUserSubsectionType);

            dynamicContentItem.SetValue("Title", subsection.Title);
            dynamicContentItem.SetValue("Completed", subsection.Completed);
            dynamicContentItem.SetValue("Content", subsection.Content);
            // Order is stored as a decimal in both Insert and Update.
            dynamicContentItem.SetValue("Order", (decimal)subsection.Order);
            dynamicContentItem.SetValue("CompletedOn", subsection.CompletedOn);
            // UrlName is set only here; Update keeps the existing URL.
            dynamicContentItem.UrlName = subsection.UrlName;

            // Adding the item under the section sets the parent that FindByCourseUserSectionId
            // filters on.
            parentCourseUserSection.AddChildItem(dynamicContentItem);

            Publish(dynamicContentItem);

            // Both ids take the new item's id, so the entity can be passed straight to Update,
            // which looks it up by MasterId.
            subsection.Id = dynamicContentItem.Id;
            subsection.MasterId = dynamicContentItem.Id;
        }

        public void Update(CourseUserSubsection subsection)
        {
            if (subsection == null)
            {
                throw new ArgumentNullException(nameof(subsection));
            }

            // The subsection is found by master id; when nothing matches, the method throws
            // without changing anything.
            var content = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserSubsectionType, subsection.MasterId);

            if (content == default)
            {
                throw new NullReferenceException("No content found for the given subsection");
            }

            content.SetValue("Title", subsection.Title);
            content.SetValue("Completed", subsection.Completed);
            content.SetValue("Content", subsection.Content);
            content.SetValue("Order", (decimal)subsection.Order);
            content.SetValue("CompletedOn", subsection.CompletedOn);

            Publish(content);
        }

        public CourseUserSubsection FindById(Guid masterId)
        {
            // Only the live, visible version whose original content id is the master id matches;
            // the result is null when none exists.
            var content = Data.Where(x => x.OriginalContentId == masterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories
                .CourseUserSubsectionFactory.BuildList(content)
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns the live, visible subsections under the given course user section master id,
        /// ordered by Order; an unknown id yields an empty list.
        /// </summary>
        public IList<CourseUserSubsection> FindByCourseUserSectionId(Guid courseUserSectionId)
        {
            var content = Data.Where(x => x.SystemParentId == courseUserSectionId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.CourseUserSubsectionFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }

        /// <summary>
        /// Counts the subsections of every section of one learner's course, all of them or the
        /// completed ones only.
        /// </summary>
        public int GetCountForCourseUser(Guid courseUserId, bool completedOnly)
        {
            // The sections are the live, visible children of the course user; the original content
            // id of each is the master id its subsections hang under.
            var sectionIds = DynamicModuleManager.GetDataItems(_contentTypes.CourseUserSectionType)
                .Where(x => x.SystemParentId == courseUserId && x.Visible && x.Status == ContentLifecycleStatus.Live)
                .Select(x => x.OriginalContentId)
                .ToList();

            // Each section runs its own query. For example, two sections whose subsections are
            // completed as true, false and true give 2 with completedOnly and 3 without; a course
            // user with no sections gives 0.
            return sectionIds.Sum(sectionId => GetCountForCourseUserSection(sectionId, completedOnly));
        }

        /// <summary>
        /// Counts the subsections of one section, all of them or the completed ones only.
        /// </summary>
        public int GetCountForCourseUserSection(Guid courseUserSectionId, bool completedOnly)
        {
            // The predicate passes every subsection when completedOnly is false and only completed
            // ones when it is true.
            return FindByCourseUserSectionId(courseUserSectionId).Count(x => !completedOnly || x.Completed);
        }
    }
}
