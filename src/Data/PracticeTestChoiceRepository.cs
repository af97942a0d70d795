using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using System;
using Telerik.Sitefinity.Libraries.Model;
using Telerik.Sitefinity.Model;

namespace Zalrivel.Sitefinity.LMS.Data
{
    /// <summary>
    /// Repository for practice-test choice items; it adds no queries of its own and relies on the
    /// base repository, scoped to the content type returned by Type.
    /// </summary>
    public class PracticeTestChoiceRepository : Repository<PracticeTestChoice>, IPracticeTestChoiceRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public PracticeTestChoiceRepository(
            IContentTypes contentTypes,
            IDynamicModuleManagerWrapper manager,
            IFactoryContainer factories) : base(manager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        /// <summary>
        /// Resolved through IContentTypes on each access, so the base repository always works
        /// against the configured choice type.
        /// </summary>
        public override Type Type { get => _contentTypes.PracticeTestChoiceType; }
    }
}
