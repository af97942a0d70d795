using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using Telerik.Sitefinity.GenericContent.Model;

namespace Zalrivel.Sitefinity.LMS.Data
{
    /// <summary>
    /// Repository for learning package subsections, which are stored as children of a learning
    /// package section.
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

        /// <summary>
        /// Returns the live, visible subsections under the given learning package section master
        /// id, ordered by Order; an unknown id yields an empty list.
        /// </summary>
        public IList<LearningPackageSubsection> FindByLearningPackageSectionId(Guid sectionId)
        {
            var content = Data.Where(x => x.SystemParentId == sectionId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.LearningPackageSubsectionFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }
    }
}
