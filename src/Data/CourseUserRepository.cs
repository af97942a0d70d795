/*
 * Stores a learner's enrolment in a course as a dynamic content item under that course. The item
 * holds progress, test and certification fields and the enrolled user's id. Insert and Update copy
 * those fields and publish the item. The finders return live, visible enrolments through the
 * course user factory, either by master id or by course and user. A certificate document is kept
 * as an item related under the CertificatePdf relation; SetCertificateDocument replaces it and
 * GetCertificateDocument reads it.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using System;
using System.Linq;
using Telerik.Sitefinity.GenericContent.Model;
using Telerik.Sitefinity.Libraries.Model;
using Telerik.Sitefinity.Model;

namespace Zalrivel.Sitefinity.LMS.Data
{
    public class CourseUserRepository : Repository<CourseUser>, ICourseUserRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public CourseUserRepository(
            IContentTypes contentTypes,
            IDynamicModuleManagerWrapper dynamicModuleManager,
            IFactoryContainer factories) : base(dynamicModuleManager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type { get => _contentTypes.CourseUserType; }

        public CourseUser FindById(Guid courseUserId)
        {
            // Matches the live, visible version whose original content id is the given master id;
            // the result is null when none exists.
            var content = this.Data
                .Where(x => x.OriginalContentId == courseUserId)
                .Where(x => x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.CourseUserFactory
                .BuildList(content)
                .FirstOrDefault();
        }

        /// <summary>
        /// Finds the live, visible enrolment of the user under the course with the given master id;
        /// returns null when the user is not registered. The user id is compared in memory, because
        /// GetValue does not translate to a query.
        /// </summary>
        public CourseUser FindByCourseIdAndRegisteredUserId(Guid courseId, Guid userId)
        {
            // ToList loads every live, visible enrolment of the course before the user filter
            // runs. If several of them belong to the user, the first one built is returned.
            var content = this.Data
                .Where(x => x.SystemParentId == courseId)
                .Where(x => x.Visible && x.Status == ContentLifecycleStatus.Live)
                .ToList()
                .Where(x => x.GetValue<Guid>("UserId") == userId);

            return _factories.CourseUserFactory
                .BuildList(content)
                .FirstOrDefault();
        }

        public void SetCertificateDocument(Guid courseUserId, Document document)
        {
            // The enrolment must exist; otherwise the method throws before touching any relation.
            var model = DynamicModuleManager.GetWrappedDataItem(Type, courseUserId);
            if (model == default)
            {
                throw new NullReferenceException($"Couldnt find course user content with master id = {courseUserId}");
            }
            // Existing certificate relations are removed first, so after the call the enrolment
            // relates only to this document, or to none when document is null.
            model.DeleteRelations("CertificatePdf");
            if (document != default)
            {
                model.CreateRelation(document, "CertificatePdf");
            }
            DynamicModuleManager.Publish(model);
        }

        public Document GetCertificateDocument(Guid courseUserId)
        {
            var model = base.DynamicModuleManager.GetWrappedDataItem(Type, courseUserId);
            if (model == null)
            {
                throw new NullReferenceException($"Couldnt find course user with master id = {courseUserId}");
            }
            // Returns the first related document, or null when no certificate is attached; a
            // missing enrolment throws instead.
            return model.GetRelatedItems<Document>("CertificatePdf")
                .FirstOrDefault();
        }

        public void Insert(Guid courseMasterId, CourseUser courseUser)
        {
            // The course is found by master id. A missing one throws ArgumentException, whereas
            // Update throws NullReferenceException for a missing enrolment.
            var parentCourse = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseType, courseMasterId);

            if (parentCourse == null)
            {
                throw new ArgumentException($"There is no course matching the one passed in with the master id ({courseMasterId})");
            }

            var dynamicContentItem = DynamicModuleManager.CreateWrappedDataItem(_contentTypes.CourseUserType);

            dynamicContentItem.SetValue("CertificationDate", courseUser.CertificationDate);
            dynamicContentItem.SetValue("CourseEnded", courseUser.CourseEnded);
            dynamicContentItem.SetValue("CourseStarted", courseUser.CourseStarted);
            dynamicContentItem.SetValue("Passed", courseUser.Passed);
            dynamicContentItem.SetValue("PassScore", courseUser.PassScore);
            dynamicContentItem.SetValue("PointsAchieved", courseUser.PointsAchieved);
            dynamicContentItem.SetValue("TestCompleted", courseUser.TestCompleted);
            dynamicContentItem.SetValue("TestStarted", courseUser.TestStarted);
            dynamicContentItem.SetValue("Title", courseUser.Title);
            dynamicContentItem.SetValue("UserId", courseUser.UserId);
            // UrlName is set only on insert; Update leaves it alone.
            dynamicContentItem.UrlName = courseUser.UrlName;

            // Adding the enrolment under the course sets the parent that
            // FindByCourseIdAndRegisteredUserId filters on.
            parentCourse.AddChildItem(dynamicContentItem);

            Publish(dynamicContentItem);

            // Both ids take the new item's id, the master id that Update, FindById and the
            // certificate methods look the enrolment up by.
            courseUser.Id = dynamicContentItem.Id;
            courseUser.MasterId = dynamicContentItem.Id;
        }

        public void Update(CourseUser courseUser)
        {
            if (courseUser == null)
            {
                throw new ArgumentNullException(nameof(courseUser));
            }

            var content = DynamicModuleManager.GetWrappedDataItem(_contentTypes.CourseUserType, courseUser.MasterId);

            if (content == default)
            {
                throw new NullReferenceException($"No courser user found with master id = {courseUser.MasterId}");
            }

            content.SetValue("CertificationDate", courseUser.CertificationDate);
            content.SetValue("CourseEnded", courseUser.CourseEnded);
            content.SetValue("CourseStarted", courseUser.CourseStarted);
            content.SetValue("Passed", courseUser.Passed);
            content.SetValue("PassScore", courseUser.PassScore);
            content.SetValue("PointsAchieved", courseUser.PointsAchieved);
            content.SetValue("TestCompleted", courseUser.TestCompleted);
            content.SetValue("TestStarted", courseUser.TestStarted);
            content.SetValue("Title", courseUser.Title);
            // UserId is written from the entity as well, so the entity passed in must still hold
            // the enrolled user's id; the parent course is not changed.
            content.SetValue("UserId", courseUser.UserId);

            Publish(content);
        }
    }
}
