/*
 * Carries a free-text answer keyed by CourseUserQuestionMasterId.
 */
using System;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class FreeTextAnswer
    {
        public Guid CourseUserQuestionMasterId { get; set; }
        public string Answer { get; set; }
    }
}
