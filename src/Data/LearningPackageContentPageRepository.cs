/*
 * Reads the content pages that sit under one learning package subsection, keeping only live,
 * visible items and building them into entities through the content page factory.
 */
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
    public class LearningPackageContentPageRepository : Repository<LearningPackageContentPage>, ILearningPackageContentPageRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public LearningPackageContentPageRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper manager, IFactoryContainer factories) : base(manager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type => _contentTypes.LearningPackageContentPageType;

        public IList<LearningPackageContentPage> FindByLearningPackageSubsectionId(Guid learningPackageSubsectionMasterId)
        {
            // No OrderBy is applied, so the list comes back in whatever order BuildList yields.
            var contents = Data.Where(x => x.SystemParentId == learningPackageSubsectionMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.LearningPackageContentPageFactory.BuildList(contents);
        }
    }
}
