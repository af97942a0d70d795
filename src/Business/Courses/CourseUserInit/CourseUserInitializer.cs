/*
 * Enrolls a user in a course by creating a CourseUser record along with the user's copies of
 * course content and test. Initialize checks its arguments and returns false if a record already
 * exists for this course and user. Otherwise it inserts the record and links the course's
 * certificate document. It then has the content initializer and the test initializer add their
 * copies, and finally calls SaveChanges once, so every insert from all three goes into the same
 * save.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Users;
using Zalrivel.Sitefinity.LMS.Business.Users.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Sitefinity;
using System;
using DataEntities = Zalrivel.Sitefinity.LMS.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit
{
    public class CourseUserInitializer : ICourseUserInitializer
    {
        readonly IContentInitializer _contentInitializer;
        readonly IRepositoryFactory _repoFactory;
        readonly ICourseUserTestInitializer _testInitializer;
        readonly IUserDataReader _userDataReader;

        public CourseUserInitializer(IRepositoryFactory repoFactory, IContentInitializer contentInitializer, ICourseUserTestInitializer testInitializer, IUserDataReader userDataReader)
        {
            this._repoFactory = repoFactory ?? throw new ArgumentNullException("repoFactory");
            this._contentInitializer = contentInitializer ?? throw new ArgumentNullException("contentInitializer");
            this._testInitializer = testInitializer ?? throw new ArgumentNullException("testInitializer");
            this._userDataReader = userDataReader ?? throw new ArgumentNullException("userDataReader");
        }

        public bool Initialize(DataEntities.Course course, Guid userId)
        {
            if (course == null)
            {
                throw new ArgumentNullException("course");
            }
            // An empty Guid counts as a missing user id and is rejected like a null.
            if (userId == default(Guid))
            {
                throw new ArgumentNullException("userId");
            }

            // A false result means the user is already registered. Nothing is inserted or saved in
            // that case.
            if (!ValidateCourseUser(course, userId))
            {
                return false;
            }

            BuildCourseUserRecords(course, userId);
            return true;
        }

        private void BuildCourseUserRecords(DataEntities.Course course, Guid userId)
        {
            // Reads the user's names to build a readable title, such as "Ann Lee".
            var userData = _userDataReader.GetFromUserId(userId);

            // PassScore is copied from the course at enrollment, and CourseStarted uses the local
            // clock.
            var courseUser = new DataEntities.CourseUser
            {
                Title = string.Format("{0} {1}", userData.FirstName, userData.LastName),
                CourseStarted = DateTime.Now,
                PassScore = course.PassScore,
                UserId = userId
            };

            _repoFactory.CourseUserRepository.Insert(course.MasterId, courseUser);

            // Uses the new record's MasterId, so it runs after the Insert. Content and test copies
            // follow, since they attach under the same record.
            SetCertificateDocument(course.MasterId, courseUser.MasterId);
            _contentInitializer.InitContent(course, courseUser);
            _testInitializer.InitTest(course, courseUser);

            // The only save. If any earlier step throws, it is never reached.
            _repoFactory.SaveChanges();
        }

        private void SetCertificateDocument(Guid courseId, Guid courseUserId)
        {
            var certificateDocument = _repoFactory.CourseRepository.GetCertificateDocument(courseId);
            _repoFactory.CourseUserRepository.SetCertificateDocument(courseUserId, certificateDocument);
        }

        /// <summary>
        /// Returns true only when no record exists for this course's MasterId and user id.
        /// </summary>
        private bool ValidateCourseUser(DataEntities.Course course, Guid userId)
        {
            var existingCourseUser = _repoFactory.CourseUserRepository.FindByCourseIdAndRegisteredUserId(course.MasterId, userId);
            return existingCourseUser == null;
        }
    }
}
