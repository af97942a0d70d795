using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;

namespace Zalrivel.Sitefinity.LMS.Data
{
    /// <summary>
    /// Repository for test groups; it only binds the test group content type on top of the base
    /// repository.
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
    }
}
