/*
 * Stores practice test groups as child content of a course user subsection; these groups are in
 * turn the parents of practice test questions. Insert looks up the subsection by master id and
 * creates the group with its title, order, group content and URL name. It then attaches and
 * publishes the group and writes the new id back as both Id and MasterId. Update loads the group
 * by that MasterId and republishes it with new values. A group must be inserted before its
 * questions, because their Insert needs the group's master id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using Telerik.Sitefinity.GenericContent.Model;

namespace Zalrivel.Sitefinity.LMS.Data
{
    public class CourseUserPracticeTestGroupRepository : Repository<CourseUserPracticeTestGroup>, ICourseUserPracticeTestGroupRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public CourseUserPracticeTestGroupRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper manager, IFactoryContainer factories)
            : base(manager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        #region Implementation of Repository<CourseUserPracticeTestGroup>

        public override Type Type
        {
            get { return _contentTypes.CourseUserPracticeTestGroupType; }
        }

        public void Insert(Guid courseUserSubsectionMasterId, CourseUserPracticeTestGroup group)
        {
            if (group == null)
                throw new ArgumentNullException("group");

            // find parent (subsection)
            var parent = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserSubsectionType, courseUserSubsectionMasterId);
            // A missing subsection throws before any content is created.
            if (parent == null)
                throw new NullReferenceException("Couldnt find course user subseection for id = " + courseUserSubsectionMasterId);

            var item = DynamicModuleManager.CreateWrappedDataItem(_contentTypes.CourseUserPracticeTestGroupType);
            item.SetValue("Title", group.Title);
            item.SetValue("Order", (decimal) group.Order);
            item.SetValue("GroupContent", group.GroupContent);
            // Only Insert sets UrlName; Update keeps the first value.
            item.UrlName = group.UrlName;

            // add it to the parent and publish
            parent.AddChildItem(item);
            // The group is attached to its subsection before it is published, so it is published
            // as that subsection's child.
            Publish(item);

            // save sitefinity data set back to entitity
            group.Id = item.Id;
            // Callers pass this MasterId to Update and to the Insert of the question repository.
            group.MasterId = item.Id;
        }

        public void Update(CourseUserPracticeTestGroup group)
        {
            if (group == null)
                throw new ArgumentNullException("group");

            var item = DynamicModuleManager.GetWrappedDataItem(Type, group.MasterId);
            if (item == null)
                throw new NullReferenceException("Couldnt find course user practice test group content with id = " + group.MasterId);

            // set fields
            item.SetValue("Title", group.Title);
            item.SetValue("Order", (decimal)group.Order);
            // Every update rewrites Title, Order and GroupContent, so the entity must carry
            // current values for all three.
            item.SetValue("GroupContent", group.GroupContent);

            // publish
            Publish(item);
        }

        /// <summary>
        /// Returns the live, visible groups under the given course user subsection master id,
        /// ordered by Order, which is the navigation order; an unknown id yields an empty list.
        /// </summary>
        public IList<CourseUserPracticeTestGroup> FindByCourseUserSubsectionId(Guid courseUserSubsectionMasterId)
        {
            var content = Data.Where(x => x.SystemParentId == courseUserSubsectionMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.CourseUserPracticeTestGroupFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }

        #endregion
    }
}
