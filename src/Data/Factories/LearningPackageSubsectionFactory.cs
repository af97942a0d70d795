/*
 * Fills a LearningPackageSubsection from dynamic content with its content, position, the number of
 * practice test groups to use, and whether those groups are ordered at random.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;
using Telerik.Sitefinity.Model;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class LearningPackageSubsectionFactory : Utils.Data.EntityFactory<LearningPackageSubsection>, ILearningPackageSubsectionFactory
    {
        protected override void LoadFields(LearningPackageSubsection entity, IDynamicContentWrapper content)
        {
            entity.Content = content.GetValue<Lstring>("Content");
            entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
            var practiceTestGroupsToUse = content.GetValue<decimal?>("PracticeTestGroupsToUse");
            // The nullable count is carried through, so an unset value stays null and is not
            // confused with 0. A set value of 4.5 becomes 4 by round-half-to-even.
            entity.PracticeTestGroupsToUse = practiceTestGroupsToUse == null ? (int?)null : Convert.ToInt32(practiceTestGroupsToUse.Value);
            entity.RandomOrderForPracticeTestGroups = content.GetValue<bool>("RandomOrderForPracticeTestGroups");
        }
    }
}
