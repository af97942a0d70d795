using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Sitefinity.Model;
using Telerik.Sitefinity.GenericContent.Model;

namespace Zalrivel.Sitefinity.LMS.Data
{
    /// <summary>
    /// Repository for practice-test question items, which are stored as children of a practice-test
    /// group.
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

        /// <summary>
        /// Returns the live, visible questions under the given practice test group master id,
        /// ordered by Order; an unknown id yields an empty list.
        /// </summary>
        public IList<PracticeTestQuestion> FindByPracticeTestGroupId(Guid practiceTestGroupMasterId)
        {
            var content = Data.Where(x => x.SystemParentId == practiceTestGroupMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.PracticeTestQuestionFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }
    }
}
