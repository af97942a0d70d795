/*
 * Next and previous addresses around a course position; null means none.
 */
namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class DirectionalNavigationItem
    {
        public CourseAddress Next { get; set; }
        public CourseAddress Previous { get; set; }
    }
}
