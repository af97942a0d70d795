/*
 * Fills a PracticeTestGroup from dynamic content with its random-order flag, localized group text,
 * optional question count and integer position.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;
using Telerik.Sitefinity.Model;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class PracticeTestGroupFactory : Utils.Data.EntityFactory<PracticeTestGroup>, IPracticeTestGroupFactory
    {
        protected override void LoadFields(PracticeTestGroup entity, IDynamicContentWrapper content)
        {
            entity.RandomQuestionOrder = content.GetValue<bool>("RandomQuestionOrder");
            entity.GroupContent = content.GetValue<Lstring>("GroupContent");
            var numberOfQuestionsToUse = content.GetValue<decimal?>("NumberOfQuestionsToUse");
            // An empty count stays null rather than 0, which keeps "not set" separate from "zero
            // questions". A value of 5.5 rounds to 6 because halves go to the even number.
            entity.NumberOfQuestionsToUse = numberOfQuestionsToUse == null ? (int?)null : Convert.ToInt32(numberOfQuestionsToUse.Value);
            entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
        }
    }
}
