/*
 * Holds the list of courses whose tests a results list view shows.
 */
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class TestResultListModel
    {
        public IList<ILifecycleCourse> Tests { get; set; }
    }
}
