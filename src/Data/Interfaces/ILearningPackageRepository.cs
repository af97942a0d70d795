/*
 * Finds the learning package attached to a course, given the course id.
 */
using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ILearningPackageRepository : IRepository<LearningPackage>
  {
    LearningPackage FindByCourseId(Guid courseId);
  }
}
