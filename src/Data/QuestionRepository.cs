using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using Telerik.Sitefinity.Utilities.TypeConverters;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Telerik.Sitefinity.GenericContent.Model;

namespace Zalrivel.Sitefinity.LMS.Data
{
    /// <summary>
    /// Repository for questions, which are stored as children of a question group.
    /// </summary>
    public class QuestionRepository : Repository<Question>, IQuestionRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public QuestionRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper dynamicModuleManager, IFactoryContainer factories) : base(dynamicModuleManager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type => _contentTypes.QuestionType;

        /// <summary>
        /// Returns the live, visible questions under the given question group master id, ordered by
        /// Order; an unknown id yields an empty list.
        /// </summary>
        public IList<Question> FindByQuestionGroupId(Guid questionGroupMasterId)
        {
            var content = Data.Where(x => x.SystemParentId == questionGroupMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.QuestionFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }
    }
}
