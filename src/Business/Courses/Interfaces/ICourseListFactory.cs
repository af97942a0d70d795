/*
 * Contract for building a course list for a category, filtered by list type.
 */
using System;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
    public interface ICourseListFactory
    {
        ICourseList CreateCourseList(Guid categoryId, CourseListTypes listType);
    }
}
