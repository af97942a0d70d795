using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;

namespace Zalrivel.Sitefinity.LMS.Data
{
    /// <summary>
    /// Repository for multiple choice answers; it adds nothing beyond the base repository except
    /// binding the content type.
    /// </summary>
    public class MultipleChoiceAnswerRepository : Repository<MultipleChoiceAnswer>, IMultipleChoiceAnswerRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public MultipleChoiceAnswerRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper dynamicModuleManager, IFactoryContainer factories) : base(dynamicModuleManager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        /// <summary>
        /// The content type comes from IContentTypes, so every base query on Data works against
        /// this type.
        /// </summary>
        public override Type Type => _contentTypes.MultipleChoiceAnswerType;
    }
}
