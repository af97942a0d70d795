/*
 * Contract for producing a course's certificate as an in-memory stream.
 */
using System.IO;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces
{
    public interface ICertificateBuilder
    {
        MemoryStream GetCertificate(ILifecycleCourse course);
    }
}
