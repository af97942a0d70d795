/*
 * Declares a Test repository that adds a lookup by course.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;
using System;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
    public interface ITestRepository : IRepository<Test>
    {
        /// <summary>
        /// Returns a single Test rather than a list for the given course.
        /// </summary>
        Test FindByCourseId(Guid courseId);
    }
}
