/*
 * Course storage: filtered listing through CourseRepoArgs, lookup by id, and the header image and
 * certificate document attached to a course id.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.RepoArgs;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;
using Telerik.Sitefinity.Libraries.Model;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ICourseRepository : IRepository<Course>
  {
    IList<Course> GetCourses(CourseRepoArgs args);

    Course FindById(Guid courseId);

    Image GetHeaderImage(Guid courseId);

    Document GetCertificateDocument(Guid courseId);
  }
}
