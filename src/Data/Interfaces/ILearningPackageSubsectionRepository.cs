/*
 * Lists the subsections of one learning-package section, given that section's id; beyond the base
 * repository this is the only method it adds.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;
using System;
using System.Collections.Generic;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ILearningPackageSubsectionRepository : IRepository<LearningPackageSubsection>
  {
    IList<LearningPackageSubsection> FindByLearningPackageSectionId(Guid sectionId);
  }
}
