/*
 * Stores the questions of a learner's test as dynamic content items, each a child of a course user
 * question group. Insert and Update copy the question's text, answer fields, order and points onto
 * the item and publish it. FindByCourseUserQuestionGroupId returns the live, visible questions
 * through the question factory, sorted by Order. Multiple-choice options hang below each question
 * and are stored by the answer repository, whose Insert takes a course user question master id as
 * their parent.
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
    public class CourseUserQuestionRepository : Repository<CourseUserQuestion>, ICourseUserQuestionRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public CourseUserQuestionRepository(
            IContentTypes contentTypes,
            IDynamicModuleManagerWrapper dynamicModuleManager,
            IFactoryContainer factories) : base(dynamicModuleManager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type { get => _contentTypes.CourseUserQuestionType; }

        public void Insert(Guid courseUserQuestionGroupMasterId, CourseUserQuestion question)
        {
            if (question == null)
            {
                throw new ArgumentNullException(nameof(question));
            }

            // The parent group is looked up by master id; if it is missing, the method throws
            // before creating anything.
            var parentCourseUserQuestionGroup = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserQuestionGroupType, courseUserQuestionGroupMasterId);

            if (parentCourseUserQuestionGroup == null)
            {
                throw new NullReferenceException($"No course user found with master id ={courseUserQuestionGroupMasterId}");
            }

            var dynamicContentItem = DynamicModuleManager.CreateWrappedDataItem(_contentTypes.CourseUserQuestionType);

            dynamicContentItem.SetValue("Summary", question.Summary);
            dynamicContentItem.SetValue("FreeTextAnswer", question.FreeTextAnswer);
            dynamicContentItem.SetValue("IsMultipleChoice", question.IsMultipleChoice);
            // Order is stored as a decimal, while Points and PointsEarned are written as given.
            dynamicContentItem.SetValue("Order", (decimal)question.Order);
            dynamicContentItem.SetValue("Points", question.Points);
            dynamicContentItem.SetValue("PointsEarned", question.PointsEarned);
            dynamicContentItem.SetValue("Title", question.Title);
            dynamicContentItem.SetValue("ActualAnswer", question.ActualAnswer);
            // UrlName is set only here; Update does not change it.
            dynamicContentItem.UrlName = question.UrlName;

            // Adding the item under the group sets the parent that FindByCourseUserQuestionGroupId
            // filters on.
            parentCourseUserQuestionGroup.AddChildItem(dynamicContentItem);

            Publish(dynamicContentItem);

            // Both ids take the new item's id, which is the master id Update later looks the
            // question up by.
            question.Id = dynamicContentItem.Id;
            question.MasterId = dynamicContentItem.Id;
        }

        public void Update(CourseUserQuestion question)
        {
            if (question == null)
            {
                throw new ArgumentNullException(nameof(question));
            }

            // A question whose master id matches no item throws before any field is written.
            var content = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserQuestionType, question.MasterId);

            if (content == default)
            {
                throw new NullReferenceException($"No course user question found with master id = {question.MasterId}");
            }

            content.SetValue("Summary", question.Summary);
            content.SetValue("FreeTextAnswer", question.FreeTextAnswer);
            content.SetValue("IsMultipleChoice", question.IsMultipleChoice);
            content.SetValue("Order", (decimal)question.Order);
            content.SetValue("Points", question.Points);
            content.SetValue("PointsEarned", question.PointsEarned);
            content.SetValue("Title", question.Title);
            // All eight fields are overwritten from the entity, so PointsEarned and ActualAnswer
            // must hold their current values even when only one field changed.
            content.SetValue("ActualAnswer", question.ActualAnswer);

            Publish(content);
        }

        /// <summary>
        /// Returns the live, visible questions under the given course user question group master
        /// id, ordered by Order; an unknown id yields an empty list.
        /// </summary>
        public IList<CourseUserQuestion> FindByCourseUserQuestionGroupId(Guid courseUserQuestionGroupMasterId)
        {
            var content = Data.Where(x => x.SystemParentId == courseUserQuestionGroupMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            // Sorting by Order happens in memory, after the factory builds the entities.
            return _factories.CourseUserQuestionFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }
    }
}
