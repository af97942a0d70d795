/*
 * Stores the record linking a registered user to a course. It is found by course id plus user id
 * or by its own id, inserted under the course master id, and carries a certificate document that
 * can be set and read.
 */
using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;
using Telerik.Sitefinity.Libraries.Model;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ICourseUserRepository : IRepository<CourseUser>
  {
    CourseUser FindByCourseIdAndRegisteredUserId(Guid courseId, Guid userId);

    CourseUser FindById(Guid courseUserId);

    void SetCertificateDocument(Guid courseUserId, Document document);

    Document GetCertificateDocument(Guid courseUserId);

    void Insert(Guid courseMasterId, CourseUser courseUser);

    void Update(CourseUser courseUser);
  }
}
