/*
 * One node of the course navigation tree: a title, an address, a completion flag and child nodes.
 */
using System.Collections.Generic;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class NavTreeItem
    {
        public string Title { get; set; }
        public CourseAddress Location { get; set; }
        public IList<NavTreeItem> Children { get; set; }
        public bool IsComplete { get; set; }
    }
}
