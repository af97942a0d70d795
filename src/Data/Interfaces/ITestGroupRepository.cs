/*
 * Declares a TestGroup repository that adds a lookup of groups by their test.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;
using System;
using System.Collections.Generic;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
    public interface ITestGroupRepository : IRepository<TestGroup>
    {
        /// <summary>
        /// Returns a list, so one test can have several groups.
        /// </summary>
        IList<TestGroup> FindByTestId(Guid testMasterId);
    }
}
