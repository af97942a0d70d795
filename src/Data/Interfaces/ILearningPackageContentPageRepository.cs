/*
 * Course-content page storage whose one added method lists pages by learning-package subsection
 * master id.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ILearningPackageContentPageRepository : IRepository<LearningPackageContentPage>
  {
    IList<LearningPackageContentPage> FindByLearningPackageSubsectionId(Guid learningPackageSubsectionMasterId);
  }
}
