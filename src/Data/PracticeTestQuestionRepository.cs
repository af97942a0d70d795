using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using System;
using Telerik.Sitefinity.Model;

namespace Zalrivel.Sitefinity.LMS.Data
{
    /// <summary>
    /// Repository for practice-test question items; it adds no members beyond Type, so every query
    /// comes from the base repository.
    /// </summary>
    public class PracticeTestQuestionRepository : Repository<PracticeTestQuestion>, IPracticeTestQuestionRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public PracticeTestQuestionRepository(
            IContentTypes contentTypes,
            IDynamicModuleManagerWrapper manager,
            IFactoryContainer factories) : base(manager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        /// <summary>
        /// The base repository scopes its data and lookups to this content type.
        /// </summary>
        public override Type Type { get => _contentTypes.PracticeTestQuestionType; }
    }
}
