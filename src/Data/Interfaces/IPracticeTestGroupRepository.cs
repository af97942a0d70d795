/*
 * Lists the practice-test groups defined under one learning-package subsection, selected by the
 * subsection's master id.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface IPracticeTestGroupRepository : IRepository<PracticeTestGroup>
  {
    IList<PracticeTestGroup> FindByLearningPackageSubsectionId(Guid learningPackageSubsectionMasterId);
  }
}
