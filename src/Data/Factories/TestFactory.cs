/*
 * Reads a Test's optional count of test groups to use and its random group order flag from dynamic
 * content.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class TestFactory : Utils.Data.EntityFactory<Test>, ITestFactory
    {
        protected override void LoadFields(Test entity, IDynamicContentWrapper content)
        {
            var numberOfTestGroupsToUse = content.GetValue<decimal?>("NumberOfTestGroupsToUse");
            // numberOfTestGroupsToUse is a decimal?, so this call binds to
            // Convert.ToInt32(object). The value is known to be non-null here, so it rounds the
            // same way as the decimal overload.
            entity.NumberOfTestGroupsToUse = numberOfTestGroupsToUse == null ? (int?)null : Convert.ToInt32(numberOfTestGroupsToUse);
            entity.RandomTestGroupOrder = content.GetValue<bool>("RandomTestGroupOrder");
        }
    }
}
