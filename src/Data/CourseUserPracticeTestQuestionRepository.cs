/*
 * Stores practice test questions as child content of a course user practice test group; these
 * questions are in turn the parents of choices. Insert takes the group's master id and creates the
 * question with its title, order and URL name. It then attaches and publishes the question and
 * writes the new id back as Id and MasterId. Update reloads the question by MasterId and
 * republishes it with a new title and order. A question must exist before its choices, because
 * their Insert takes the question's master id.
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
    public class CourseUserPracticeTestQuestionRepository : Repository<CourseUserPracticeTestQuestion>, ICourseUserPracticeTestQuestionRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public CourseUserPracticeTestQuestionRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper manager, IFactoryContainer factories)
            : base(manager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        #region Implementation of Repository<CourseUserPracticeTestQuestion>

        public override Type Type
        {
            get { return _contentTypes.CourseUserPracticeTestQuestionType; }
        }

        public void Insert(Guid courseUserPracticeTestGroupMasterId, CourseUserPracticeTestQuestion question)
        {
            if (question == null)
                throw new ArgumentNullException("question");

            // find parent for insert
            var parent = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserPracticeTestGroupType, courseUserPracticeTestGroupMasterId);
            // An unknown group id throws before the question is created.
            if (parent == null)
                throw new NullReferenceException("No course user group found with master id = " + courseUserPracticeTestGroupMasterId);

            // create question for insert
            var item = DynamicModuleManager.CreateWrappedDataItem(Type);
            item.SetValue("Title", question.Title);
            // Order is stored as a decimal, so the entity's Order is cast when it is written.
            item.SetValue("Order", (decimal)question.Order);
            // UrlName is written only on insert; Update changes only Title and Order.
            item.UrlName = question.UrlName;

            // add it to the parent and publish
            parent.AddChildItem(item);
            // Attaching first gives the item its parent group before it is published.
            Publish(item);

            // save sitefinity data set back to question
            question.Id = item.Id;
            // Update looks the question up by this MasterId, and the choice repository's Insert
            // takes it as the parent id.
            question.MasterId = item.Id;
        }

        public void Update(CourseUserPracticeTestQuestion question)
        {
            if (question == null)
                throw new ArgumentNullException("question");

            var item = DynamicModuleManager.GetWrappedDataItem(Type, question.MasterId);
            if (item == null)
                throw new NullReferenceException("Couldnt find content for course user practice test question with master id = " + question.MasterId);

            // set fields
            item.SetValue("Title", question.Title);
            item.SetValue("Order", (decimal) question.Order);

            // publish
            Publish(item);
        }

        /// <summary>
        /// Returns the live, visible questions under the given course user practice test group
        /// master id, ordered by Order; an unknown id yields an empty list.
        /// </summary>
        public IList<CourseUserPracticeTestQuestion> FindByCourseUserPracticeTestGroupId(Guid courseUserPracticeTestGroupMasterId)
        {
            var content = Data.Where(x => x.SystemParentId == courseUserPracticeTestGroupMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.CourseUserPracticeTestQuestionFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }

        #endregion
    }
}
