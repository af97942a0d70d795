/*
 * Stores and reads per-learner question groups, which live as child content items of a course user
 * item. Insert creates the item under its parent, copies Title, Order, Content and UrlName onto
 * it, hands it to the base Publish and writes the new id back onto the entity. Update reloads the
 * item by master id and rewrites the same fields except UrlName. FindByCourseUserId reads the
 * children back through the factory, sorted by Order.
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
    public class CourseUserQuestionGroupRepository : Repository<CourseUserQuestionGroup>, ICourseUserQuestionGroupRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public CourseUserQuestionGroupRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper manager, IFactoryContainer factories) : base(manager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type => _contentTypes.CourseUserQuestionGroupType;

        public void Insert(Guid courseUserMasterId, CourseUserQuestionGroup questionGroup)
        {
            if (questionGroup == null)
            {
                throw new ArgumentNullException(nameof(questionGroup));
            }

            // The parent is looked up first so that no orphan item is created when the course user
            // id is unknown; that case throws NullReferenceException before anything is written.
            var courseUser = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserType, courseUserMasterId);

            if (courseUser == null)
            {
                throw new NullReferenceException($"Couldnt find course user content for master id = {courseUserMasterId}");
            }

            var content = DynamicModuleManager.CreateWrappedDataItem(Type);

            content.SetValue("Title", questionGroup.Title);
            // Order is written as decimal here and in Update, so both paths store the field in the
            // same form.
            content.SetValue("Order", (decimal)questionGroup.Order);
            content.SetValue("Content", questionGroup.Content);
            content.UrlName = questionGroup.UrlName;

            // Attaching the item to its parent is what makes it turn up in FindByCourseUserId,
            // which selects on the parent id.
            courseUser.AddChildItem(content);

            Publish(content);

            // Id and MasterId both receive the new item's id, so a later Update, which looks items
            // up by MasterId, finds this item.
            questionGroup.Id = content.Id;
            questionGroup.MasterId = content.Id;
        }

        public void Update(CourseUserQuestionGroup questionGroup)
        {
            if (questionGroup == null)
            {
                throw new ArgumentNullException(nameof(questionGroup));
            }

            var content = DynamicModuleManager.GetWrappedDataItem(Type, questionGroup.MasterId);

            if (content == null)
            {
                throw new NullReferenceException($"Couldnt find question group content for master id = {questionGroup.MasterId}");
            }

            // UrlName is not rewritten on update, so it keeps the value given at insert.
            content.SetValue("Title", questionGroup.Title);
            content.SetValue("Order", (decimal)questionGroup.Order);
            content.SetValue("Content", questionGroup.Content);

            Publish(content);
        }

        /// <summary>
        /// Returns the live, visible question groups under the given course user master id, ordered
        /// by Order; groups with the same Order keep the order in which they are stored.
        /// </summary>
        public IList<CourseUserQuestionGroup> FindByCourseUserId(Guid courseUserMasterId)
        {
            var content = Data.Where(x => x.SystemParentId == courseUserMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.CourseUserQuestionGroupFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }
    }
}
