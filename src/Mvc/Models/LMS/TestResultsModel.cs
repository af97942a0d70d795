/*
 * Carries a course's test outcome, with time taken split into hours and minutes text, and a
 * certificate flag.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Mvc.Models.LMS
{
    public class TestResultsModel
    {
        public ILifecycleCourse Course { get; set; }
        public string HoursTaken { get; set; }
        public string MinutesTaken { get; set; }
        public bool HasCertificate { get; set; }
    }
}
