/*
 * Stores the answer options of a learner's multiple-choice question as dynamic content items, each
 * a child of a course user question. Insert and Update copy title, order, correctness and
 * selection onto the item and publish it. FindByCourseUserQuestionId reads the live, visible
 * answers back through the answer factory, sorted by Order.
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

namespace Zalrivel.Sitefinity.LMS.Data
{
    public class CourseUserMultipleChoiceAnswerRepository : Repository<CourseUserMultipleChoiceAnswer>, ICourseUserMultipleChoiceAnswerRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public CourseUserMultipleChoiceAnswerRepository(
            IContentTypes contentTypes,
            IDynamicModuleManagerWrapper dynamicModuleManager,
            IFactoryContainer factories) : base(dynamicModuleManager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type { get => _contentTypes.CourseUserMultipleChoiceAnswerType; }

        public void Insert(Guid courseUserQuestionMasterId, CourseUserMultipleChoiceAnswer answer)
        {
            if (answer == null)
            {
                throw new ArgumentNullException(nameof(answer));
            }

            // A missing parent question throws before any item is created.
            var parentCourseUserQuestion = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserQuestionType, courseUserQuestionMasterId);

            if (parentCourseUserQuestion == null)
            {
                throw new NullReferenceException($"No course user question was found with master id = {courseUserQuestionMasterId}");
            }

            var dynamicContentItem = DynamicModuleManager.CreateWrappedDataItem(_contentTypes.CourseUserMultipleChoiceAnswerType);

            dynamicContentItem.SetValue("Title", answer.Title);
            // Order is stored as a decimal in both Insert and Update.
            dynamicContentItem.SetValue("Order", (decimal)answer.Order);
            dynamicContentItem.SetValue("IsCorrect", answer.IsCorrect);
            dynamicContentItem.SetValue("Selected", answer.Selected);
            // UrlName is set only on insert; Update keeps the existing URL.
            dynamicContentItem.UrlName = answer.UrlName;

            // Adding the item under the question sets the parent that FindByCourseUserQuestionId
            // filters on.
            parentCourseUserQuestion.AddChildItem(dynamicContentItem);

            Publish(dynamicContentItem);

            // Both ids take the new item's id, so the entity can go straight to Update, which
            // looks items up by MasterId.
            answer.Id = dynamicContentItem.Id;
            answer.MasterId = dynamicContentItem.Id;
        }

        public void Update(CourseUserMultipleChoiceAnswer answer)
        {
            if (answer == null)
            {
                throw new ArgumentNullException(nameof(answer));
            }

            // Type is the answer content type, the same one Insert creates items of.
            var content = DynamicModuleManager.GetWrappedDataItem(Type, answer.MasterId);

            if (content == default)
            {
                throw new NullReferenceException($"Cant find content for course user multiple choice answer with master id = {answer.MasterId}");
            }

            content.SetValue("Title", answer.Title);
            content.SetValue("Order", (decimal)answer.Order);
            content.SetValue("IsCorrect", answer.IsCorrect);
            // Selected is written back with every other field on each update, so the entity passed
            // in must carry the answer's full current state.
            content.SetValue("Selected", answer.Selected);
            
            Publish(content);
        }

        /// <summary>
        /// Returns the live, visible answers under the given course user question master id,
        /// ordered by Order; an unknown id yields an empty list.
        /// </summary>
        public IList<CourseUserMultipleChoiceAnswer> FindByCourseUserQuestionId(Guid courseUserQuestionMasterId)
        {
            var content = Data.Where(x => x.SystemParentId == courseUserQuestionMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            // The sort by Order runs in memory, after the factory has built the entities.
            return _factories.CourseUserMultipleChoiceAnswerFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }
    }
}
