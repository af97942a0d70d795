using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Sitefinity.Libraries.Model;
using Telerik.Sitefinity.Model;
using Telerik.Sitefinity.GenericContent.Model;

namespace Zalrivel.Sitefinity.LMS.Data
{
    /// <summary>
    /// Repository for practice-test choice items, which are stored as children of a practice-test
    /// question.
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

        /// <summary>
        /// Returns the live, visible choices under the given practice test question master id,
        /// ordered by Order; an unknown id yields an empty list.
        /// </summary>
        public IList<PracticeTestChoice> FindByPracticeTestQuestionId(Guid practiceTestQuestionMasterId)
        {
            var content = Data.Where(x => x.SystemParentId == practiceTestQuestionMasterId && x.Visible && x.Status == ContentLifecycleStatus.Live);

            return _factories.PracticeTestChoiceFactory.BuildList(content).OrderBy(x => x.Order).ToList();
        }
    }
}
