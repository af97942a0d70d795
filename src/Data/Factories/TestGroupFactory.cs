/*
 * Reads a TestGroup's optional count of question groups to use and its random ordering flag from
 * dynamic content.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class TestGroupFactory : Utils.Data.EntityFactory<TestGroup>, ITestGroupFactory
    {
        protected override void LoadFields(TestGroup entity, IDynamicContentWrapper content)
        {
            var numberOfQuestionGroupsToUse = content.GetValue<decimal?>("NumberOfQuestionGroupsToUse");
            // Null is kept as null. Otherwise the boxed decimal goes through
            // Convert.ToInt32(object), which rounds 2.5 to 2 and 3.5 to 4.
            entity.NumberOfQuestionGroupsToUse = numberOfQuestionGroupsToUse == null ? (int?)null : Convert.ToInt32(numberOfQuestionGroupsToUse);
            entity.RandomQuestionGroupOrder = content.GetValue<bool>("RandomQuestionGroupOrder");
        }
    }
}
