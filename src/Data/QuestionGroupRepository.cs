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
    /// Repository for question groups, which are stored as children of a test group.
    /// </summary>
    public class QuestionGroupRepository : Repository<QuestionGroup>, IQuestionGroupRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public QuestionGroupRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper manager, IFactoryContainer factories) : base(manager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type => _contentTypes.QuestionGroupType;

        /// <summary>
        /// Returns the live, visible question groups under the given test group master id, ordered
        /// by Order; an unknown id yields an empty list.
        /// </summary>
        public IList<QuestionGroup> FindByTestGroupId(Guid testGroupMasterId)
        {
            var content = Data.Where(x => x.SystemParentId == testGroupMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.QuestionGroupFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }
    }
}
