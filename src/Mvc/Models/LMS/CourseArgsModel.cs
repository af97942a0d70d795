/*
 * Carries a required course id plus optional section, subsection and content page ids that locate
 * the learner's place in a course.
 */
using System;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class CourseArgsModel
    {
        public Guid CourseId { get; set; }
        public Guid? CourseUserSectionId { get; set; }
        public Guid? CourseUserSubsectionId { get; set; }
        public Guid? CourseUserContentPageId { get; set; }
    }
}
