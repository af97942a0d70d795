/*
 * Stores a user's practice test choices as child content of a course user practice test question.
 * Insert takes the parent question's master id, then creates and fills a new item, attaches it to
 * that parent, publishes it, and writes the new id back to the entity. Update finds the item again
 * through that MasterId and republishes it with new field values. The finder reads back the live,
 * visible children of a question.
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
    public class CourseUserPracticeTestChoiceRepository : Repository<CourseUserPracticeTestChoice>, ICourseUserPracticeTestChoiceRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public CourseUserPracticeTestChoiceRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper manager, IFactoryContainer factories)
            : base(manager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        #region Implementation of Repository<CourseUserPracticeTestChoice>

        public override Type Type
        {
            get { return _contentTypes.CourseUserPracticeTestChoiceType; }
        }

        public void Insert(Guid courseUserPracticeTestQuestionMasterId, CourseUserPracticeTestChoice choice)
        {
            if (choice == null)
                throw new ArgumentNullException("choice");

            // find parent (question)
            var parent = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserPracticeTestQuestionType, courseUserPracticeTestQuestionMasterId);
            // An unknown parent id throws before any item is created.
            if (parent == null)
                throw new NullReferenceException("Couldnt find course user question content with master id = " + courseUserPracticeTestQuestionMasterId);

            var item = DynamicModuleManager.CreateWrappedDataItem(Type);
            item.SetValue("Title", choice.Title);
            // Order is written as a decimal, so the entity's Order is cast to that type.
            item.SetValue("Order", (decimal)choice.Order);
            item.SetValue("IsCorrect", choice.IsCorrect);
            item.SetValue("Selected", choice.Selected);
            // UrlName is set only here; Update leaves it as first written.
            item.UrlName = choice.UrlName;

            // add it to the parent and publish
            parent.AddChildItem(item);
            // The item is attached to its parent question before it is published, so it is
            // published as that question's child.
            Publish(item);

            // save sitefinity data set back to choice
            choice.Id = item.Id;
            // Id and MasterId both get the new item's id, and Update looks the choice up by
            // MasterId.
            choice.MasterId = item.Id;
        }

        public void Update(CourseUserPracticeTestChoice choice)
        {
            if (choice == null)
                throw new ArgumentNullException("choice");

            // find choice content
            var item = DynamicModuleManager.GetWrappedDataItem(Type, choice.MasterId);
            if (item == null)
                throw new NullReferenceException("Couldnt find course user practice test choice with master id = " + choice.MasterId);
            
            // set fields and publish
            item.SetValue("Title", choice.Title);
            item.SetValue("Order", (decimal)choice.Order);
            item.SetValue("IsCorrect", choice.IsCorrect);
            item.SetValue("Selected", choice.Selected);
            // Every update rewrites Title, Order, IsCorrect and Selected, so the entity must carry
            // current values for all four.
            Publish(item);
        }

        /// <summary>
        /// Returns the live, visible choices under the given course user practice test question
        /// master id, ordered by Order; an unknown id yields an empty list.
        /// </summary>
        public IList<CourseUserPracticeTestChoice> FindByCourseUserPracticeTestQuestionId(Guid cuPracticeTestQuestionMasterId)
        {
            var content = Data.Where(x => x.SystemParentId == cuPracticeTestQuestionMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.CourseUserPracticeTestChoiceFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }

        #endregion
    }
}
