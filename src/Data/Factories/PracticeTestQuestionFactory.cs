/*
 * Sets only a PracticeTestQuestion's Order from dynamic content, rounding the stored decimal to
 * the nearest int with halves going to even.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class PracticeTestQuestionFactory : Utils.Data.EntityFactory<PracticeTestQuestion>, IPracticeTestQuestionFactory
    {
        protected override void LoadFields(PracticeTestQuestion entity, IDynamicContentWrapper content)
        {
            entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
        }
    }
}
