/*
 * Holds the nav tree, the current position and the course for a course page or a practice test.
 * GetReturnUrl gives links from the tree a way back: on a practice test it reuses CurrentReturnUrl
 * as it stands, and elsewhere it builds a return URL from the current request's URL.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.Utils.Web;
using System;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class CourseNavTreeModel
    {
        public NavTreeItem NavTree { get; set; }
        public Guid? CourseUserSectionId { get; set; }
        public Guid? CourseUserSubsectionId { get; set; }
        public Guid? CourseUserContentPageId { get; set; }
        public ILifecycleCourse Course { get; set; }
        public bool IsPracticeTest { get; set; }
        public string CurrentReturnUrl { get; set; }

        public string GetReturnUrl()
        {
            if (IsPracticeTest)
            {
                return CurrentReturnUrl;
            }

            return PathHelper.GenerateReturnUrl(PathHelper.GetCurrentUrl());
        }
    }
}
