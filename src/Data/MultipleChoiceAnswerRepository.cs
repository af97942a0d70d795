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
    /// Repository for multiple choice answers, which are stored as children of a question.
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

        /// <summary>
        /// Returns the live, visible answers under the given question master id, ordered by Order;
        /// an unknown id yields an empty list.
        /// </summary>
        public IList<MultipleChoiceAnswer> FindByQuestionId(Guid questionId)
        {
            var content = Data.Where(x => x.SystemParentId == questionId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.MultipleChoiceAnswerFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }
    }
}
