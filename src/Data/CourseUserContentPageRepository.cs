/*
 * Stores a learner's course content pages as dynamic content items, each a child of a course user
 * subsection. Insert and Update copy the page's fields onto an item and publish it. The finders
 * read back only live, visible items and build entities from them through the page factory. The
 * count methods walk down from a course user: first its sections, then their subsections. For each
 * subsection they count pages through FindByCourseUserSubsectionId and add the results. Insert
 * writes the new item's id onto the page as its master id, which Update and FindById look items up
 * by.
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
    public class CourseUserContentPageRepository : Repository<CourseUserContentPage>, ICourseUserContentPageRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public CourseUserContentPageRepository(
            IContentTypes contentTypes,
            IDynamicModuleManagerWrapper manager,
            IFactoryContainer factories) : base(manager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type { get => _contentTypes.CourseUserContentPageType; }

        public void Insert(Guid courseUserSubsectionMasterId, CourseUserContentPage page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // The parent is looked up by master id. A missing parent throws before any item is
            // created, so a bad id leaves nothing behind.
            var parentCourseUserSubsection = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserSubsectionType, courseUserSubsectionMasterId);

            if (parentCourseUserSubsection == null)
            {
                throw new NullReferenceException($"Could not find course user subsection content with master id = {courseUserSubsectionMasterId}");
            }

            var dynamicContentItem = this.DynamicModuleManager.CreateWrappedDataItem(_contentTypes.CourseUserContentPageType);

            dynamicContentItem.SetValue("Title", page.Title);
            dynamicContentItem.SetValue("Content", page.Content);
            dynamicContentItem.SetValue("Completed", page.Completed);
            dynamicContentItem.SetValue("CompletedOn", page.CompletedOn);
            // Order is written as a decimal, here and in Update.
            dynamicContentItem.SetValue("Order", (decimal)page.Order);
            // UrlName is set only on insert; Update leaves the URL of an existing page as it is.
            dynamicContentItem.UrlName = page.UrlName;

            // Adding the item under the subsection before publishing sets the parent that
            // FindByCourseUserSubsectionId filters on.
            parentCourseUserSubsection.AddChildItem(dynamicContentItem);

            Publish(dynamicContentItem);

            // Id and MasterId both take the new item's id, so the same page object can be passed
            // straight to Update, which looks it up by MasterId.
            page.Id = dynamicContentItem.Id;
            page.MasterId = dynamicContentItem.Id;
        }

        public void Update(CourseUserContentPage page)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // A page whose master id matches no item throws here, before any field is changed.
            var content = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserContentPageType, page.MasterId);

            if (content == default)
            {
                throw new NullReferenceException($"No content was found for course user content page master id = {page.MasterId}");
            }

            content.SetValue("Title", page.Title);
            content.SetValue("Content", page.Content);
            content.SetValue("Completed", page.Completed);
            content.SetValue("CompletedOn", page.CompletedOn);
            content.SetValue("Order", (decimal)page.Order);

            // Every field above is overwritten from the entity on each call, so callers pass the
            // full current page and not only the changed fields.
            Publish(content);
        }

        public CourseUserContentPage FindById(Guid masterId)
        {
            // Only the live, visible version whose original content id equals the master id
            // matches; when none does, FirstOrDefault gives null.
            var content = Data.Where(x => x.OriginalContentId == masterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories
                .CourseUserContentPageFactory.BuildList(content)
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns the live, visible pages under the given course user subsection master id,
        /// ordered by Order; an unknown id yields an empty list.
        /// </summary>
        public IList<CourseUserContentPage> FindByCourseUserSubsectionId(Guid courseUserSubsectionMasterId)
        {
            var content = Data.Where(x => x.SystemParentId == courseUserSubsectionMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.CourseUserContentPageFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }

        /// <summary>
        /// Counts the pages of every subsection of every section of one learner's course, all of
        /// them or the completed ones only.
        /// </summary>
        public int GetCountForCourseUser(Guid courseUserMasterId, bool completedOnly)
        {
            // Pages hang under subsections, which hang under the sections of the course user; the
            // original content id of each live item is the master id its children hang under.
            var sectionIds = DynamicModuleManager.GetDataItems(_contentTypes.CourseUserSectionType)
                .Where(x => x.SystemParentId == courseUserMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live)
                .Select(x => x.OriginalContentId)
                .ToList();

            // One query runs per section, and all subsection ids go into one list; a course user
            // with no sections yields a count of zero.
            var subsectionIds = sectionIds
                .SelectMany(sectionId => DynamicModuleManager.GetDataItems(_contentTypes.CourseUserSubsectionType)
                    .Where(x => x.SystemParentId == sectionId && x.Visible && x.Status == ContentLifecycleStatus.Live)
                    .Select(x => x.OriginalContentId)
                    .ToList())
                .ToList();

            // Each subsection adds its own page query. For example, two subsections whose pages
            // are completed as true, false and true, false give 2 with completedOnly and 4
            // without.
            return subsectionIds.Sum(subsectionId => GetCountForCourseUserSubsection(subsectionId, completedOnly));
        }

        /// <summary>
        /// Counts the pages of one subsection, all of them or the completed ones only.
        /// </summary>
        public int GetCountForCourseUserSubsection(Guid courseUserSubsectionId, bool completedOnly)
        {
            // The predicate passes every page when completedOnly is false and only completed pages
            // when it is true.
            return FindByCourseUserSubsectionId(courseUserSubsectionId).Count(x => !completedOnly || x.Completed);
        }
    }
}
