/*
 * Contract for a read-only view of a list of courses.
 */
using System.Collections.Generic;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
    public interface ICourseList
    {
        IList<ILifecycleCourse> Courses { get; }
    }
}
