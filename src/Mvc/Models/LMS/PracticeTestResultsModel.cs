/*
 * Carries what a practice test results view uses: the course, section and subsection ids and
 * objects, the practice test title, the nav tree, and a return URL for leaving the results.
 */
using System;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class PracticeTestResultsModel
    {
        public Guid CourseId { get; set; }
        public Guid CourseUserSectionId { get; set; }
        public Guid CourseUserSubsectionId { get; set; }
        public string DecodedReturnUrl { get; set; }
        public ILifecycleCourse Course { get; set; }
        public string PracticeTestTitle { get; set; }
        public ILifecycleSubsection Subsection { get; set; }
        public ILifecycleSection Section { get; set; }
        public CourseNavTreeModel NavTree { get; set; }
    }
}
