using System;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    /// <summary>
    /// Object for storing info when navigating around a <see cref="Interfaces.ILifecycleCourse"/>.
    /// </summary>
    public class CourseAddress
    {
        /// <summary>
        /// Only the ids that fit the target are filled. Section always comes with subsection,
        /// content page or practice test group; the rest stay null.
        /// </summary>
        public Guid? CourseUserSectionId { get; set; }

        public Guid? CourseUserSubsectionId { get; set; }

        public Guid? CourseUserContentPageId { get; set; }

        public Guid? CourseUserPracticeTestGroupId { get; set; }
    }
}
