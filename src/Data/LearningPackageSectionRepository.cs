/*
 * Reads the sections of a learning package in two ways: as an ordered list of the package's live,
 * visible children, and as the header image related to one section. Sections are built into
 * entities through the section factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using Telerik.Sitefinity.Libraries.Model;
using Telerik.Sitefinity.RelatedData;
using Telerik.Sitefinity.GenericContent.Model;

namespace Zalrivel.Sitefinity.LMS.Data
{
    public class LearningPackageSectionRepository : Repository<LearningPackageSection>, ILearningPackageSectionRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public LearningPackageSectionRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper dynamicModuleManager, IFactoryContainer factories) : base(dynamicModuleManager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type => _contentTypes.LearningPackageSectionType;

        public Image GetHeaderImage(Guid sectionMasterId)
        {
            // The section is found by Id among Data; an unknown id returns null rather than
            // throwing.
            var section = Data.FirstOrDefault(x => x.Id == sectionMasterId);

            if (section == null)
            {
                return null;
            }

            // GetRelatedItems comes from the RelatedData namespace; when several images are
            // related only the first is returned, and when none is related the result is null.
            return section.GetRelatedItems<Image>("HeaderImage").FirstOrDefault();
        }

        /// <summary>
        /// Returns the live, visible sections under the given learning package master id, ordered
        /// by Order; an unknown id yields an empty list.
        /// </summary>
        public IList<LearningPackageSection> FindByLearningPackageId(Guid learningPackageId)
        {
            var content = Data.Where(x => x.SystemParentId == learningPackageId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            // Sorting happens after BuildList, on the built entities, so it uses the entity's
            // Order rather than the stored field.
            return _factories.LearningPackageSectionFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }
    }
}
