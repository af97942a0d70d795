/*
 * Reads the practice test groups placed under a learning package subsection and returns the live,
 * visible ones as entities built by the practice test group factory.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Sitefinity.DynamicModules.Model;
using Telerik.Sitefinity.GenericContent.Model;
using Telerik.Sitefinity.Model;

namespace Zalrivel.Sitefinity.LMS.Data
{
    public class PracticeTestGroupRepository : Repository<PracticeTestGroup>, IPracticeTestGroupRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public PracticeTestGroupRepository(
            IContentTypes contentTypes,
            IDynamicModuleManagerWrapper manager,
            IFactoryContainer factories) : base(manager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type { get => _contentTypes.PracticeTestGroupType; }

        public IList<PracticeTestGroup> FindByLearningPackageSubsectionId(Guid learningPackageSubsectionMasterId)
        {
            // Groups are matched by their parent's master id. The list comes back in the order the
            // factory builds it, since no sort by Order is applied here.
            var content = Data.Where(x => x.SystemParentId == learningPackageSubsectionMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.PracticeTestGroupFactory.BuildList(content);
        }
    }
}
