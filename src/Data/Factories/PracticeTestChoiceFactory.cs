/*
 * Copies a PracticeTestChoice's correctness flag and its position from dynamic content, rounding
 * the stored decimal order to the nearest int, so 6.5 becomes 6.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class PracticeTestChoiceFactory : Utils.Data.EntityFactory<PracticeTestChoice>, IPracticeTestChoiceFactory
    {
        protected override void LoadFields(PracticeTestChoice entity, IDynamicContentWrapper content)
        {
            entity.IsCorrect = content.GetValue<bool>("IsCorrect");
            entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
        }
    }
}
