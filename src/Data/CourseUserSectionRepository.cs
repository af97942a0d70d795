/*
 * Reads and writes per-learner course sections, which are stored as children of a course user item
 * and carry completion state (Completed, CompletedOn) besides title, content and order. Insert and
 * Update copy those fields onto the content item and pass it to the base Publish. The header image
 * is kept as a relation named HeaderImage on the same item. The find methods return only live,
 * visible items, built into entities by the section factory, and GetCountForCourseUser counts over
 * FindByCourseUserId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using Telerik.Sitefinity.Libraries.Model;
using Telerik.Sitefinity.GenericContent.Model;

namespace Zalrivel.Sitefinity.LMS.Data
{
    public class CourseUserSectionRepository : Repository<CourseUserSection>, ICourseUserSectionRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public CourseUserSectionRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper dynamicModuleManager, IFactoryContainer factories) : base(dynamicModuleManager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type => _contentTypes.CourseUserSectionType;

        /// <summary>
        /// Unlike FindById, this loads the item directly by master id, without the live and visible
        /// checks the find methods apply, and throws NullReferenceException when none exists; with
        /// several related images only the first is returned, or null when there is none.
        /// </summary>
        public Image GetHeaderImage(Guid courseUserSectionMasterId)
        {
            var content = DynamicModuleManager.GetWrappedDataItem(Type, courseUserSectionMasterId);

            if (content == null)
            {
                throw new NullReferenceException("No content found for the given id");
            }

            return content.GetRelatedItems<Image>("HeaderImage").FirstOrDefault();
        }

        public void SetHeaderImage(Guid courseUserSectionMasterId, Image image)
        {
            var content = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserSectionType, courseUserSectionMasterId);

            if (content == null)
            {
                throw new NullReferenceException("No content found for the given id");
            }

            // Old relations are removed first so that at most one header image remains; passing
            // null therefore just clears the image.
            content.DeleteRelations("HeaderImage");

            if (image != null)
            {
                content.CreateRelation(image, "HeaderImage");
            }

            // This publishes through the manager directly rather than through the base Publish
            // used by Insert and Update.
            DynamicModuleManager.Publish(content);
        }

        public void Insert(Guid courseUserMasterId, CourseUserSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            var courseUser = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserType, courseUserMasterId);

            if (courseUser == null)
            {
                // An unknown course user throws ArgumentException here before any section item is
                // created.
                throw new ArgumentException($"No course user was found with master id = {courseUserMasterId}");
            }

            var content = DynamicModuleManager.CreateWrappedDataItem(_contentTypes.CourseUserSectionType);

            content.SetValue("Title", section.Title);
            content.SetValue("Completed", section.Completed);
            content.SetValue("Content", section.Content);
            content.SetValue("Order", (decimal)section.Order);
            content.SetValue("CompletedOn", section.CompletedOn);
            // UrlName is only set at creation; Update leaves it unchanged.
            content.UrlName = section.UrlName;

            courseUser.AddChildItem(content);

            Publish(content);

            // Both ids get the new item's id, which is what Update and FindById later match
            // against.
            section.Id = content.Id;
            section.MasterId = content.Id;
        }

        public void Update(CourseUserSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            var content = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserSectionType, section.MasterId);

            if (content == null)
            {
                throw new NullReferenceException("No content found for the given section");
            }

            content.SetValue("Title", section.Title);
            content.SetValue("Completed", section.Completed);
            content.SetValue("Content", section.Content);
            content.SetValue("Order", (decimal)section.Order);
            content.SetValue("CompletedOn", section.CompletedOn);

            Publish(content);
        }

        public CourseUserSection FindById(Guid masterId)
        {
            // OriginalContentId is compared with the master id, so only the live, visible version
            // of that master is found; an unknown or unpublished id yields null from
            // FirstOrDefault.
            var contents = Data.Where(x => x.OriginalContentId == masterId && x.Visible && x.Status == Telerik.Sitefinity.GenericContent.Model.ContentLifecycleStatus.Live);

            return _factories.CourseUserSectionFactory.BuildList(contents).FirstOrDefault();
        }

        /// <summary>
        /// Returns the live, visible sections under the given course user master id, ordered by
        /// Order; an unknown id yields an empty list.
        /// </summary>
        public IList<CourseUserSection> FindByCourseUserId(Guid courseUserId)
        {
            var content = Data.Where(x => x.SystemParentId == courseUserId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.CourseUserSectionFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }

        /// <summary>
        /// Counts the sections of one learner's course, all of them or the completed ones only.
        /// </summary>
        public int GetCountForCourseUser(Guid courseUserId, bool completedOnly)
        {
            // With completedOnly false every section counts; with it true only completed ones do.
            // For five sections of which three are completed, this gives 5 and 3.
            return FindByCourseUserId(courseUserId).Count(x => !completedOnly || x.Completed);
        }
    }
}
