/*
 * Copies a MultipleChoiceAnswer's correctness flag and its rounded integer position from dynamic
 * content. Order values outside the Int32 range throw OverflowException during conversion.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class MultipleChoiceAnswerFactory : Utils.Data.EntityFactory<MultipleChoiceAnswer>, IMultipleChoiceAnswerFactory
    {
        protected override void LoadFields(MultipleChoiceAnswer entity, IDynamicContentWrapper content)
        {
            entity.IsCorrect = content.GetValue<bool>("IsCorrect");
            entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
        }
    }
}
