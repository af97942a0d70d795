/*
 * Lists a learning package's sections by package id and reads one section's header image by its
 * master id.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;
using System;
using System.Collections.Generic;
using Telerik.Sitefinity.Libraries.Model;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ILearningPackageSectionRepository : IRepository<LearningPackageSection>
  {
    IList<LearningPackageSection> FindByLearningPackageId(Guid learningPackageId);

    Image GetHeaderImage(Guid sectionMasterId);
  }
}
