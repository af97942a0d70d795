using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;

namespace Zalrivel.Sitefinity.LMS.Data
{
    /// <summary>
    /// Repository for learning package subsections; it only binds the subsection content type on
    /// top of the base repository.
    /// </summary>
    public class LearningPackageSubsectionRepository : Repository<LearningPackageSubsection>, ILearningPackageSubsectionRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public LearningPackageSubsectionRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper dynamicModuleManager, IFactoryContainer factories) : base(dynamicModuleManager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type => _contentTypes.LearningPackageSubsectionType;
    }
}
