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
    /// Repository for test groups, which are stored as children of a test.
    /// </summary>
    public class TestGroupRepository : Repository<TestGroup>, ITestGroupRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public TestGroupRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper manager, IFactoryContainer factories) : base(manager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type => _contentTypes.TestGroupType;

        /// <summary>
        /// Returns the live, visible test groups under the given test master id, in stored order (a
        /// test group has no Order field); an unknown id yields an empty list.
        /// </summary>
        public IList<TestGroup> FindByTestId(Guid testMasterId)
        {
            var content = Data.Where(x => x.SystemParentId == testMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.TestGroupFactory.BuildList(content);
        }
    }
}
