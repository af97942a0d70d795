/*
 * Looks up LearningPackage entities stored as dynamic module content. The inherited Repository
 * base is bound to the learning package content type, and the factory container turns raw items
 * into entities.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using System;
using System.Linq;
using Telerik.Sitefinity.DynamicModules.Model;
using Telerik.Sitefinity.GenericContent.Model;
using Telerik.Sitefinity.RelatedData;

namespace Zalrivel.Sitefinity.LMS.Data
{
    public class LearningPackageRepository : Repository<LearningPackage>, ILearningPackageRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public LearningPackageRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper dynamicModuleManager, IFactoryContainer factories)
            : base(dynamicModuleManager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        /// <summary>
        /// Gives the base Repository the configured learning package content type to work with.
        /// </summary>
        public override Type Type => _contentTypes.LearningPackageType;

        /// <summary>
        /// Finds the course whose OriginalContentId equals courseId and that is also Live and
        /// Visible, and compares against that field rather than the item's own Id. It then follows
        /// the course's "LearningPackage" relation and keeps only the related items that are Live
        /// and Visible. If no course matches, the null-conditional chain stops and the coalesce
        /// supplies an empty sequence.
        /// </summary>
        public LearningPackage FindByCourseId(Guid courseId)
        {
            var learningPackages = DynamicModuleManager.GetDataItems(_contentTypes.CourseType)
                .FirstOrDefault(x => x.OriginalContentId == courseId
                    && x.Status == ContentLifecycleStatus.Live
                    && x.Visible)?.GetRelatedItems<DynamicContent>("LearningPackage")
                .Where(x => x.Visible && x.Status == ContentLifecycleStatus.Live) ?? Enumerable.Empty<DynamicContent>();

            // Several linked packages can pass the filter; only the first built one is returned,
            // and null when none is left or no such course is found.
            return _factories.LearningPackageFactory.BuildList(learningPackages)
                .FirstOrDefault();
        }
    }
}
