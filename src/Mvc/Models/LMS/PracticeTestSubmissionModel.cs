/*
 * Carries a practice test submission. It holds the ids locating the course, section, subsection
 * and practice test group, plus the return URL and each question's selected choices. Alongside
 * these are the loaded course, practice test, title, section, subsection and nav tree.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class PracticeTestSubmissionModel
    {
        public Guid CourseId { get; set; }
        public Guid CourseUserSectionId { get; set; }
        public Guid CourseUserSubsectionId { get; set; }
        public Guid PracticeTestGroupId { get; set; }
        public string ReturnUrl { get; set; }
        public List<PracticeTestQuestionModel> Questions { get; set; }

        public ILifecycleCourse Course { get; set; }
        public ILifecyclePracticeTest PracticeTest { get; set; }
        public string PracticeTestTitle { get; set; }
        public ILifecycleSubsection Subsection { get; set; }
        public ILifecycleSection Section { get; set; }
        public CourseNavTreeModel NavTree { get; set; }
    }
}
