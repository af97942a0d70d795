/*
 * Reads a LearningPackage's localized learning objective from dynamic content. It is the only
 * field this override sets. LearningPackageRepository.FindByCourseId builds its result through
 * this factory.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Telerik.Sitefinity.Model;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class LearningPackageFactory : Utils.Data.EntityFactory<LearningPackage>, ILearningPackageFactory
    {
        protected override void LoadFields(LearningPackage entity, IDynamicContentWrapper content)
        {
            entity.LearningObjective = content.GetValue<Lstring>("LearningObjective");
        }
    }
}
