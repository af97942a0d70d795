/*
 * Contract for finishing a course, given the URL for downloading its certificate.
 */
namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
    public interface ICourseFinalizer
    {
        void FinalizeCourse(ILifecycleCourse course, string downloadCertificateUrl);
    }
}
